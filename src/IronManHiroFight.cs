/*
 * Drives a hero in all-fight mode that engages Flower enemies found by a rightward ray, as long as
 * its parent ColourController says it stands on its position. Strikes play a sound and fire the
 * weapoon particle weapon, limited to one per 0.2 s of physics time. When something else blocks
 * the ray, a 50-frame countdown runs in Update, then the shared startHit flag on the parent
 * triggers a return. SetDestroyAll makes the scan destroy every enemy tag until StandUpAndGoFight.
 * Taps send the fire object to the tap point.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class IronManHiroFight : AHeroFight
{
    public GameObject fire;
    public ParticleWeapoonAllFight weapoon;
    private Vector3 startFirePosition;
    private GameObject bullet;
    private bool destroyAll;
    private bool startHit;
    private float lastTime;
    /// <summary>
    /// Increases once per Update while startTimer is true, so its limit is in frames.
    /// </summary>
    private int timer;
    private bool startTimer;
    private bool canReturn;
    private DragablePersAllFight drag;
    private GameObject hitdestination;
    private float timeInterval = 0.2f;

    
    void Start()
    {
        
        drag = gameObject.GetComponent<DragablePersAllFight>();
        lastTime = Time.fixedTime;
        
        startFirePosition = fire.transform.position;
    }

    private void Update()
    {
        if (startTimer)
        {
            timer++;
        }

        // 50 frames is under a second at 60 fps, so this hero returns quicker than the 70- and
        // 80-frame ones.
        if (timer >= 50)
        {
            StopTimer();
            canReturn = true;
        }
    }
    
    void FixedUpdate()
    {
        if (C_Game_Controller.Instance.isAllFight)
        {
            var isStanding = gameObject.GetComponentInParent<ColourController>().isStandOnPos;

            if (isStanding)
            {
                // The ray is cast rightward from 3 units ahead and 0.2 up, with no length limit,
                // and only the first collider hit matters.
                RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x + 3, transform.position.y + 0.2f), Vector2.right);


                if (hit.collider != null)
                {
                    if (!destroyAll)
                    {
                        if (hit.collider.gameObject.tag.Equals("Flower"))
                        {
                            // A Flower in view resets the countdown, keeping the hero in place
                            // while enemies arrive.
                            StopTimer();
                            // Setting this on the parent is what later allows
                            // ReturnParentInPosition to run. It is cleared at that point so the
                            // return happens only once.
                            gameObject.GetComponentInParent<ColourController>().startHit = true;
                            hitdestination = hit.collider.gameObject;
                            
                            // Example: last strike at 0.50 s, so steps at 0.52 to 0.68 do nothing,
                            // and 0.70 strikes and updates lastTime.
                            if (Time.fixedTime - lastTime >= timeInterval)
                            {
                                HitAllFight();
                                lastTime = Time.fixedTime;
                            }
                        }
                        else
                        {
                            StartTimer();
                                
                            if (canReturn)
                            {
                                if (gameObject.GetComponentInParent<ColourController>().startHit)
                                {
                                    gameObject.GetComponentInParent<ColourController>().startHit = false;
                                    ReturnParentInPosition();
                                }
                            }
                        }
                    }

                    // This check is independent of the branch above, so here any of the five enemy
                    // tags is destroyed. Each hit object must have an AAllFightBossController.
                    if (destroyAll)
                    {
                        if (hit.collider.gameObject.tag.Equals("Flower") ||
                            hit.collider.gameObject.tag.Equals("Lava") ||
                            hit.collider.gameObject.tag.Equals("Slime") ||
                            hit.collider.gameObject.tag.Equals("Cloud") ||
                            hit.collider.gameObject.tag.Equals("Water"))
                        {
                            hit.collider.gameObject.GetComponent<AAllFightBossController>().DestroyHimself();
                        }
                    }
                }    
            }
        }
    }

    private void StopTimer()
    {
        timer = 0;
        startTimer = false;
        canReturn = false;
    }

    private void StartTimer()
    {
        startTimer = true;
    }


    public override void SetDestroyAll()
    {
        destroyAll = true;
        AllFightController.Instance.AddPossInPause(IDpos);
    }
    
    public override void Hit()
    {
        base.Hit();
        // StopHit hides a still-running fire effect and moves fire back, so a new tap always flies
        // from the hero.
        StopHit();

        // Only starts im_2 when it is not already sounding, so quick taps share one clip.
        if (!AudioController.IsSoundPlaying("im_2"))
        {
            AudioController.PlaySound("im_2");
        }
        
        HeroParticleWeapons.Activate(Fight_Controller.tapPosition.transform, 0.5f);
        fire.gameObject.SetActive(true);
        
        fire.gameObject.transform.DOMove(Fight_Controller.tapPosition.transform.position, 1);

        // The one-second delay lines up with the DOMove duration, hiding fire when it lands.
        DOVirtual.DelayedCall(1,  delegate
        {            
            LateDisabledFire();
            
        });
    }

    public override void StopHit()
    {
        HeroParticleWeapons.Deactivate();
        LateDisabledFire();
    }

    public override void HitAllFight()
    {
        base.HitAllFight();
        
        if (!AudioController.IsSoundPlaying("im_2"))
        {
            AudioController.PlaySound("im_2");
        }
        
        // Fires the weapoon component for half a second instead of the targeted
        // HeroParticleWeapons effect.
        weapoon.Activate(0.5f);
    }

    public override void HitBulletAllFight()
    {
        base.Hit();

        bullet = PoolManager.GetObject("BulletIron",
            new Vector2(transform.position.x + 0.3f, transform.position.y + 1.4f));
    }

    /// <summary>
    /// Applies only in all-fight mode: it drops IDpos from the pause list, re-enables dragging on
    /// the parent and ends destroy-all.
    /// </summary>
    public override void StandUpAndGoFight()
    {
        if (C_Game_Controller.Instance.isAllFight)
        {
            AllFightController.Instance.DeletePossInPause(IDpos);
            
            DragablePersAllFight drag = gameObject.GetComponentInParent<DragablePersAllFight>();
            drag.candrug = true;

            
            destroyAll = false;
        }
    }
    
    public void WebOff()
    {
        WebOffMain();
    }
    
    private void LateDisabledFire()
    {
        // Snapping back before deactivating gives the next Hit tween its start at the hero.
        fire.gameObject.transform.position = gameObject.transform.position;
        fire.gameObject.SetActive(false);
    }
    
    public void SetIdleState()
    {
    }

    public void SetMoovingState()
    {
    }
}
