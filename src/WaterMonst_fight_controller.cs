/*
 * Water boss that, unless the hero has already won, rolls an attack every two seconds, starting
 * two seconds in. One roll in three blocks bullets and plays the Inflated animation, then two
 * seconds later opens a WaterStream for six seconds with Fight_Controller.isStreamActive set and
 * StreamGo raised. DelayedStopStream then returns the stream and raises StreamStop. Other rolls
 * throw the second bullet prefab on one of three arcs.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using DG.Tweening;

public class WaterMonst_fight_controller : ABossFight
{
		GameObject                      water;

		ParticleSystem                  particle;

		GameObject                      bullet;


		public static event Callback StreamGo;

		public static event Callback StreamStop;

		void Start ()
		{
				if (!C_Game_Controller.Instance.hero_is_win) {
						InvokeRepeating ("GoBullet", 2f, 2f);  
				}
		}

		void Update ()
		{

		}

		IEnumerator GoWater ()
		{
				Fight_Controller.isStreamActive = true;
				if (StreamGo != null) {
						StreamGo ();
				}
				canCreateBullet = false;
				AudioController.PlaySoundLoop ("wt_water_loop");
				water = PoolManager.GetObject ("WaterStream", start_pos.position);
				yield return new WaitForSeconds (6f);
				DelayedStopStream ();
		}

		/// <summary>
		/// Also resets bullets and the shared flag when no stream is running.
		/// </summary>
		void DelayedStopStream ()
		{
				AudioController.StopStreamPlayingByName ("wt_water_loop");
				Fight_Controller.isStreamActive = false;
				if (StreamStop != null) {
						StreamStop ();
				}
				if (water != null) {
						water.GetComponent<PoolObject> ().ReturnToPool ();
				}
				canCreateBullet = true;
		}

		public void GoStream ()
		{
				StartCoroutine (GoWater ());
				canCreateBullet = false;
		}

		public override void GoBullet ()
		{
				if (canCreateBullet == true) {

						int summon = UnityEngine.Random.Range (0, 3);
						int force = UnityEngine.Random.Range (0, 3);

						if (summon == 1) {
								// Bullets are blocked right away, so the ticks that fall during
								// the two-second inflation are skipped.
								canCreateBullet = false;

								if (gameObject.activeInHierarchy) {
										BossAnim.SetTrigger ("Inflated");
								}
								// Tagging the call with id 1 lets StopAllInvoke cancel the pending
								// GoStream.
								DOVirtual.DelayedCall (2.0f, () => {
										GoStream ();
								}).id = 1;

						} else if (summon == 0 || summon == 2) {

								bullet = PoolManager.GetObject (PrefabBulletName2.name, start_pos.position);

								if (bullet.GetComponent<Rigidbody2D> ()) {
										AudioController.PlaySound ("sliz 2");

										if (force == 0) {
												print (0);
												bullet.GetComponent<Rigidbody2D> ().AddForce (Vector3.up * 500f);
												bullet.GetComponent<Rigidbody2D> ().AddForce (Vector2.left * 700);   
										}

										if (force == 1) {
												print (1);
												bullet.GetComponent<Rigidbody2D> ().AddForce (Vector3.up * 500f);
												// The net force here is (-900, 230), against (-900,
												// 410) for case 2 and (-700, 500) for case 0.
												bullet.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-1f, -0.3f) * 900);
										}

										if (force == 2) {
												print (2);
												bullet.GetComponent<Rigidbody2D> ().AddForce (Vector3.up * 500f);
												bullet.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-1f, -0.1f) * 900);
										}
								}

						}

				}
		}

		public override void StopAllInvoke ()
		{
				// Plays Speak, cancels the pending stream and every Invoke, stops the coroutine so
				// its wait cannot run the stop a second time, then resets the stream state.
				BossAnim.SetTrigger ("Speak");
				DOTween.Kill (1);
				CancelInvoke ();
				StopAllCoroutines ();
				DelayedStopStream ();
		}
}
