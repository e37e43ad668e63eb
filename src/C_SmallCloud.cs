/*
 * Tappable cloud: a pointer press raises the static ShotInCloud event, leaves a pooled
 * Hit_Electric effect in its place and destroys the cloud.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class C_SmallCloud : MonoBehaviour, IPointerDownHandler {
    public delegate void Callback ();

    public static event Callback ShotInCloud;

    private GameObject splash;

    private void Start () {

    }

    void Update () {

    }

    public void OnPointerDown (PointerEventData eventData) {
        DestroyStrike ();
    }

    public void DestroyStrike () {
        if (ShotInCloud != null) {
            ShotInCloud ();
        }
        splash = PoolManager.GetObject ("Hit_Electric", this.gameObject.transform.position);
        Destroy (this.gameObject);
        // A DOTween delayed call is used because an Invoke would not run on this object once it is
        // destroyed on the line above.
        DOVirtual.DelayedCall (2.0f, () => {
            LateDestroySplash ();
        });
    }

    /// <summary>
    /// Moves the effect back under the MainPool object before returning it to the pool.
    /// </summary>
    private void LateDestroySplash () {
        var mainPool = GameObject.FindGameObjectWithTag ("MainPool");
        splash.transform.parent = mainPool.transform;
        splash.GetComponent<PoolObject> ().ReturnToPool ();
    }

}
