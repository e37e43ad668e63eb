/*
 * Strike projectile: its Splash plays an electric sound, pulls a pooled Hit_Electric effect and
 * hands it to LateDestroySplash after 1.2 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class C_Strike_fight : ABullet_fight {
    public override void Splash () {
        AudioController.PlaySound ("electric-impulse-remade");
        splash = PoolManager.GetObject ("Hit_Electric", this.gameObject.transform.localPosition);
        Invoke ("LateDestroySplash", 1.2f);
    }
}
