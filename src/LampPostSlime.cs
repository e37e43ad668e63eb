/*
 * Switches a pooled lamp post between a slimed look (slime elements on, light off) and a lit look
 * (slime off, light on, a green splash shown for two seconds). It listens to two static events: a
 * tap on a slimed lamp lights it, and a small slime ball hitting a lamp slimes it. When the post
 * has left the camera's view, DestroyLamp deactivates it into the pool and leaves it lit for its
 * next use.
 */
using UnityEngine;

public class LampPostSlime : MonoBehaviour
{
    /// <summary>
    /// Raised when the player cleans a post and when a post is pooled; Playground_sity_slime uses
    /// it to allow the next slimed post.
    /// </summary>
    public static event Callback CanCreateLampPost;
    public delegate void Callback();

    public GameObject[] SlimeElements;
    public GameObject[] LightElements;
    public GameObject greenSplash;

    void OnBecameInvisible()
    {
        DestroyLamp();
    }

    protected virtual void OnEnable()
    {
        // The events are static and carry no sender, so every enabled lamp post reacts to any
        // slime tap and to any ball that hits any lamp.
        SlimeLamp_controller.ShotInSlime += HideSlimeShowLightForPlayer;
        SlimeBall_controller.BallGetInLamp += HideLightShowSlime;
    }

    protected virtual void OnDisable()
    {
        SlimeLamp_controller.ShotInSlime -= HideSlimeShowLightForPlayer;
        SlimeBall_controller.BallGetInLamp -= HideLightShowSlime;
    }

    public void DestroyLamp()
    {
        // Order matters: slimed first, then pooled, then lit with the splash, so a reused post
        // comes out of the pool lit.
        HideLightShowSlime();
        GameObject gamePool = GameObject.FindGameObjectWithTag("MainPool");
        gameObject.transform.parent = gamePool.transform;
        gameObject.GetComponent<PoolObject>().ReturnToPool();

        HideSlimeShowLightForMonster();

        if (CanCreateLampPost != null)
            CanCreateLampPost();
    }

    public void HideSlimeShowLightForPlayer()
    {
        foreach (GameObject el in SlimeElements)
        {
            el.SetActive(false);
        }

        if (greenSplash != null)
        {
            greenSplash.gameObject.SetActive(true);
        }

        // The splash is switched off two seconds later by a DOTween timer, which keeps running
        // even if the post has been pooled in the meantime.
        DG.Tweening.DOVirtual.DelayedCall(2f, () =>
        {
            if (greenSplash != null)
                greenSplash.gameObject.SetActive(false);
        });

        foreach (GameObject el in LightElements)
        {
            el.SetActive(true);
        }

        if (CanCreateLampPost != null)
            CanCreateLampPost();
    }

    /// <summary>
    /// The same visual change as HideSlimeShowLightForPlayer, but CanCreateLampPost is not raised.
    /// </summary>
    public void HideSlimeShowLightForMonster()
    {
        foreach (GameObject el in SlimeElements)
        {
            el.SetActive(false);
        }

        if (greenSplash != null)
        {
            greenSplash.gameObject.SetActive(true);
        }

        DG.Tweening.DOVirtual.DelayedCall(2f, () =>
        {
            if (greenSplash != null)
                greenSplash.gameObject.SetActive(false);
        });

        foreach (GameObject el in LightElements)
        {
            el.SetActive(true);
        }
    }

    /// <summary>
    /// The reverse of the lit look; the splash is left as it is.
    /// </summary>
    public void HideLightShowSlime()
    {
        foreach (GameObject el in SlimeElements)
        {
            el.SetActive(true);
        }

        foreach (GameObject el in LightElements)
        {
            el.SetActive(false);
        }
    }

    void LateDestroySplash()
    {
        GameObject gamePool = GameObject.FindGameObjectWithTag("MainPool");
        greenSplash.transform.parent = gamePool.transform;
        greenSplash.GetComponent<PoolObject>().ReturnToPool();
    }

}
