/*
 * Moves this obstacle along its local left at 4 units per second every frame after resetting its
 * rotation, schedules the inherited Destroy for five seconds after Start, and fires the child
 * Animator's Bump trigger on request.
 */
using UnityEngine;

public class CrowController : AObsticle {
    
    private Animator animBird;
    private Transform transf;
    
    private readonly float speed = 4;

    public override void Start () {
        animBird = gameObject.GetComponentInChildren<Animator>();
        transf = gameObject.GetComponent<Transform>();
        transf.rotation = Quaternion.identity;
        Invoke("Destroy",5);
    }

    public void Update() {
        Move();
    }

    public override void Move() {
        transf.Translate(Vector2.left * speed * Time.deltaTime);
    }

    public void Bump() {
        animBird.SetTrigger("Bump");
    }
}
