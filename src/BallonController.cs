/*
 * Moves this obstacle along its local left at 3 world units per second every frame, caching its
 * Transform before running AObsticle's Start.
 */
using UnityEngine;

public class BallonController : AObsticle {
    private Transform transf;

    private readonly float speed = 3;

    public override void Start () {
        transf = gameObject.GetComponent<Transform>();
        base.Start();
    }

    public void Update () {
        Move();
    }

    public override void Move () {
        transf.Translate(Vector2.left * speed * Time.deltaTime);
    }
}
