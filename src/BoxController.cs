/*
 * Controls one pooled box in the tornado scene. A tap, a weapon-tagged hit or touching the player
 * breaks the box: it goes back to the pool, and a BoxCrash effect is taken from the pool and
 * returned 1.14 seconds later. Boxes marked FromSky through BoxId also break on the ground, and
 * other boxes that touch a small tornado are spun and flung left. References are cached in Start,
 * so a box must have started before it can break or move.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class BoxController : MonoBehaviour, IPointerDownHandler
{

    /// <summary>
    /// Raised only when the player breaks the box by tap or weapon tag, not when it breaks against
    /// the player or the ground.
    /// </summary>
    public static event Callback ShotInBox;
    public delegate void Callback();

    Transform transf;
    Rigidbody2D rb;
    GameObject splash;
    Transform posSplash;
    BoxCollider2D col;
    GameObject ground;

    // Use this for initialization
    void Start()
    {
        ground = GameObject.FindGameObjectWithTag("Ground");
        transf = gameObject.GetComponent<Transform>();
        col = gameObject.GetComponent<BoxCollider2D>();
        rb = gameObject.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Mouses") ||
            collision.gameObject.tag.Equals("Scream") ||
            collision.gameObject.tag.Equals("Fire") ||
            collision.gameObject.tag.Equals("Web") ||
            collision.gameObject.tag.Equals("Liser"))
        {
            DestroyBox();
            if (ShotInBox != null)
                ShotInBox();
        }

        if (collision.gameObject.CompareTag("Personage"))
        {
            DestroyBox();
        }

        // BoxId is read on each collision; the spawner sets it on every reuse because a pooled box
        // keeps its last ID.
        if (collision.gameObject.CompareTag("Ground") && gameObject.GetComponent<BoxId>().GetId().Equals(BoxesId.FromSky))
        {
            DestroyBox();
        }

        // Only boxes not marked FromSky are carried by a tornado.
        if (collision.gameObject.CompareTag("Tornado") && !gameObject.GetComponent<BoxId>().GetId().Equals(BoxesId.FromSky))
        {
            Move(collision.gameObject);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        DestroyBox();
        if (ShotInBox != null)
            ShotInBox();
    }

    public void DestroyBox()
    {
        AudioController.PlaySound(Sounds.mt_boom_small.ToString());

        // posSplash is this transform, read before anything moves it, so it holds the spot where
        // the box broke.
        posSplash = gameObject.transform;

        GameObject gamePool = GameObject.FindGameObjectWithTag("MainPool");
        gameObject.transform.parent = gamePool.transform;
        gameObject.GetComponent<PoolObject>().ReturnToPool();

        splash = PoolManager.GetObject("BoxCrash", posSplash.position);
        splash.transform.parent = ground.transform;

        // This DOTween timer keeps running after the box is inactive and pools the crash effect.
        GameObject lateSplash = splash;
        DG.Tweening.DOVirtual.DelayedCall(1.14f, () =>
        {
            LateDestroySplash(lateSplash);
        });
    }

    void LateDestroySplash(GameObject splash)
    {
        GameObject gamePool = GameObject.FindGameObjectWithTag("MainPool");
        splash.transform.parent = gamePool.transform;
        splash.GetComponent<PoolObject>().ReturnToPool();
    }

    /// <summary>
    /// Switches the tornado's collider off so it cannot catch anything while this box spins,
    /// spirals the box for 1.5 seconds and then flings it; the collider comes back after 2 seconds.
    /// </summary>
    public void Move(GameObject tornado)
    {
        tornado.GetComponent<Collider2D>().enabled = false;
        // With int arguments the max is excluded, so rand is 0, 1 or 2, each with a one-third
        // chance.
        int rand = Random.Range(0, 3);
        // The DOSpiral arguments are duration 1.5, a forward axis (a spiral in the XY plane),
        // ExpandThenContract, speed 3, frequency 30, depth 0 and no snapping.
        transf.DOSpiral(1.5f, Vector3.forward, SpiralMode.ExpandThenContract, 3, 30, 0, false).OnComplete(() =>
        {
            if (rand == 0)
            {
                // The total force is (−1000, 900), a high throw, while case 2 gives (−1000, 100),
                // a low, flat one.
                rb.AddForce(Vector2.up * 900);
                rb.AddForce(Vector2.left * 1000);
            }
            if (rand == 1)
            {
                rb.AddForce(Vector2.up * 500);
                rb.AddForce(Vector2.left * 1300);
            }
            if (rand == 2)
            {
                rb.AddForce(Vector2.up * 100);
                rb.AddForce(Vector2.left * 1000);
            }
        });
        DG.Tweening.DOVirtual.DelayedCall(2f, () =>
        {
            tornado.GetComponent<Collider2D>().enabled = true;
        });
    }
}
