/*
 * Steers the spider hero's plane up and down by touch or by lane index and drives its run and
 * attack animations. Update turns a held mouse button into a vertical velocity through
 * CheckTapMovement and zeroes it on release or when canMove is false. MoveToRoad and Move tween Y
 * to four lane heights. Run and Atack fire triggers on this object's Animator, while RunDubler
 * disables that Animator and hands animation to spiderHippa, which AtackDubler then uses.
 */
using DG.Tweening;
using OBTAVEL_Prototype;
using UnityEngine;

public class SpiderPlaneController : AHeroRoadController
{
    public GameObject spiderHippa;
    public GameObject spiderHippaOld;
    public GameObject plane;

    private Animator animator;
    private Rigidbody2D rb;

    private bool inFinger;
    // Use this for initialization
    void Start()
    {
        rb = this.gameObject.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (canMove)
        {
            // Touch steering is off while the loader's target scene is RoadMylt.
            if (SceneLoader.Instance.GetTargetScene() != Scenes.RoadMylt)
            {
                if (Input.GetMouseButton(0))
                {
                    // swiped latches, so PostEventSwipe runs only once, on the first held frame.
                    if (!swiped)
                    {
                        swiped = true;
                        PostEventSwipe();
                    }

                    CheckTapMovement(new Vector3());
                }
                if (Input.GetMouseButtonUp(0))
                {
                    rb.velocity = Vector2.zero;
                }
            }
        }
        if (!canMove)
            rb.velocity = Vector2.zero;
    }

    /// <summary>
    /// Velocity is five times the vertical gap to the pointer, with zero x. For example, a plane at
    /// y -1 with the pointer at y 1 gets (0, 10).
    /// </summary>
    private void CheckTapMovement(Vector3 v)
    {
        Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 currentPoss = transform.position;
        Vector2 newPoss = new Vector2(currentPoss.x, mousePosition.y);
        var offset = newPoss - (Vector2)transform.position;
        var direction = new Vector2(offset.x, offset.y);
        rb.velocity = direction * 5;
    }

    public override void OnCollisionEnter2D(Collision2D collision)
    {
        base.OnCollisionEnter2D(collision);
    }

    /// <summary>
    /// Lane 1 is the top at 3.34 and lane 4 the bottom at -3.47; other indices do nothing. These
    /// heights differ from the iron plane's.
    /// </summary>
    public override void MoveToRoad(int index)
    {
        switch (index)
        {
            case 1:
                Move(3.34f);
                break;

            case 2:
                Move(1.02f);
                break;

            case 3:
                Move(-1.15f);
                break;

            case 4:
                Move(-3.47f);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Clamps the target into -3.47..3.34, so -4 becomes -3.47, then tweens Y linearly over one
    /// second.
    /// </summary>
    public override void Move(float Y)
    {
        if (Y > 3.34f)
        {
            Y = 3.34f;
        }

        if (Y < -3.47f)
        {
            Y = -3.47f;
        }
        transform.DOMoveY(Y, 1f).SetEase(Ease.Linear);
    }

    public override void Run()
    {
        animator = this.gameObject.GetComponent<Animator>();
        animator.SetTrigger("Jump");
    }

    public override void Atack()
    {
        animator = this.gameObject.GetComponent<Animator>();
        animator.SetTrigger("Atack");
    }

    /// <summary>
    /// Disables the plane's own Animator before hiding spiderHippaOld and showing spiderHippa, so
    /// only the new model animates.
    /// </summary>
    public override void RunDubler(Transform parrentForPlane)
    {
        animator = this.gameObject.GetComponent<Animator>();
        animator.enabled = false;

        plane.transform.SetParent(parrentForPlane);
        spiderHippaOld.gameObject.SetActive(false);
        spiderHippa.gameObject.SetActive(true);
        animator = spiderHippa.gameObject.GetComponent<Animator>();
        animator.SetBool("isStanding", false);

        PlaygroundController.Instance.SpeadSlowForRoadMylt();
    }

    /// <summary>
    /// Stops through PlaygroundController first, then sets isStanding and fires Atack on
    /// spiderHippa, the model that RunDubler showed.
    /// </summary>
    public override void AtackDubler()
    {
        PlaygroundController.Instance.StopForRoadMylt();
        animator = spiderHippa.gameObject.GetComponent<Animator>();
        animator.SetBool("isStanding", true);
        animator.SetTrigger("Atack");
    }
}
