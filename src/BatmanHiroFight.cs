/*
 * Runs one hero in all-fight mode. Each physics step, while its parent ColourController says the
 * hero stands on its spot, a ray finds the nearest collider ahead. Lava targets are struck at most
 * every 0.2 s. Anything else starts a frame countdown in Update, and when it runs out the hero is
 * sent back through the parent's shared startHit flag. SetDestroyAll turns the scan into a sweep
 * over all enemy tags until StandUpAndGoFight ends it. Hit handles taps by flying mouses to the
 * tap point.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class BatmanHiroFight : AHeroFight
{
    public GameObject mouses;
    Vector3 startMousesPosition;
    private GameObject bullet;
    private bool destroyAll;
    private bool startHit;
    private float lastTime;
    private DragablePersAllFight drag;
    /// <summary>
    /// Counts Update calls, that is rendered frames and not seconds, while startTimer is set.
    /// </summary>
    private int timer;
    private bool startTimer;
    private bool canReturn;
    private GameObject hitdestination;
    private float timeInterval = 0.2f;

    private void Awake()
    {
        HeroAnim = gameObject.GetComponent<Animator>();
    }

    private void Start()
    {
        drag = gameObject.GetComponent<DragablePersAllFight>();
        lastTime = Time.fixedTime;
        
        startMousesPosition = mouses.transform.position;
        
    }

    private void Update()
    {
        if (startTimer)
        {
            timer++;
        }

        // 70 frames is about 1.2 s at 60 fps, so the delay before returning changes with frame
        // rate.
        if (timer >= 70)
        {
            StopTimer();
            canReturn = true;
        }
    }

    private void FixedUpdate()
    {
        if (C_Game_Controller.Instance.isAllFight)
        {
            var isStanding = gameObject.GetComponentInParent<ColourController>().isStandOnPos;

            if (isStanding)
            {
                // The ray starts 3 units right and 0.2 up and runs right with no distance limit,
                // so only the first collider on that line counts.
                RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x + 3, transform.position.y + 0.2f), Vector2.right);


                if (hit.collider != null)
                {
                    if (!destroyAll)
                    {
                        if (hit.collider.gameObject.tag.Equals("Lava"))
                        {
                            StopTimer();
                            // Marks on the parent that the hero has engaged. The return below
                            // needs this flag and clears it, so it runs once per engagement.
                            gameObject.GetComponentInParent<ColourController>().startHit = true;

                            hitdestination = hit.collider.gameObject;

                            // Example: with the last strike at 1.00 s, a step at 1.18 s is
                            // skipped, and one at 1.20 s strikes and sets lastTime to 1.20.
                            if (Time.fixedTime - lastTime >= timeInterval)
                            {
                                HitAllFight();
                                lastTime = Time.fixedTime;
                            }
                        }
                        else
                        {
                            // A non-Lava collider in front starts the countdown, and calling this
                            // again does not restart it.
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

                    // This check is separate from the Lava filter, so in this mode any of the five
                    // tags is destroyed. Each such object must carry an AAllFightBossController.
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

    /// <summary>
    /// StopHit first hides an effect left from an earlier tap and snaps mouses back, so each tap
    /// starts a fresh one-second flight from the hero.
    /// </summary>
    public override void Hit()
    {
        base.Hit();

        StopHit();

        // Skipping the call while the clip plays keeps rapid taps from layering the same sound.
        if (!AudioController.IsSoundPlaying("bt_2"))
        {
            AudioController.PlaySound("bt_2");
        }
        
        HeroParticleWeapons.Activate(Fight_Controller.tapPosition.transform, 1);
        mouses.gameObject.SetActive(true);
        
        mouses.gameObject.transform.DOMove(Fight_Controller.tapPosition.transform.position, 1);

        // The one-second delay matches the tween length, so mouses hides as it reaches the tap
        // point.
        DOVirtual.DelayedCall(1,  delegate
        {            
            LateDisabledMouses();
            
        });
    }

    public override void StopHit()
    {
        HeroParticleWeapons.Deactivate();
        LateDisabledMouses();
    }

    public override void HitAllFight()
    {
        base.HitAllFight();
        
        if (!AudioController.IsSoundPlaying("bt_2"))
        {
            AudioController.PlaySound("bt_2");
        }
        
        HeroParticleWeapons.Activate(hitdestination.transform, 0.5f);
    }

    public override void HitBulletAllFight()
    {
        base.Hit();

        bullet = PoolManager.GetObject("BulletBatman",
            new Vector2(transform.position.x + 0.3f, transform.position.y + 1.4f));
    }

    /// <summary>
    /// Undoes SetDestroyAll, removing IDpos from the pause list and clearing destroyAll, and lets
    /// the parent be dragged again.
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
    
    private void LateDisabledMouses()
    {
        // Moving back before hiding makes the next Hit tween start from the hero.
        mouses.gameObject.transform.position = gameObject.transform.position;
        mouses.gameObject.SetActive(false);
    }
    
    public void SetIdleState()
    {
    }

    public void SetMoovingState()
    {
    }
}
