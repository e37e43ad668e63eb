/*
 * Lava boss that, unless the hero has already won, rolls an attack every two seconds. One roll in
 * four starts a fire stream: after an animation and a one-second delay, a pooled FireStream is
 * parented under ParentStream, bullets are paused and the static StreamFireGo event fires. Six
 * seconds after the coroutine began, DelayedStopStream returns the stream to the pool, clears
 * Fight_Controller.isStreamActive and raises StreamFireStop. Other rolls throw one of two bullet
 * prefabs, and Go starts a rightward drift.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LavaMonster_fight_controller : ABossFight {
    private GameObject stream;
    private GameObject bullet;
    private ParticleSystem particle;

    public Transform startPosStream;
    public GameObject ParentStream;

    private Quaternion startRotat;

    private bool go = false;

    public static event Callback StreamFireGo;

    public static event Callback StreamFireStop;

    private void Start () {
        if (!C_Game_Controller.Instance.hero_is_win) {
            InvokeRepeating ("GoBullet", 1f, 2f);
        }
    }

    private void Update () {
        if (go) {
            transform.Translate (Vector2.right * 5f * Time.deltaTime);
        }
    }

    /// <summary>
    /// The six-second wait starts before the delayed spawn, so the stream itself is live for about
    /// five seconds.
    /// </summary>
    private IEnumerator GoStream () {
        BossAnim.SetTrigger ("Atack");
        DOVirtual.DelayedCall (1.0f, () => {
                AudioController.PlaySoundLoop ("FireShoot-remade");
                stream = PoolManager.GetObject ("FireStream", startPosStream.position);
                startRotat = stream.transform.localRotation;
                stream.transform.parent = ParentStream.transform;

                Fight_Controller.isStreamActive = true;
                if (StreamFireGo != null) {
                    StreamFireGo ();

                }
                canCreateBullet = false;
            }).id = 1;
        yield return new WaitForSeconds (6f);
        AudioController.StopStreamPlayingByName ("FireShoot-remade");
        DelayedStopStream ();
    }

    /// <summary>
    /// Runs the full stop whether or not a stream exists, so listeners get StreamFireStop on every
    /// call, including the calls from StopAllInvoke.
    /// </summary>
    void DelayedStopStream () {

        AudioController.StopStreamPlayingByName ("FireShoot-remade");
        Fight_Controller.isStreamActive = false;
        if (StreamFireStop != null) {
            StreamFireStop ();
        }
        GameObject mainPool = GameObject.FindGameObjectWithTag ("MainPool");

        if (stream != null) {
            // The stream goes back under MainPool with the rotation recorded at spawn restored
            // before it re-enters the pool.
            stream.transform.parent = mainPool.transform;
            stream.transform.rotation = startRotat;
            stream.GetComponent<PoolObject> ().ReturnToPool ();

        }
        canCreateBullet = true;
    }

    public override void GoBullet () {
        if (canCreateBullet == true) {

            // summon 3 (one chance in four) tries the stream, which needs an active object to
            // start a coroutine, while 0 to 2 throw a bullet.
            int summon = UnityEngine.Random.Range (0, 4);
            int force = UnityEngine.Random.Range (0, 3);

            if (summon == 3) {
                if (gameObject.activeInHierarchy) {

                    StartCoroutine (GoStream ());
                }

            } else if (summon == 1 || summon == 0 || summon == 2) {
                AudioController.PlaySound ("mt_fly");
                BossAnim.SetTrigger ("Atack2");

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
                        bullet.GetComponent<Rigidbody2D> ().AddForce (Vector2.left * 1200);
                    }

                    if (force == 1) {
                        print (1);
                        bullet.GetComponent<Rigidbody2D> ().AddForce (Vector2.left * 1600);
                    }

                    if (force == 2) {
                        print (2);
                        bullet.GetComponent<Rigidbody2D> ().AddForce (Vector3.up * 500f);
                        // The net force here is (-1200, 380), a flatter throw than the (-1200,
                        // 900) of case 0.
                        bullet.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-1f, -0.1f) * 1200);
                    }
                }

            }

        }
    }

    public void Go () {
        go = true;
    }

    public override void StopAllInvoke () {
        base.StopAllInvoke ();
        // Killing id 1 first keeps the one-second delayed spawn from firing after the stop, and
        // StopAllCoroutines then keeps GoStream from stopping again after its wait.
        DOTween.Kill (1);
        DelayedStopStream ();
        StopAllCoroutines ();
    }
}
