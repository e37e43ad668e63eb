/*
 * Moves a road hero: while the pointer is held, Update steers the Rigidbody2D vertically toward
 * it. The overridden Run, Atack, RunDubler and AtackDubler calls stop or slow the playground and
 * set Animator parameters. The animator field is filled only inside those calls. RunDubler swaps
 * batHippaOld for batHippa, and AtackDubler then drives batHippa's own Animator.
 */
using DG.Tweening;
using UnityEngine;

public class BatmobileController : AHeroRoadController
{
    public GameObject batHippa;

    public GameObject batHippaOld;

    public GameObject plane;

    Animator animator;

    Rigidbody2D rb;

    bool inFinger;

    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if (canMove)
        {
            if (Input.GetMouseButton(0))
            {
                // Posts the swipe event only on the first held frame; swiped is not reset anywhere
                // in this class.
                if (!swiped)
                {
                    swiped = true;

                    PostEventSwipe();
                }

                CheckTapMovement(Vector3.zero);
            }
            if (Input.GetMouseButtonUp(0))
            {
                rb.velocity = Vector2.zero;
            }
        }

        // Zeroes velocity every frame while movement is off, so the body cannot keep drifting on
        // leftover speed.
        if (!canMove)
        {
            rb.velocity = Vector2.zero;
        }
    }

    public override void OnCollisionEnter2D(Collision2D collision)
    {
        base.OnCollisionEnter2D(collision);
    }

    private void CheckTapMovement(Vector3 zero)
    {
        Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 oldPosition = transform.position;
        Vector2 newPosition = new Vector2(oldPosition.x, point.y);
        // The target keeps the current x, so only the vertical gap counts, scaled by five: a
        // pointer at y 3 and the hero at y 1 give velocity (0, 10).
        rb.velocity = new Vector2((newPosition - (Vector2)transform.position).x, (newPosition - (Vector2)transform.position).y) * 5;
    }

    public override void Run()
    {
        PlaygroundController.Instance.StopForRoadMylt();

        animator = gameObject.GetComponent<Animator>();

        animator.SetBool("Stop", true);
        animator.SetBool("Jump", true);
    }

    public override void Atack()
    {
        PlaygroundController.Instance.StopForRoadMylt();

        animator = gameObject.GetComponent<Animator>();

        animator.SetBool("Stop", true);
        animator.SetBool("Jump", true);

        // After one second the jump flag is cleared and the attack flag is set, so the attack
        // follows the jump.
        DOVirtual.DelayedCall(1, delegate
        {
            animator.SetBool("Jump", false);

            animator.SetBool("Atack", true);
        });
    }

    public override void RunDubler(Transform parrentForPlane)
    {
        animator = gameObject.GetComponent<Animator>();

        animator.enabled = false;

        plane.transform.SetParent(parrentForPlane);

        batHippaOld.gameObject.SetActive(false);

        batHippa.gameObject.SetActive(true);

        PlaygroundController.Instance.SpeadSlowForRoadMylt();
    }

    public override void AtackDubler()
    {
        PlaygroundController.Instance.StopForRoadMylt();

        animator = batHippa.gameObject.GetComponent<Animator>();

        animator.SetTrigger("Atack");
    }
}
