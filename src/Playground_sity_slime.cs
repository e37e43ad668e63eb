/*
 * Spawns the city scene's slime balls and lamp posts from the pool on repeating timers. Three
 * seconds after Start, GenerateBall runs every two seconds and GenerateLampPosts every ten. A
 * slimed post is spawned only while canCreateLampPost is true. Spawning one clears the flag, and
 * LampPostSlime's CanCreateLampPost event sets it again; until then the slimed roll spawns a free
 * post instead. When PlaygroundController raises BossTime, ball spawning stops.
 */
using UnityEngine;

public class Playground_sity_slime : MonoBehaviour
{
    /// <summary>
    /// Raised just before a slimed post is spawned.
    /// </summary>
    public static event Callback HideSlime;
    public delegate void Callback();

    public Transform posLamp;
    public Transform parent;
    public Transform posSky;
    public Transform posMonster;

    private GameObject lampPostSlime;
    private GameObject lampPostFree;

    private GameObject smallBall;
    private GameObject largeBall;

    /// <summary>
    /// Starts as true, so the first slimed roll can succeed.
    /// </summary>
    private bool canCreateLampPost = true;

    // Use this for initialization
    void Start()
    {
        DG.Tweening.DOVirtual.DelayedCall(3.0f, () =>
        {
            // InvokeRepeating finds methods by name, so renaming GenerateBall or GenerateLampPosts
            // makes spawning stop with no error.
            InvokeRepeating("GenerateBall", 0f, 2f);
            InvokeRepeating("GenerateLampPosts", 0f, 10f);
        });

    }

    // Update is called once per frame
    void Update()
    {

    }

    protected virtual void OnEnable()
    {
        PlaygroundController.BossTime += BreakAllInvoke;
        LampPostSlime.CanCreateLampPost += ChangeCreateLampPostPossibility;

    }

    protected virtual void OnDisable()
    {
        PlaygroundController.BossTime -= BreakAllInvoke;
        LampPostSlime.CanCreateLampPost -= ChangeCreateLampPostPossibility;

    }

    private void ChangeCreateLampPostPossibility()
    {
        canCreateLampPost = true;
    }
    void GenerateLampPosts()
    {
        // With int arguments the max is excluded, so rand is 0 or 1: an even chance of a free post
        // or a slimed one.
        int rand = UnityEngine.Random.Range(0, 2);
        switch (rand)
        {
            case 0:
                lampPostFree = PoolManager.GetObject("LampPostFree", posLamp.position);
                lampPostFree.transform.parent = parent;
                break;
            case 1:
                if (canCreateLampPost)
                {
                    if (HideSlime != null)
                        HideSlime();
                    canCreateLampPost = false;
                    lampPostSlime = PoolManager.GetObject("LampPostSlime", posLamp.position);
                    lampPostSlime.transform.parent = parent;
                    // Slime_monster_controller switches off the BoxCollider2D of a post it
                    // touches, so the collider is switched on again for every reuse.
                    lampPostSlime.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                }
                else
                {
                    lampPostFree = PoolManager.GetObject("LampPostFree", posLamp.position);
                    lampPostFree.transform.parent = parent;
                }
                break;
        }
    }

    void GenerateBall()
    {
        // With an even chance, 0 throws a small ball from the monster with a random push and a
        // sound, and 1 drops a big ball from the sky point.
        int rand = UnityEngine.Random.Range(0, 2);
        switch (rand)
        {
            case 0:
                AudioController.PlaySound(Sounds.slime.ToString());
                smallBall = PoolManager.GetObject("SlimeBall", posMonster.position);
                smallBall.GetComponent<SlimeBall_controller>().AddForceBall();
                break;
            case 1:
                largeBall = PoolManager.GetObject("SlimeBallBig", posSky.position);
                largeBall.GetComponent<SlimeBall_controller>().FallBall();
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Only ball spawning is cancelled; GenerateLampPosts keeps running.
    /// </summary>
    void BreakAllInvoke()
    {
        CancelInvoke("GenerateBall");
    }
}
