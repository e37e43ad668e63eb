/*
 * Box projectile: its Splash plays a big boom, pulls a pooled BoxCrash effect and hands it to
 * LateDestroySplash after 1.4 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class C_Box_fight : ABullet_fight {
    public override void Splash () {
        AudioController.PlaySound ("mt_boom_big");
        splash = PoolManager.GetObject ("BoxCrash", this.gameObject.transform.localPosition);
        Invoke ("LateDestroySplash", 1.4f);

    }
}
