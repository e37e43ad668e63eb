/*
 * Meteor projectile that picks a big or small blast by its scale. When tapped it plays a hit
 * sound, removes itself through DestroyBullet and then splashes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class C_Meteor_fight : ABullet_fight {
    public override void Splash () {
        AudioController.PlaySound ("mt_boom_small");
        // An x scale of 1 or more counts as big, so a meteor scaled 0.8 gets the small blast.
        bool IsBig = this.gameObject.transform.localScale.x >= 1f ? true : false;
        if (IsBig) {

            splash = PoolManager.GetObject ("meteor_blast_big", this.gameObject.transform.localPosition);
            Invoke ("LateDestroySplash", 1.2f);
        } else {
            splash = PoolManager.GetObject ("meteor_blast_small", this.gameObject.transform.localPosition);
            Invoke ("LateDestroySplash", 1.2f);
        }

    }

    public override void OnPointerDown (PointerEventData eventData) {
        AudioController.PlaySound ("mt_fight");
        DestroyBullet ();
        Splash ();
    }
}
