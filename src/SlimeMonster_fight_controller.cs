/*
 * Slime boss that, unless the hero has already won, rolls an attack every two seconds. One roll in
 * five opens a SlimeStream: bullets stop, Fight_Controller.isStreamActive is set and StreamGo
 * fires. After six seconds, DelayedStopStream undoes all of this and returns the stream to the
 * pool. Other rolls throw a slime bullet on one of three arcs.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using DG.Tweening;

public class SlimeMonster_fight_controller : ABossFight
{

		public Transform                startPosStream;

		GameObject                      bullet;

		GameObject              		splash;
		GameObject  water;
		public static event Callback StreamGo;

		public static event Callback StreamStop;

		void Start ()
		{
				if (!C_Game_Controller.Instance.hero_is_win) {
						InvokeRepeating ("GoBullet", 1f, 2f);
				}
		}

		void Update ()
		{

		}

		/// <summary>
		/// The stream appears at once, with no delayed spawn, so it lasts the full six seconds.
		/// </summary>
		IEnumerator GoWater ()
		{
				AudioController.PlaySoundLoop ("wt_water_loop");
				Fight_Controller.isStreamActive = true;
				if (StreamGo != null) {
						StreamGo ();
				}
				canCreateBullet = false;
				water = PoolManager.GetObject ("SlimeStream", startPosStream.position);
				yield return new WaitForSeconds (6f);

				AudioController.StopStreamPlayingByName ("wt_water_loop");
				DelayedStopStream ();
		}

		/// <summary>
		/// Resets bullets, the shared flag and StreamStop on every call, even when no stream is
		/// running.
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

		public override void GoBullet ()
		{
				if (canCreateBullet == true) {

						// Range(0, 5) gives 0 to 4, and only 1 starts the stream, and only if the
						// object is active.
						int summon = UnityEngine.Random.Range (0, 5);
						int force = UnityEngine.Random.Range (0, 3);



						if (summon == 1) {

								if (gameObject.activeInHierarchy) {

										StartCoroutine (GoWater ());
								}

						} else if (summon == 0 || summon == 2 || summon == 3 || summon == 4) {

								AudioController.PlaySound ("slime");

								bullet = PoolManager.GetObject (PrefabBulletName1.name, start_pos.position);

								if (bullet.GetComponent<Rigidbody2D> ()) {

										if (force == 0) {

												bullet.GetComponent<Rigidbody2D> ().AddForce (Vector3.up * 1000f);
												bullet.GetComponent<Rigidbody2D> ().AddForce (Vector2.left * 1000);   
										}

										if (force == 1) {
												print (1);
												bullet.GetComponent<Rigidbody2D> ().AddForce (Vector3.up * 700f);
												bullet.GetComponent<Rigidbody2D> ().AddForce (Vector2.left * 1500);
										}

										if (force == 2) {
												print (2);
												bullet.GetComponent<Rigidbody2D> ().AddForce (Vector3.up * 1000f);
												// The net force here is (-1500, 550), against
												// (-1000, 1000) for case 0 and (-1500, 700) for case
												// 1.
												bullet.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-1f, -0.3f) * 1500);
										}
								}

						}

				}
		}
		
		public override void StopAllInvoke ()
		{
				base.StopAllInvoke ();
				// Coroutines stop before the stop routine runs, so the pending six-second wait
				// cannot run it a second time.
				StopAllCoroutines ();
				DelayedStopStream ();
		}
}
