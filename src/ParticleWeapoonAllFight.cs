/*
 * Enables this object and plays its particles, then stops them after the given delay. The object
 * stays active, and no target is involved.
 */
using UnityEngine;
using DG.Tweening;

public class ParticleWeapoonAllFight : MonoBehaviour {

    public ParticleSystem Particles; /* Эффект атаки */

    /* Эфект атаки */
    public void Activate (float delay) {
        gameObject.SetActive(true); /* Активация объекта */
        Particles.Play(); /* Включаем эффекты */
        /* Эффект выключается по таймеру */
        DOVirtual.DelayedCall(delay, () =>
        {
            Particles.Stop();
        });
    }
}
