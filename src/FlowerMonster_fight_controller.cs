/*
 * Flower boss that, unless the hero has already won, tries an attack every two seconds, starting
 * one second after start. Each attempt either launches a pooled bullet along one of three arcs or
 * spawns a new strip with a looping sound. Calling Go makes the boss drift left at five units per
 * second.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class FlowerMonster_fight_controller : ABossFight
{
		public Transform    			startPosStip;

		GameObject                  	splash;                                                                        
		Transform                       positionSplash;

		public GameObject  			    strip;
		GameObject 					    currentStrip;
		GameObject                      bullet;

		bool 							go = false;

		void Start ()
		{
				BossAnim.SetBool ("Stop", true);
				if (!C_Game_Controller.Instance.hero_is_win) {
						InvokeRepeating ("GoBullet", 1f, 2f);
				}
				positionSplash = this.gameObject.transform;

    
		}

		void Update ()
		{
				if (go) {		
						transform.Translate (Vector2.left * 5f * Time.deltaTime);
				}
		}

		

		public override void GoBullet ()
		{

				if (canCreateBullet == true) {

						// Range excludes its upper bound, so summon 0 or 1 (two chances in three)
						// fires a bullet and summon 2 spawns a strip.
						int summon = UnityEngine.Random.Range (0, 3);
						int force = UnityEngine.Random.Range (0, 3);

						if (summon == 0 || summon == 1) {

								AudioController.PlaySound ("sliz 3");
								BossAnim.SetTrigger ("Shot");
								bullet = PoolManager.GetObject (PrefabBulletName1.name, start_pos.position);


								if (bullet.GetComponent<Rigidbody2D> ()) {

										if (force == 0) {

												bullet.GetComponent<Rigidbody2D> ().AddForce (Vector3.up * 100f);
												bullet.GetComponent<Rigidbody2D> ().AddForce (Vector2.left * 900);   
										}

										if (force == 1) {
												print (1);
												bullet.GetComponent<Rigidbody2D> ().AddForce (Vector3.up * 700f);
												bullet.GetComponent<Rigidbody2D> ().AddForce (Vector2.left * 900);
										}

										if (force == 2) {
												print (2);
												bullet.GetComponent<Rigidbody2D> ().AddForce (Vector3.up * 700f);
												// The net force here is (-700, 490), against (-900,
												// 100) for case 0 and (-900, 700) for case 1.
												bullet.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-1f, -0.3f) * 700);
										}
								}
						} else if (summon == 2) {
								AudioController.PlaySoundLoop ("polzet");
								currentStrip = Instantiate (strip);
						}

				}
		}


		public void Go ()
		{
				go = true;
		}   

}
