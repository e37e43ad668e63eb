/*
 * Spider boss that, unless the hero has already won, rolls an attack every two seconds; if the
 * hero has won, it hides its web instead. Rolls 0 and 1 throw the first or second bullet prefab
 * with the payk sound on one of three arcs, and roll 2 shows the web.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class SpiderMonster_fight_controller : ABossFight
{
		public GameObject           web;

		GameObject                  splash;                                                                        
		Transform                   positionSplash;

		GameObject                  bullet;

		void Start ()
		{
				if (!C_Game_Controller.Instance.hero_is_win) {
						InvokeRepeating ("GoBullet", 1f, 2f);
						positionSplash = this.gameObject.transform;
				} else {
						web.SetActive (false);
						// The animator is found even on an inactive child, so the web's animation
						// is switched off as well.
						web.gameObject.GetComponentInChildren<Animator> (true).enabled = false;
				}
		}

		void Update ()
		{
		}

		public override void GoBullet ()
		{

				if (canCreateBullet == true) {

						int summon = UnityEngine.Random.Range (0, 3);
						int force = UnityEngine.Random.Range (0, 3);

						if (summon == 0 || summon == 1) {

								AudioController.PlaySound ("payk");

								if (summon == 0) {

										bullet = PoolManager.GetObject (PrefabBulletName1.name, start_pos.position);

								} else if (summon == 1) {
										bullet = PoolManager.GetObject (PrefabBulletName2.name, start_pos.position);

								}


								// A pooled object without a Rigidbody2D stays where it spawned and
								// gets no push.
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
												// The net force here is (-1500, 550), lower than the
												// (-1000, 1000) of case 0.
												bullet.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-1f, -0.3f) * 1500);
										}
								}
						} else if (summon == 2) {

								AudioController.PlaySound ("pautina");
								web.gameObject.SetActive (true);
						}

				}
		}

}
