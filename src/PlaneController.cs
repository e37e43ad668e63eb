using UnityEngine;

public class PlaneController : AObsticle
{
    private Transform transf;

    private float speed = 5f;
    // Use this for initialization
    public override void Start()
    {
        transf = this.gameObject.GetComponent<Transform>();

        base.Start();
    }

    // Update is called once per frame
    public void Update()
    {
        Move();
    }

    public override void Move()
    {
        transf.Translate(Vector2.left * speed * Time.deltaTime);
    }
}
