/*
 * A fight enemy that drifts left every frame. Touching an object tagged Personage destroys the
 * enemy and makes that hero fall and sit. Touching a Box only destroys the enemy. Self-destruction
 * plays an electric sound and takes a Hit_Electric effect from the pool at the enemy's position,
 * returns the effect 1.2 s later, and leaves the rest to the base class. The AllFightController
 * DestroyAllBoss event triggers the same path.
 */
using UnityEngine;

public class CloudController : AAllFightBossController
{
    private Transform transf;
    private GameObject splash;

    public void Start()
    {
        AudioController.PlaySound("golos 2");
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
        // Translate works in local space by default, and multiplying by deltaTime gives 1 unit per
        // second whatever the frame rate.
        transf.Translate(Vector2.left * 1 * Time.deltaTime);
    }

    public override void OnCollisionEnter2D(Collision2D collision)
    {
        // Objects tagged Personage must carry an AHeroFight component, or GetComponent returns
        // null here.
        if (collision.gameObject.tag.Equals("Personage"))
        {
            DestroyHimself();
            collision.gameObject.GetComponent<AHeroFight>().FallAndSit();
        }

        // The gameObject test uses Unity's bool conversion, which is false once the object is
        // destroyed.
        if (collision.gameObject.tag.Equals("Box") && gameObject)
        {
            DestroyHimself();
        }
    }

    public override void DestroyHimself()
    {
        AudioController.PlaySound("electric-impulse-remade");
        splash = PoolManager.GetObject("Hit_Electric", gameObject.transform.position);
        // Invoke looks the method up by name, so renaming LateDestroySplash breaks it without a
        // compiler error.
        Invoke("LateDestroySplash", 1.2f);

        base.DestroyHimself();
    }

    public override void DestroyFromHero()
    {
        // A kill by a hero plays the sound but takes no splash effect.
        AudioController.PlaySound("electric-impulse-remade");
        base.DestroyFromHero();
    }

    public void LateDestroySplash()
    {
        splash.gameObject.GetComponent<PoolObject>().ReturnToPool();
    }
}
