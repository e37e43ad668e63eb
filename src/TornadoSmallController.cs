/*
 * Controls one pooled small tornado. It returns to the pool by itself 20 seconds after Start, or
 * when tapped, in which case a TornadoCrash effect is shown for 1.14 seconds. Both paths switch on
 * a collider under the first child before pooling.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class TornadoSmallController : MonoBehaviour, IPointerDownHandler
{
    Transform transf;
    GameObject splash;
    Transform posSplash;
    Tween destroyTimer;

    // Use this for initialization
    void Start()
    {
        // Start runs only once per instance, so reuses from the pool do not arm a new 20-second
        // timer.
        transf = gameObject.GetComponent<Transform>();
        DelayedDestroy();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void DelayedDestroy()
    {
        destroyTimer = DG.Tweening.DOVirtual.DelayedCall(20.0f, () =>
        {
            DestroyTornado(true);
        });
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A tap breaks the tornado only while its first child has fewer than four children.
        if (gameObject.transform.GetChild(0).gameObject.transform.childCount < 4)
        DestroyTornado();
       
    }

    public void DestroyTornado()
    {
        // A tap ends the 20-second timer, so it cannot pool this tornado again once it is reused.
        destroyTimer.Kill();
        posSplash = gameObject.transform;

        GameObject gamePool = GameObject.FindGameObjectWithTag("MainPool");
        gameObject.transform.parent = gamePool.transform;
        // Switches on the first Collider2D found on the first child or below it, so the tornado
        // comes back from the pool with it on.
        gameObject.transform.GetChild(0).gameObject.GetComponentInChildren<Collider2D>().enabled = true;
        gameObject.GetComponent<PoolObject>().ReturnToPool();

        splash = PoolManager.GetObject("TornadoCrash", posSplash.position);
        GameObject lateSplash = splash;
        DG.Tweening.DOVirtual.DelayedCall(1.14f, () =>
        {
            LateDestroySplash(lateSplash);
        });
    }

    /// <summary>
    /// The bool only picks this overload and is never read; this path pools the tornado with no
    /// crash effect.
    /// </summary>
    public void DestroyTornado(bool easy)
    {
        GameObject gamePool = GameObject.FindGameObjectWithTag("MainPool");
        gameObject.transform.parent = gamePool.transform;
        gameObject.transform.GetChild(0).gameObject.GetComponentInChildren<Collider2D>().enabled = true;
        gameObject.GetComponent<PoolObject>().ReturnToPool();
    }

    void LateDestroySplash(GameObject splash)
    {
        // The crash effect was never reparented, so it is only deactivated.
        splash.GetComponent<PoolObject>().ReturnToPool();
    }
}
