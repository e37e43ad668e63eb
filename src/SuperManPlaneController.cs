/*
 * Moves the hero plane vertically in lane-based road stages. While canMove is set and the target
 * scene is not RoadMylt, holding the mouse button steers the plane toward the pointer's height
 * through Rigidbody2D velocity. The first hold raises the swipe event once, and releasing the
 * button or losing movement zeroes the velocity. MoveToRoad maps lanes 1 to 4 to fixed heights
 * tweened by Move, and Run and Atack switch the animator and the playground speed.
 */
using DG.Tweening;
using UnityEngine;
using OBTAVEL_Prototype;

public class SuperManPlaneController : AHeroRoadController
{

    private Animator animator;
    private Rigidbody2D rb;
	bool inFinger;

    private void Start()
    {
       rb = gameObject.GetComponent<Rigidbody2D>();
	   
    }

    void Update()
    {
		if (canMove == true && SceneLoader.Instance.GetTargetScene() != Scenes.RoadMylt)
               {
			if (Input.GetMouseButton(0))
           {
                 if (!swiped) { swiped = true; PostEventSwipe(); }
                  CheckTapMovement(Vector3.zero);
                }
             if(Input.GetMouseButtonUp(0)) 
             {
                  rb.velocity = Vector2.zero;
             }
               }  

         // This check sits outside the scene test, so the plane is halted whenever movement is
         // off, in any scene.
         if(canMove == false)
         {
             rb.velocity = Vector2.zero;
         }
         
    }
   
    public override void OnCollisionEnter2D(Collision2D collision)
    {
      base.OnCollisionEnter2D(collision);


}

    void CheckTapMovement(Vector3 zero)
    {
        Vector2 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 pos = transform.position;

        Vector2 target = new Vector2(pos.x, mouse.y);

        // Velocity is five times the offset. x is always 0 because target shares the plane's x, so
        // a pointer 2 units above gives an upward speed of 10.
        rb.velocity = new Vector2((target - (Vector2)transform.position).x, (target - (Vector2)transform.position).y) * 5;

    }
    public override void MoveToRoad(int index)
    {
        // Lanes run from top (1 at y 2.75) to bottom (4 at y -3.39). Any other index leaves the
        // plane where it is.
        switch (index)
        {
            case 1:
                Move(2.75f);
                break;
            case 2:
                Move(0.65f);
                break;
            case 3:
                Move(-1.46f);
                break;
            case 4:
                Move(-3.39f);
                break;
            default:
                break;
       }
    }

    public override void Move(float Y)
    {
        // Y is clamped to the span of lanes 1 and 4 before the one-second OutBack tween, which
        // briefly overshoots the target.
        if (Y > 2.75f)
            Y = 2.75f;
        if (Y < -3.39f)
            Y = -3.39f;

      transform.DOMoveY(Y, 1).SetEase(Ease.OutBack);

    }

    public override void Run()
    {
        PlaygroundController.Instance.SpeadSlowForRoadMylt();
        // The animator is fetched here rather than in Start, so Run and Atack work whichever is
        // called first.
        animator = gameObject.GetComponent<Animator>();
        animator.SetTrigger("Run");

    }

    public override void Atack()
    {
        PlaygroundController.Instance.StopForRoadMylt();
        animator = gameObject.GetComponent<Animator>();
        animator.SetBool("Stop", true);
    }

    public void SetIdleState()
    {
       
    }

    public void SetMoovingState()
    {

    }
}
