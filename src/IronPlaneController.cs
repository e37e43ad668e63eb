/*
 * Steers the iron hero's plane up and down by touch or by lane index, and switches its animations
 * for the run and attack phases. Update turns a held mouse button into a vertical velocity through
 * CheckTapMovement. It zeroes that velocity when the button is released or whenever canMove is
 * false. MoveToRoad and Move tween the Y position to fixed lane heights. Run hides ironHippaOld
 * and shows ironHippa, and Atack, RunDubler and AtackDubler then drive ironHippa's Animator.
 */
using DG.Tweening;
using OBTAVEL_Prototype;
using UnityEngine;

public class IronPlaneController : AHeroRoadController
{
    public GameObject ironHippa;
    public GameObject ironHippaOld;
    public GameObject plane;

    private Animator animator;
    private Rigidbody2D rb;

    AnimatorClipInfo[] clInf;
    AnimationClip clip;

    float deltaPosition;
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
            // Touch steering is skipped while the loader's target scene is RoadMylt.
            if (SceneLoader.Instance.GetTargetScene() != Scenes.RoadMylt)
            {
                if (Input.GetMouseButton(0))
                {
                    // swiped latches, so PostEventSwipe runs only on the first held frame and not
                    // on every frame.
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
        // Checked separately from the touch branch, so a plane stopped mid-drag keeps no leftover
        // velocity.
        if (!canMove)
            rb.velocity = Vector2.zero;
    }

    /// <summary>
    /// Velocity is five times the vertical gap to the pointer, and x is always zero because the
    /// target keeps the current x. For example, a plane at y 1 with the pointer at y 3 gets
    /// velocity (0, 10), which shrinks as the gap closes.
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
    /// Indices 1 to 4 map to lane heights from the top (3.19) down to the bottom (-3.15). Any other
    /// index leaves the plane where it is.
    /// </summary>
    public override void MoveToRoad(int index)
    {
        switch (index)
        {
            case 1:
                Move(3.19f);
                break;

            case 2:
                Move(1.05f);
                break;

            case 3:
                Move(-1.01f);
                break;

            case 4:
                Move(-3.15f);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Clamps the target into -3.15..3.19, so 5 becomes 3.19, then tweens Y linearly over one
    /// second.
    /// </summary>
    public override void Move(float Y)
    {
        if (Y > 3.19f)
        {
            Y = 3.19f;
        }

        if (Y < -3.15f)
        {
            Y = -3.15f;
        }

        transform.DOMoveY(Y, 1f).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Stops and disables the plane's own Animator before showing ironHippa, so only the new model
    /// animates, then sets its Jump flag.
    /// </summary>
    public override void Run()
    {
        animator = this.gameObject.GetComponent<Animator>();
        animator.SetTrigger("Stop");
        animator.enabled = false;

        ironHippa.gameObject.SetActive(true);
        ironHippaOld.gameObject.SetActive(false);

        animator = ironHippa.gameObject.GetComponent<Animator>();
        animator.SetBool("Jump", true);
    }

    public override void Atack()
    {
        animator = ironHippa.gameObject.GetComponent<Animator>();

        // Places ironHippa at a fixed local offset before attacking; RunDubler uses the same
        // offset.
        ironHippa.transform.localPosition = new Vector2(1.02f, -2.19f);
        animator.SetBool("Atack", true);
    }

    public override void RunDubler(Transform parrentForPlane)
    {
        animator = ironHippa.gameObject.GetComponent<Animator>();
        animator.SetBool("Run", true);
        ironHippa.transform.localPosition = new Vector2(1.02f, -2.19f);
        plane.transform.SetParent(parrentForPlane);

        PlaygroundController.Instance.SpeadSlowForRoadMylt();
    }

    public override void AtackDubler()
    {
        animator = ironHippa.gameObject.GetComponent<Animator>();

        // Clears Run and sets Atack, the reverse of the flags RunDubler leaves.
        animator.SetBool("Run", false);
        animator.SetBool("Atack", true);

        PlaygroundController.Instance.StopForRoadMylt();
    }
}
