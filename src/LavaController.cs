/*
 * A fight enemy that plays its Run animation and a voice sound in Start, then moves right every
 * frame. Touching an object tagged Personage destroys the enemy and makes that hero fall and sit.
 * Touching a Box only destroys the enemy. The AllFightController DestroyAllBoss event also
 * destroys it. Self-destruction plays an explosion sound and shows a pooled meteor_blast_big
 * effect at the enemy's position, returned 1.2 s later.
 */
using UnityEngine;

public class LavaController : AAllFightBossController
{
    private Animator anim;
    private Transform transf;
    private GameObject splash;

    public void Start()
    {
        AudioController.PlaySound("golos 1");
        anim = gameObject.GetComponent<Animator>();
        anim.SetTrigger("Run");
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
        // Moves 1 unit per second along local right, independent of frame rate.
        transf.Translate(Vector2.right * 1 * Time.deltaTime);
    }

    public override void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Personage"))
        {
            DestroyHimself();
            // Objects tagged Personage must carry an AHeroFight component for this call.
            collision.gameObject.GetComponent<AHeroFight>().FallAndSit();
        }

        if (collision.gameObject.tag.Equals("Box") && gameObject)
        {
            DestroyHimself();
        }
    }

    public override void DestroyHimself()
    {
        AudioController.PlaySound("mt_boom_big");
        splash = PoolManager.GetObject("meteor_blast_big", gameObject.transform.position);
        // LateDestroySplash is invoked by name, so renaming it breaks the call without a compiler
        // error.
        Invoke("LateDestroySplash", 1.2f);

        base.DestroyHimself();
    }

    public override void DestroyFromHero()
    {
        // A hero kill plays the sound but takes no pooled effect.
        AudioController.PlaySound("mt_boom_big");
        base.DestroyFromHero();
    }

    public void LateDestroySplash()
    {
        splash.gameObject.GetComponent<PoolObject>().ReturnToPool();
    }
}
