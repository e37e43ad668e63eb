/*
 * Strip that slides along x to endPos over five seconds and is torn down when it arrives or on
 * contact. Touching a Personage raises ShotInPlayer, and touching an Aura raises ShotInAura and
 * leaves a SpikyExplosion that goes back to the pool two seconds later. Every teardown stops the
 * looping polzet sound before destroying the object.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class C_StripMove : MonoBehaviour {
    public delegate void Callback ();

    public static event Callback ShotInPlayer;

    public static event Callback ShotInAura;

    public Transform endPos;
    private GameObject splashBrokenGrrenStrip;

    private Rigidbody2D rb;

    private void Start () {
        // The body has to be cached before Move runs, because Move tweens it.
        rb = gameObject.GetComponent<Rigidbody2D> ();
        Move (endPos);
    }

    private void Update () {

    }

    public virtual void OnCollisionEnter2D (Collision2D collision) {
        if (collision.gameObject.tag.Equals ("Personage")) {
            if (ShotInPlayer != null) {
                ShotInPlayer ();
            }
            Destroy ();
        }

        if (collision.gameObject.tag.Equals ("Aura")) {
            if (ShotInAura != null) {
                ShotInAura ();
            }
            splashBrokenGrrenStrip = PoolManager.GetObject ("SpikyExplosion", this.gameObject.transform.position);
            // The release is timed through DOTween because the strip is destroyed right after this
            // line.
            DOVirtual.DelayedCall (2.0f, () => {
                LateDestroySplash ();
            });
            Destroy ();
        }
    }
    private void LateDestroySplash () {
        splashBrokenGrrenStrip.GetComponent<PoolObject> ().ReturnToPool ();
    }

    public void Move (Transform pos) {
        rb.DOMoveX (pos.position.x, 5f).OnComplete (() => {
            Destroy ();
        });
    }

    void Destroy () {
        AudioController.StopStreamPlayingByName ("polzet");
        AudioController.PlaySound ("vzriv 2");
        Destroy (gameObject);
    }

    void gi () {
        Destroy ();
    }
}
