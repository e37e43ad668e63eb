/*
 * Tornado boss that plays its own quiet music and rolls an attack every two seconds, starting one
 * second after start. One roll in four raises a sand storm: after an Atack animation and a
 * one-second delay, a pooled StandStormCollision appears, bullets pause,
 * Fight_Controller.isStreamActive is set and StreamDustGo fires. Seven seconds after the coroutine
 * began, DelayedStopStream reverses all of this. Other rolls throw one of two bullet prefabs on
 * one of three arcs.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TornadoMonster_fight_controller : ABossFight {
    private GameObject dust;
    public AudioSource helpSource;
    private GameObject bullet;
    private Transform parent;
    public GameObject tornado;
    public Transform startPosStream;

    public static event Callback StreamDustGo;

    public static event Callback StreamDustStop;

    private void Start () {
        // helpSource carries only this boss's music, which OnDisable stops.
        AudioController.PlayMusic ("tornado 2", helpSource);
        helpSource.volume = 0.2f;
        parent = transform.GetComponentInParent<Transform> ();
        InvokeRepeating ("GoBullet", 1f, 2f);
    }

    private void Update () {

    }

    /// <summary>
    /// Music on helpSource is stopped every time the boss is disabled, after base.OnDisable has
    /// run.
    /// </summary>
    protected override void OnDisable () {
        base.OnDisable ();
        if (helpSource != null) {
            AudioController.StopMusic (helpSource);
        }
    }

    private IEnumerator GoStream () {
        BossAnim.SetTrigger ("Atack");
        DOVirtual.DelayedCall (1.0f, () => {
            AudioController.PlaySoundLoop ("tornado 5");

            dust = PoolManager.GetObject ("StandStormCollision", startPosStream.position);

            Fight_Controller.isStreamActive = true;
            if (StreamDustGo != null) {
                StreamDustGo ();
            }
            canCreateBullet = false;
        }).id = 1;

        // The wait counts from before the delayed spawn, so the storm is live for about six
        // seconds.
        yield return new WaitForSeconds (7f);

        AudioController.StopStreamPlayingByName ("tornado 5");
        DelayedStopStream ();
    }

    /// <summary>
    /// Returns the dust, re-enables bullets, clears the shared flag and raises StreamDustStop on
    /// every call, whether or not a storm is running.
    /// </summary>
    void DelayedStopStream () {
        AudioController.StopStreamPlayingByName ("tornado 5");

        if (dust != null) {
            dust.GetComponent<PoolObject> ().ReturnToPool ();
        }

        canCreateBullet = true;
        Fight_Controller.isStreamActive = false;
        if (StreamDustStop != null) {
            StreamDustStop ();
        }
    }

    public override void GoBullet () {
        if (canCreateBullet == true) {
            // summon 0 (one chance in four) starts the storm, while 1 to 3 throw a bullet chosen
            // fifty-fifty between the two prefabs.
            int summon = UnityEngine.Random.Range (0, 4);
            int force = UnityEngine.Random.Range (0, 3);

            if (summon == 0) {

                if (gameObject.activeInHierarchy) {
                    StartCoroutine (GoStream ());
                }
            } else if (summon == 1 || summon == 2 || summon == 3) {

                int fire = UnityEngine.Random.Range (0, 2);

                if (fire == 0) {
                    bullet = PoolManager.GetObject (PrefabBulletName2.name, start_pos.position);
                } else if (fire == 1) {
                    bullet = PoolManager.GetObject (PrefabBulletName1.name, start_pos.position);
                }

                if (bullet.GetComponent<Rigidbody2D> ()) {

                    if (force == 0) {
                        print (0);
                        bullet.GetComponent<Rigidbody2D> ().AddForce (Vector3.up * 900f);
                        bullet.GetComponent<Rigidbody2D> ().AddForce (Vector2.left * 1000);
                    }

                    if (force == 1) {
                        print (1);
                        bullet.GetComponent<Rigidbody2D> ().AddForce (Vector3.up * 500f);
                        bullet.GetComponent<Rigidbody2D> ().AddForce (Vector2.left * 1100);
                    }

                    if (force == 2) {
                        print (2);
                        bullet.GetComponent<Rigidbody2D> ().AddForce (Vector3.up * 600f);
                        // The net force here is (-1100, 490), against (-1000, 900) for case 0 and
                        // (-1100, 500) for case 1.
                        bullet.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-1f, -0.1f) * 1100);
                    }
                }

            }
        }
    }

    public override void StopAllInvoke () {
        base.StopAllInvoke ();
        // Killing id 1 before the stop keeps a pending dust spawn from firing afterwards, and
        // StopAllCoroutines keeps GoStream from stopping a second time.
        DOTween.Kill (1);
        DelayedStopStream ();
        StopAllCoroutines ();
    }
}
