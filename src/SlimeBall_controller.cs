/*
 * Controls one pooled slime ball. It launches the ball with a chosen force, and on a tap or a
 * collision it returns the ball to the pool and leaves a splash that goes back to the pool after
 * two seconds. A tap, or a hit from a weapon-tagged object, raises ShotInBall. A small ball that
 * hits a lamp raises BallGetInLamp, which LampPostSlime uses to slime lamps. Big balls are told
 * apart by GameObject name, which ObjectPooling sets to the prefab name on every clone.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SlimeBall_controller : MonoBehaviour, IPointerDownHandler
{
    public static event Callback ShotInBall;
    public static event Callback BallGetInLamp;
    public delegate void Callback();

    Transform transf;
    Rigidbody2D rb;
    BoxCollider2D col;
    Animator animator;
    GameObject splash;
    GameObject ground;
    Transform posSplash;

    /// <summary>
    /// Components are cached in Awake rather than Start because the spawner pushes the ball right
    /// after fetching it, before Start would run.
    /// </summary>
    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        transf = gameObject.GetComponent<Transform>();
        col = gameObject.GetComponent<BoxCollider2D>();
        rb = gameObject.GetComponent<Rigidbody2D>();
    }
    // Use this for initialization
    void Start()
    {
        // ground is looked up once; splashes are parented to it.
        ground = GameObject.FindGameObjectWithTag("Ground");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // These tags count as a player hit: the ball bursts into a cloud and ShotInBall is raised.
        if (collision.gameObject.tag.Equals("Mouses") ||
            collision.gameObject.tag.Equals("Scream") ||
            collision.gameObject.tag.Equals("Fire") ||
            collision.gameObject.tag.Equals("Web") ||
            collision.gameObject.tag.Equals("Liser"))
        {
            DestroyBall("Personage");
            if (ShotInBall != null)
                ShotInBall();
        }

        if (collision.gameObject.CompareTag("Personage"))
        {
            // The tag passed in picks the effect in DestroyBall: Personage gives a cloud.
            DestroyBall(collision.gameObject.tag);
        }

        if (collision.gameObject.CompareTag("Ground"))
        {
            // Ground gives a blob splash.
            DestroyBall(collision.gameObject.tag);
        }

        // Only non-big balls slime a lamp; the event fires before the ball is pooled, and no
        // splash is made.
        if (collision.gameObject.CompareTag("Lamp") && !gameObject.name.Equals("SlimeBallBig"))
        {
            if (BallGetInLamp != null)
                BallGetInLamp();
            DestroyBallInLamp();
        }
        // A big ball that hits a lamp bursts into a cloud but does not raise ShotInBall.
        if (collision.gameObject.CompareTag("Lamp") && gameObject.name.Equals("SlimeBallBig"))
        {
            DestroyBall("Personage");
        }

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        DestroyBall("Personage");
        if (ShotInBall != null)
            ShotInBall();
    }

    /// <summary>
    /// collisionObj picks the effect: Personage makes a SlimeCloud, and Ground makes a
    /// SlimeSplashBlob set on the ground's local y of 0.
    /// </summary>
    public void DestroyBall(string collisionObj)
    {
        AudioController.PlaySound(Sounds.slime.ToString());

        // posSplash is this same transform, so its position is still the spot where the ball
        // burst; deactivating the ball does not move it.
        posSplash = gameObject.transform;

        GameObject gamePool = GameObject.FindGameObjectWithTag("MainPool");
        gameObject.transform.parent = gamePool.transform;
        gameObject.GetComponent<PoolObject>().ReturnToPool();

        if (collisionObj.Equals("Personage"))
        {
            splash = PoolManager.GetObject("SlimeCloud", posSplash.position);
            splash.transform.parent = ground.transform;
        }

        if (collisionObj.Equals("Ground"))
        {
            splash = PoolManager.GetObject("SlimeSplashBlob", posSplash.position);
            splash.transform.parent = ground.transform;
            // Keeps the landing x but sets local y and z to 0 under the ground object, so the blob
            // sits on the ground line.
            splash.transform.localPosition = new Vector3(splash.transform.localPosition.x, 0, 0);
        }

        // The two-second DOTween timer still fires after this ball has gone inactive.
        GameObject lateSplash = splash;
        DG.Tweening.DOVirtual.DelayedCall(2f, () =>
        {
            LateDestroySplash(lateSplash);
        });
    }

    public void DestroyBallInLamp()
    {
        GameObject gamePool = GameObject.FindGameObjectWithTag("MainPool");
        gameObject.transform.parent = gamePool.transform;
        gameObject.GetComponent<PoolObject>().ReturnToPool();
    }

    void LateDestroySplash(GameObject splash)
    {
        GameObject gamePool = GameObject.FindGameObjectWithTag("MainPool");
        splash.transform.parent = gamePool.transform;
        splash.GetComponent<PoolObject>().ReturnToPool();
    }

    /// <summary>
    /// Picks one of three throws with an even chance, each an upward push plus a left-and-down
    /// push; for example, case 0 totals (−1200, 1000−360) = (−1200, 640).
    /// </summary>
    public void AddForceBall()
    {
        int rand = UnityEngine.Random.Range(0, 3);
        if (rand == 0)
        {
            rb.AddForce(Vector2.up * 1000);
            rb.AddForce(new Vector2(-1, -0.3f) * 1200);
        }
        if (rand == 1)
        {
            rb.AddForce(Vector2.up * 900);
            rb.AddForce(new Vector2(-1, -0.2f) * 1400);
        }
        if (rand == 2)
        {
            rb.AddForce(Vector2.up * 800);
            rb.AddForce(new Vector2(-1, -0.3f) * 1800);
        }
    }

    /// <summary>
    /// The total force is (−100, 1500), almost straight up; it is used for the ball the monster
    /// throws from a lamp post.
    /// </summary>
    public void AddForceUp()
    {
        rb.AddForce(new Vector2(-0.2f, 3f) * 500);
    }

    /// <summary>
    /// Gravity scale is set to 1, and the forces total (−200, 50), a slight drift left as the ball
    /// falls.
    /// </summary>
    public void FallBall()
    {
        rb.gravityScale = 1;
        rb.AddForce(Vector2.up * 50);
        rb.AddForce(Vector2.left * 200);
    }

    private void GoSplashGround()
    {
    }

    private void GoSplash()
    {
    }

}
