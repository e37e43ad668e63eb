/*
 * Moves a road hero between four fixed lanes. MoveToRoad maps lane numbers to heights, and Move
 * clamps the height and tweens the transform there over one second. Update also sets the
 * Rigidbody2D velocity toward the held pointer and zeroes it on release or while movement is off.
 * Run and Atack stop the playground and set Animator flags. RunDubler hides every entry of
 * hulkHippaOld and shows hulkHippa, whose Animator AtackDubler then triggers.
 */
using DG.Tweening;
using UnityEngine;

public class HulkMobileController : AHeroRoadController
{
    public GameObject hulkHippa;

    public GameObject[] hulkHippaOld;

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
                // The swipe event is posted once, on the first held frame, because swiped is not
                // reset in this class.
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
        // Velocity is five times the vertical gap to the pointer: a hero at y -1 and a pointer at
        // y 1 give (0, 10).
        rb.velocity = new Vector2((newPosition - (Vector2)transform.position).x, (newPosition - (Vector2)transform.position).y) * 5;
    }

    public override void MoveToRoad(int index)
    {
        // Lanes run from the top (1, y 2.6) to the bottom (4, y -2.3); any other index leaves the
        // hero where it is.
        switch (index)
        {
            case 1:
                Move(2.6f);
                break;

            case 2:
                Move(0.98f);
                break;

            case 3:
                Move(-0.56f);
                break;

            case 4:
                Move(-2.3f);
                break;
        }
    }

    public override void Move(float Y)
    {
        // Clamps the target to the lane range, so Move(3) tweens to 2.6. The tween takes one
        // second with InOutCirc easing.
        if (Y > 2.6f)
            Y = 2.6f;

        if (Y < -2.3)
            Y = -2.3f;

        transform.DOMoveY(Y, 1).SetEase(Ease.InOutCirc);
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

        // After one second the jump flag is cleared and the attack flag is set.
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

        for (var i = 0; i < hulkHippaOld.Length; i++)
            hulkHippaOld[i].gameObject.SetActive(false);

        hulkHippa.gameObject.SetActive(true);

        PlaygroundController.Instance.SpeadSlowForRoadMylt();
    }

    public override void AtackDubler()
    {
        PlaygroundController.Instance.StopForRoadMylt();

        // The trigger only plays while hulkHippa is active, which RunDubler arranges.
        animator = hulkHippa.gameObject.GetComponent<Animator>();

        animator.SetTrigger("Atack");
    }
}
