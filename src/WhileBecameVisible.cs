using UnityEngine;

/// <summary>
/// Added by AObsticle to the object that draws it: an obstacle that has crossed the screen and left it
/// goes back to the pool.
/// </summary>
public class WhileBecameVisible : MonoBehaviour
{
    private bool wasVisible;

    private void OnEnable()
    {
        wasVisible = false;
    }

    private void OnBecameVisible()
    {
        wasVisible = true;
    }

    private void OnBecameInvisible()
    {
        if (wasVisible)
        {
            wasVisible = false;
            GetComponentInParent<AObsticle>().Destroy();
        }
    }
}
