/*
 * A pooled boss bullet that goes back to the pool when it is tapped or when it collides with the
 * ground, the hero or one of the hero's attacks. Only a hit on an object tagged Personage also
 * raises ShotInPlayer, which AHeroFight uses to make the hero fall. Any other tag leaves the
 * bullet in play.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ABullet_fight : MonoBehaviour,IPointerDownHandler
{
    public delegate void Callback();
    public static event Callback ShotInPlayer;
    public static event Callback LastShotInPlayer;
    [HideInInspector]
    public GameObject splash;

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        // Tapping the bullet removes it before it can reach the hero.
        DestroyBullet();
        Splash();
    }

    public virtual void OnCollisionEnter2D(Collision2D collision)
    {
        CrashBullet(collision.gameObject.tag);
    }

    public virtual void Splash()
    {
        
    }

    public void CrashBullet(string obj)
    {
        // Tags are compared exactly, and each listed tag returns the bullet to the pool.
        Vibration.Vibrate(30L);
        if (obj.Equals("Ground"))
        {
            print(obj);
            DestroyBullet();
        }
        else if (obj.Equals("Personage"))
        {
            if(ShotInPlayer != null)
                ShotInPlayer();
            DestroyBullet();
        }
        else if (obj.Equals("Scream"))
        {
            DestroyBullet();
        }
        else if (obj.Equals("Mouses"))
        {
            DestroyBullet();
        }
        else if (obj.Equals("Aura"))
        {
            DestroyBullet();
        }
        else if (obj.Equals("Fire"))
        {
            DestroyBullet();
        }
        else if (obj.Equals("Web"))
        {
            DestroyBullet();
        }
        else if (obj.Equals("Liser"))
        {
            DestroyBullet();
        }
    }
    
    public virtual void LateDestroySplash()
    {
        splash.gameObject.GetComponent<PoolObject>().ReturnToPool();
    }

    public virtual void DestroyBullet()
    {
        // Splash runs before the bullet goes back to the pool; the base Splash does nothing.
        Splash();
        GetComponent<PoolObject>().ReturnToPool();
    }
}
