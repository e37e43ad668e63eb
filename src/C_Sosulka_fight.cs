/*
 * Sosulka projectile: its Splash plays a blast sound, pulls a pooled Smoke effect and hands it to
 * LateDestroySplash after 1.2 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class C_Sosulka_fight : ABullet_fight {
    public override void Splash () {
        AudioController.PlaySound ("vzriv 2");
        splash = PoolManager.GetObject ("Smoke", this.gameObject.transform.localPosition);
        Invoke ("LateDestroySplash", 1.2f);
    }
}
