/*
 * When a trigger contact with a LampPost-tagged object begins, the monster plays a sound and
 * switches that post's box collider off, so the same post cannot set it off again until it is
 * respawned. It then takes a slime ball from the pool at startPosBall and throws it nearly
 * straight up.
 */
using UnityEngine;

public class Slime_monster_controller : MonoBehaviour
{
    public Transform startPosBall;
    private GameObject ball;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("LampPost"))
        {
            AudioController.PlaySound("sliz 2");
            collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            ball = PoolManager.GetObject("SlimeBall", startPosBall.position);
            ball.GetComponent<SlimeBall_controller>().AddForceUp();
        }
    }

    void DropBall()
    {

    }

}
