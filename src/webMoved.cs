using UnityEngine;

/// <summary>
/// The spider boss's web (Fight_Spider). Its animation carries it to the hero; the clip's last frame
/// calls ShotInHero: the hero is webbed and the web hides until the boss throws it again.
/// </summary>
public class webMoved : MonoBehaviour
{
    public delegate void Callback();
    public static event Callback ShotInPlayer;

    public void ShotInHero()
    {
        if (ShotInPlayer != null)
        {
            ShotInPlayer();
        }

        gameObject.SetActive(false);
    }
}
