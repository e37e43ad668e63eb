/*
 * Spike projectile: a tap raises the static ShotInSpike event for any listeners, then removes the
 * spike through DestroyBullet and splashes a pooled SlimeCloud that is released after 1.4 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class C_Spike_fight : ABullet_fight {
    public static event Callback ShotInSpike;

    public override void Splash () {
        AudioController.PlaySound ("kolyska");
        splash = PoolManager.GetObject ("SlimeCloud", this.gameObject.transform.localPosition);
        Invoke ("LateDestroySplash", 1.4f);
    }

    public override void OnPointerDown (PointerEventData eventData) {
        if (ShotInSpike != null) {
            ShotInSpike ();
        }
        DestroyBullet ();
        Splash ();
    }
}
