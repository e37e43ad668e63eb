/*
 * Slime ball projectile: its Splash plays the slime sound, pulls a pooled SlimeCloud effect and
 * hands it to LateDestroySplash after 1.2 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class C_SlimeBall_fight : ABullet_fight {
    public override void Splash () {
        AudioController.PlaySound ("slime");
        splash = PoolManager.GetObject ("SlimeCloud", this.gameObject.transform.localPosition);
        Invoke ("LateDestroySplash", 1.2f);

    }
}
