/*
 * A fight enemy that moves left every frame after a voice sound in Start. Touching an object
 * tagged Personage destroys the enemy and makes that hero fall and sit. Touching a Box only
 * destroys the enemy. Both 2D and 3D collision callbacks apply these rules. The AllFightController
 * DestroyAllBoss event also destroys it. Self-destruction plays an explosion sound and shows a
 * pooled Smoke effect for 1.2 s. Hero hits drain a health bar in steps of 0.1.
 */
using UnityEngine;

public class WaterControllerAllFight : AAllFightBossController
{
    private Transform transf;
    private GameObject splash;

    public void Start()
    {
        AudioController.PlaySound("golos 1");
        transf = gameObject.GetComponent<Transform>();
    }

    private void Update()
    {
        Move();
    }

    private void OnEnable()
    {
        AllFightController.DestroyAllBoss += DestroyHimself;
    }

    private void OnDisable()
    {
        AllFightController.DestroyAllBoss -= DestroyHimself;
    }

    public override void Move()
    {
        // Moves 1 unit per second along local left, independent of frame rate.
        transf.Translate(Vector2.left * 1 * Time.deltaTime);
    }

    public override void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Personage"))
        {
            DestroyHimself();
            collision.gameObject.GetComponent<AHeroFight>().FallAndSit();
        }

        if (collision.gameObject.tag.Equals("Box") && gameObject)
        {
            DestroyHimself();
        }
    }

    /// <summary>
    /// Unity calls this 3D callback only for collisions between 3D colliders. It applies the same
    /// rules as the 2D handler above.
    /// </summary>
    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Equals("Personage"))
        {
            DestroyHimself();
            collision.gameObject.GetComponent<AHeroFight>().FallAndSit();
        }

        if (collision.gameObject.tag.Equals("Box") && gameObject)
        {
            DestroyHimself();
        }
    }

    public override void MinusHealth()
    {
        // The check runs before subtracting, so a hit that empties the bar doesn't kill. The kill
        // comes on the next call. Starting from 1, about ten hits drain it.
        if (Health.fillAmount <= 0f)
        {
            Health.fillAmount = 0f;
            DestroyFromHero();
            return;
        }

        Health.fillAmount -= 0.1f;
    }

    public override void DestroyHimself()
    {
        AudioController.PlaySound("vzriv 2");
        splash = PoolManager.GetObject("Smoke", gameObject.transform.position);
        // LateDestroySplash is called by name after 1.2 s, so the method name must stay unchanged.
        Invoke("LateDestroySplash", 1.2f);

        base.DestroyHimself();
    }

    public override void DestroyFromHero()
    {
        AudioController.PlaySound("vzriv 2");
        // A hero kill plays the sound without a pooled effect.
        base.DestroyFromHero();
    }

    public void LateDestroySplash()
    {
        splash.gameObject.GetComponent<PoolObject>().ReturnToPool();
    }
}
