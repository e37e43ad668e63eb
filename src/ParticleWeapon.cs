/*
 * Plays an attack effect, with a beam if a LineRenderer is present, from this object toward a
 * target and stops it after a delay. Activate enables the object but only starts the particles and
 * beam when the target lies to the right. Update keeps the object turned toward the target while
 * the attack is active. Deactivate stops everything at once.
 */
using UnityEngine;
using DG.Tweening;


public class ParticleWeapon : MonoBehaviour {
    public ParticleSystem Particles; /* Эффект атаки */
    private Transform target; /* Цель для атаки*/
    private LineRenderer line; /* Луч атаки, если это луч */
    private bool Active; /* Активность атаки */
    private Tween stop;
    
    public void Activate(Transform _destanation, float delay) {
        gameObject.SetActive(true); /* Активация геймобъекта */
        target = _destanation; /* Задаётся цель из параметров */
        line = this.GetComponent<LineRenderer>(); /* Задаётся луч атаки */
        /* Атака только если цель правее */
        if (_destanation.position.x > transform.position.x) {
            Active = true; /* Активность атаки включается */
            Particles.Play(); /* Включаем эффекты */
            if (line != null) /* Если луч есть включаем его */
            {
                // The length is measured once. With the weapon at the origin and the target at (3,
                // 4, 0), point 1 lands at (0, 0, 5).
                float distance = Vector3.Distance(transform.position, target.position); /* Растояние */
                Vector3 endPos = Vector3.forward * distance; /* Вычисляется растояние луча */
                line.SetPosition(1, endPos); /* Задаётся растояние луча */
                line.enabled = true; /* Луч включается */
            }
            // A stop still pending from an earlier call is dropped, so it can't end this one early.
            if (stop != null)
                stop.Kill();
            stop = DOVirtual.DelayedCall(delay, () => /* Происходит затримка */
            {
                Active = false; /* Атака выключается */
                if (line != null) { /* Если луч есть он выключается */
                    line.SetPosition(1, transform.position);
                    line.enabled = false;
                }
                Particles.Stop(); /* Эффеты выключаются */
            });
        }
    }

    public void Deactivate() { /* Деактивация */
        /* Выключение всего  */
        Active = false;
        if (line != null) {
            line.SetPosition(1, transform.position);
            line.enabled = false;
        }
        Particles.Stop();
    }

    void Update() {
        if (Active && transform != null && target != null) /* Если атака активна и есть цель */
        {
            transform.LookAt(target); /* Разворачивается к цели */
        }
    }
}
