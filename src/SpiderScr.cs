/*
 * Drives one spider obstacle from hanging to crashing. Start sets its size class from the spawn
 * scale. The first Fall call cuts the rope and hands the body to physics: small spiders are pushed
 * and spun, while big ones become heavy and land on Ground, where they are marked for a close hit.
 * CrashSpider raises the static Crash event, which SpiderController uses to place an explosion,
 * and then removes the spider.
 */
using UnityEngine;
using DG.Tweening;

public class SpiderScr : MonoBehaviour
{
    #region EventHandler
    public delegate void Callback(Transform tra, float scale);
    public static event Callback Crash;
    #endregion
    #region Utils
    public bool isLanded;
    private Animator SpiderAnim;
    public GameObject Rope;
    public GameObject Farhit;
    public BoxCollider2D ColliderFall;
    public BoxCollider2D ColliderSit;
    public Rigidbody2D RBSpider;
    public bool isBig;
    public bool isFalling;
    public GameObject ten;
    #endregion
    #region Methods
    void Start()
    {
        SpiderAnim = GetComponent<Animator>();
        // The 0.6 threshold lies between SpiderController's small range (0.35–0.5) and its large
        // range (0.7–0.85).
        if (transform.localScale.x>0.6f)
        {
            isBig = true;
            AudioController.PlaySound("sp_big");
        }
        else
        {
            AudioController.PlaySound("sp_small");
        }
    }
    /// <summary>
    /// The first call starts the fall. A second call while a small spider is still falling crashes
    /// it, and a big one ignores it. Landing on Ground resets isFalling, so a later call runs the
    /// fall branch again.
    /// </summary>
    public void Fall()
    {
        if (!isFalling)
        {
            isFalling = true;
            ColliderFall.enabled = false;
            Rope.SetActive(false);
            // Falls back to looking up the component when none was assigned in the inspector.
            if (RBSpider==null)
            {
                RBSpider = gameObject.GetComponent<Rigidbody2D>();
            }
            RBSpider.isKinematic = false;
            AudioController.PlaySound("sp_fight_big");
            // Impulse of 100 along +x; only small spiders also get torque, so only they spin.
            RBSpider.AddForce(Vector2.right * 100, ForceMode2D.Impulse);
            if (!isBig)
            {
                RBSpider.AddTorque(800);
            }
            else
            {
                RBSpider.mass = 60;               
                SpiderAnim.SetTrigger("Fall");
            }
        }
        else
        {
            if (!isBig)
            {
                CrashSpider();
            }
        }
    }
    public Transform GetFarShootPos()
    {
        return Farhit.transform;
    }
    public void CrashSpider()
    {
        // Crash is raised before the spider is hidden or destroyed, so listeners can still read
        // its position and parent.
        if (Crash != null)
        {
            Crash(transform, transform.localScale.x);
        }
        if (isBig)
        {
            ColliderSit.enabled = false;
            RBSpider.isKinematic = true;
            AudioController.PlaySound("sp_kill_big");
            transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InQuad).OnComplete(() =>
           {
               gameObject.SetActive(false);
               // A big spider shrinks to zero over 0.5 s and is destroyed only when that tween
               // completes.
               Destroy(gameObject);
           });
        }
        else
        {
            gameObject.SetActive(false);
            // Destruction is a DOTween delayed call, so a global DOTween.Clear before 0.5 s leaves
            // the hidden object in place.
            DOVirtual.DelayedCall(0.5f, () => {
            Destroy(gameObject);
            });
            AudioController.PlaySound("sp_kill");
        }
    }
    /// <summary>
    /// Any collision crashes a small spider; a big one reacts only to Ground. Finish hides the
    /// object and removes a big one (a small one is already crashed), and every collision vibrates
    /// the device.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (isBig)
        {
            if (collision.gameObject.tag.Equals("Ground"))
            {
                ten.SetActive(true);
                isFalling = false;
                GetComponent<Obsticle>().CloseHit = true;
            }
            else
            {

            }
        }
        else
        {
            CrashSpider();
        }
        if (collision.gameObject.tag.Equals("Finish"))
        {
            gameObject.SetActive(false);
            if (isBig)
                Destroy(gameObject);
        }
        Vibration.Vibrate(30);
    }
    #endregion
}
