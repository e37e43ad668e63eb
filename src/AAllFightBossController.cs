/*
 * Base behaviour for bosses in the all-fight scene. Each frame it calls the overridable Move, and
 * subclasses can override the empty collision and trigger hooks to react to contact. MinusHealth
 * shrinks the Health bar on each hit and reports the hit through ShootInBoss with this boss's
 * index; a hit that arrives after the bar is empty raises BossDeath and destroys the object. The
 * events are static, so a listener hears from every boss instance.
 */
using UnityEngine;
using UnityEngine.UI;
using OBTAVEL_Prototype;

public class AAllFightBossController : MonoBehaviour
{

    public delegate void CallBack();
    public static event CallBack BossDeath;

    public delegate void CallBack2(int index);
    public static event CallBack2 ShootInBoss;

    public Image Health;
    public int index;

    private float maxHealth = 1f;
    private float minHealth = 0f;
    private GameObject splashHit;

    // Update is called once per frame
    void Update()
    {
        Move();
    }

    public virtual void DestroyFromHero()
    {
        if (BossDeath != null)
        {
            BossDeath();
        }
        Destroy(gameObject);
    }

    public virtual void DestroyHimself()
    {
        // Destroy takes effect at the end of the frame, so ShootInBoss handlers still see the
        // object alive.
        Destroy(gameObject);
        if (ShootInBoss != null)
        {
            ShootInBoss(index);
        }
    }

    public virtual void Move()
    {
    }

    public virtual void MinusHealth()
    {
        if (!AudioController.IsSoundPlaying("shot"))
            AudioController.PlaySound("shot");
        if (Health.fillAmount <= minHealth)
        {
            Health.fillAmount = 0f;
            DestroyFromHero();
        }
        else
        {
            // Image.fillAmount clamps to 0..1, so repeated hits bottom out at 0, and the next hit
            // takes the destroy branch.
            Health.fillAmount -= 0.2f;
            if (ShootInBoss != null)
            {
                ShootInBoss(index);
            }
        }
    }

    public void Splash(Transform transf)
    {
        splashHit = PoolManager.GetObject("SparksExplosionBigger", transf.position);
        
    }

    public virtual void OnCollisionEnter2D(Collision2D collision)
    {

    }

    public virtual void OnTriggerEnter2D(Collider2D collision)
    {

    }

}
