/*
 * Controls a hero that, during all-fight mode, watches the line to its right for Slime enemies
 * whenever its parent ColourController reports it is standing on its spot. A matching target is
 * struck with sound and a half-second effect, no faster than every 0.2 s. Other colliders start an
 * 80-frame countdown, after which the hero is sent back using the parent's startHit flag. A
 * destroy-all mode, toggled by SetDestroyAll and StandUpAndGoFight, wipes every enemy tag. Taps
 * launch the scream object toward the tapped point.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class HulkHiroFight : AHeroFight
{
    public GameObject scream;
    private Vector3 startScreamPosition;
    private GameObject bullet;
    private bool destroyAll;
    private bool startHit;
    private float lastTime;
    /// <summary>
    /// Counts frames in Update, so it measures frame count rather than elapsed time.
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
        
        startScreamPosition = scream.transform.position;
    }

    private void Update()
    {
        if (startTimer)
        {
            timer++;
        }

        // At 60 fps, 80 frames is roughly 1.3 s of nothing matching before the hero may return.
        if (timer >= 80)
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
                // The ray starts 3 units right and 0.5 up from the hero and is unbounded to the
                // right. The nearest collider is the only one examined.
                RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x + 3, transform.position.y + 0.5f), Vector2.right);

                if (hit.collider != null)
                {
                    
                    if (!destroyAll)
                    {
                        if (hit.collider.gameObject.tag.Equals("Slime"))
                        {
                            // Seeing Slime clears the countdown, so the hero stays put as long as
                            // targets keep appearing.
                            StopTimer();
                            // The parent flag records the engagement. Only when it is set does the
                            // expired countdown trigger ReturnParentInPosition, and resetting it
                            // prevents a second return.
                            gameObject.GetComponentInParent<ColourController>().startHit = true;
                            hitdestination = hit.collider.gameObject;
                            
                            // Example: with lastTime at 2.00, a step at 2.14 is skipped and the
                            // step at 2.20 strikes, setting lastTime to 2.20.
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
                    
                    // This check runs independently, so the Slime-only rule no longer applies
                    // here. Any Flower, Lava, Slime, Cloud or Water collider is destroyed and must
                    // have an AAllFightBossController.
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
        // Clearing the previous effect first returns scream to the hero, so overlapping taps each
        // restart the flight from there.
        StopHit();

        // The clip is started only if it is not already playing, avoiding stacked copies.
        if (!AudioController.IsSoundPlaying("hk_2"))
        {
            AudioController.PlaySound("hk_2");
        }
        
        HeroParticleWeapons.Activate(Fight_Controller.tapPosition.transform, 0.4f);
        scream.gameObject.SetActive(true);
        
        scream.gameObject.transform.DOMove(Fight_Controller.tapPosition.transform.position, 1);

        // The delay equals the one-second tween, so scream is hidden on arrival and placed back on
        // the hero.
        DOVirtual.DelayedCall(1,  delegate
        {            
            LateDisabledScream();
            
        });
    }

    public override void StopHit()
    {
 
        HeroParticleWeapons.Deactivate();
        LateDisabledScream();
    }

    public override void HitAllFight()
    {
        base.HitAllFight();
        
        if (!AudioController.IsSoundPlaying("hk_2"))
        {
            AudioController.PlaySound("hk_2");
        }
        
        HeroParticleWeapons.Activate(hitdestination.transform, 0.5f);
    }

    public override void HitBulletAllFight()
    {
        base.Hit();

        // Spawns a pooled BulletHulk 0.3 units right of and 1.4 above the hero.
        bullet = PoolManager.GetObject("BulletHulk",
            new Vector2(transform.position.x + 0.3f, transform.position.y + 1.4f));
    }

    /// <summary>
    /// Only in all-fight mode: it removes IDpos from the pause list, makes the parent draggable
    /// again, and leaves destroy-all mode.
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
    
    private void LateDisabledScream()
    {
        // Resetting the position before hiding means the next tap tweens from the hero rather than
        // the old target.
        scream.gameObject.transform.position = gameObject.transform.position;
        scream.gameObject.SetActive(false);
    }
    
    public void SetIdleState()
    {
    }

    public void SetMoovingState()
    {
    }
}
