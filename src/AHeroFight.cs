/*
 * Base for the player hero in a fight: taps on empty space trigger an attack, boss bullets knock
 * the hero down, web and strip hits tie the hero up, and the aura button shields the hero. It
 * shares state through the static flags Fight_Controller.isStreamActive and isAuraActive. It
 * raises CanCreateBulletFalse and CanCreateBulletTrue, which ABossFight uses to pause firing.
 * Behaviour is switched by adding and removing its own handlers on static events at runtime, for
 * example by taking Fall off ABullet_fight.ShotInPlayer while the aura is up. Subclasses supply
 * SetDestroyAll and HitBulletAllFight.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using OBTAVEL_Prototype;

public abstract class AHeroFight : MonoBehaviour, IPointerDownHandler
{

    public delegate void Callback();
    public static event Callback Shot;
    public static event Callback AuraActive;
    public static event Callback AuraDisactive;
    public static event Callback CanCreateBulletFalse;
    public static event Callback WebInHero;
    public static event Callback CanCreateBulletTrue;
    public static event Callback WebFreeOutHero;
    public static event Callback HeroFall;


    public GameObject particleLighting;
    public ParticleWeapon HeroParticleWeapons;
    public Animator HeroAnim;
    public GameObject aura;
    /// <summary>
    /// Position index copied from the parent ColourController when TakePos fires.
    /// </summary>
    protected int IDpos;
    public bool isStandOnPosition;
    private GameObject splashBrokenGrrenStrip;
    private int timerAura;
    private bool startTimerAura;
    /// <summary>
    /// Makes OnAura and OffAura each run their body once per switch, and blocks WebOn and StripOn
    /// while the aura is up.
    /// </summary>
    private bool auraIsactive;
    /// <summary>
    /// True from StripOn until the hero is tapped free in OnPointerDown.
    /// </summary>
    private bool stripInHero;

    public abstract void SetDestroyAll();

    public abstract void HitBulletAllFight();

    /// <summary>
    /// Every handler added here is removed in OnDisable. Other methods later remove and re-add some
    /// of them, so each removal needs a matching add, or the handler is lost or added twice.
    /// </summary>
    public virtual void OnEnable()
    {
        Fight_Controller.UserTappedEmpty += Hit;
        AuraButton.OnButtonAuraDown += OnAura;
        AuraButton.OnButtonAuraUp += OffAura;
        Fight_Controller.BossWin += FallAndSit;
        Fight_Controller.HeroWin += OnHeroWin;
        Fight_Controller.StreamInPlayer += ReactInStream;
        Fight_Controller.StreamStopInPlayer += Go;
        ABullet_fight.ShotInPlayer += Fall;
        webMoved.ShotInPlayer += WebOn;
        C_StripMove.ShotInPlayer += StripOn;
        AllFightController.ReturnHero += ReturnParentInPosition;
        DropPesonResiverAllFight.TakePos += On_TakePos;
    }

   

    public virtual void OnDisable()
    {
        Fight_Controller.UserTappedEmpty -= Hit;
        AuraButton.OnButtonAuraDown -= OnAura;
        AuraButton.OnButtonAuraUp -= OffAura;
        Fight_Controller.BossWin -= FallAndSit;
        Fight_Controller.HeroWin -= OnHeroWin;
        Fight_Controller.StreamInPlayer -= ReactInStream;
        Fight_Controller.StreamStopInPlayer -= Go;
        ABullet_fight.ShotInPlayer -= Fall;
        webMoved.ShotInPlayer -= WebOn;
        C_StripMove.ShotInPlayer -= StripOn;
        AllFightController.ReturnHero -= ReturnParentInPosition;
        DropPesonResiverAllFight.TakePos -= On_TakePos;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Tapping the hero only acts while a strip ties it. It undoes StripOn's removals, except
        // OffAura, which StripOn left in place.
        if (stripInHero)
        {
            ABullet_fight.ShotInPlayer += Fall;
            HeroAnim.SetBool("Free", true);
            Vector3 hitTarget = eventData.pointerCurrentRaycast.worldPosition;
            // The splash spawns at the tapped world point and goes back to the pool 2 s later
            // through LateDestroySplash.
            splashBrokenGrrenStrip = PoolManager.GetObject("SpikyExplosion", hitTarget);
            DOVirtual.DelayedCall(2, (() => { LateDestroySplash(); }),true);
            stripInHero = false;
            
            Fight_Controller.StreamStopInPlayer += Go;
            AuraButton.OnButtonAuraDown += OnAura;
            Fight_Controller.isStreamActive = false;
            if(CanCreateBulletTrue!=null)
                CanCreateBulletTrue();
            if (WebFreeOutHero != null)
                WebFreeOutHero();
        }
    }

    private void On_TakePos()
    {
        AudioController.PlaySound("click");
        // GetComponentInParent checks this object first and then its parents for the
        // ColourController.
        IDpos = gameObject.GetComponentInParent<ColourController>().IDpos;
    }

    protected void ReturnParentInPosition()
    {
        ColourController parent = gameObject.GetComponentInParent<ColourController>();
        parent.ReturnToUpPosition(); 
        // Clears both parent references after the parent moves back up.
        parent.startParentRoad = null;
        parent.startParentUp = null;
    }

    private void OnHeroWin()
    {
        Fight_Controller.UserTappedEmpty -= Hit;
    }

    private void LateDestroySplash()
    {
        splashBrokenGrrenStrip.GetComponent<PoolObject>().ReturnToPool();
    }

    public virtual void Hit()
    {
        if (HeroAnim != null)
        {
            HeroAnim.SetTrigger("FarHit");
        }
    }

    public virtual void StopHit()
    {
    }

    public virtual void HitAllFight()
    {
        if (HeroAnim != null)
        {
            HeroAnim.SetTrigger("FarHit");
        }
    }

    public virtual void ReactInStream()
    {
        // Against the Cloud boss, a stream plays a looping electric sound, the Shut animation and
        // the lightning particles. Against any other boss the hero blocks instead. Go undoes
        // whichever one was started.
        if (C_Game_Controller.Instance.currentBoss == Bosses.CloudMonster)
        {
            AudioController.PlaySoundLoop("hit-electric-remade");
            HeroAnim.SetBool("StopShut", false);
            HeroAnim.SetTrigger("Shut");
            particleLighting.SetActive(true);
        }
        else
        {
            HeroAnim.SetBool("StopProtect", false);
            HeroAnim.SetTrigger("Protect");
        }
    }

    public virtual void StandUpAndGoFight()
    {

    }

    public void Fall()
    {
        Vibration.Vibrate(30L);
        if (C_Game_Controller.Instance.currentBoss != Bosses.CloudMonster)
            AudioController.PlaySound("padaet 1");
        else
            AudioController.PlaySound("throu_electric-short");
        // If the boss has not won, the hero falls and, 1.02 s later, goes back to blocking if a
        // stream is still running. Otherwise FallAndSit runs instead.
        if (!C_Game_Controller.Instance.boss_is_win)
        {
            HeroAnim.SetTrigger("Fall");
            DOVirtual.DelayedCall(1.02f, (() =>
            {
                if (Fight_Controller.isStreamActive)
                {
                    HeroAnim.SetBool("StopProtect", false);
                    HeroAnim.SetTrigger("Protect");
                }
            }),true);
        }
        else
        {
            FallAndSit();
        }
    }

    public void Go()
    {
        if (C_Game_Controller.Instance.currentBoss == Bosses.CloudMonster)
        {
            AudioController.StopStreamPlayingByName("hit-electric-remade");
            HeroAnim.SetBool("StopShut", true);
            particleLighting.SetActive(false);
        }
        else
        {
            HeroAnim.SetBool("StopProtect", true);
        }
    }

    public void FallAndSit()
    {
        // Taps no longer attack once the hero sits.
        Fight_Controller.UserTappedEmpty -= Hit;
        // In the all-fight mode, dragging is switched off and StandUpAndGoFight runs after 10 s;
        // the base StandUpAndGoFight is empty.
        if (C_Game_Controller.Instance.isAllFight)
        {
            SetDestroyAll();
            DragablePersAllFight dragable = gameObject.GetComponentInParent<DragablePersAllFight>();
            dragable.candrug = false;
            DOVirtual.DelayedCall(10f, (() =>
                {
                    StandUpAndGoFight();
                }), true);
        }
        HeroAnim.SetTrigger("Sit");
        if (HeroFall != null)
            HeroFall();
    }

    public void WebOn()
    {
        
        // Ignored while the aura is up. It removes Go, OnAura and OffAura, so stream stops and the
        // aura button do nothing until WebOffMain adds them back.
        if (!auraIsactive)
        {
            StopHit();

            Fight_Controller.StreamStopInPlayer -= Go;
            AuraButton.OnButtonAuraDown -= OnAura;
            AuraButton.OnButtonAuraUp -= OffAura;
            // While the web holds, isStreamActive stays true, so after a knock Fall returns the
            // hero to the blocking pose.
            Fight_Controller.isStreamActive = true;
            if (CanCreateBulletFalse != null)
                CanCreateBulletFalse();
            if (WebInHero != null)
                WebInHero();
            HeroAnim.SetTrigger("Web");
        }
    }

    public void StripOn()
    {
        // The stripInHero check stops a second strip hit from removing handlers twice. Unlike
        // WebOn, it also removes Fall and leaves OffAura in place, and OnPointerDown restores
        // exactly those.
        if (!auraIsactive && !stripInHero)
        {
            stripInHero = true;

            Fight_Controller.StreamStopInPlayer -= Go;
            AuraButton.OnButtonAuraDown -= OnAura;
            ABullet_fight.ShotInPlayer -= Fall;
            Fight_Controller.isStreamActive = true;
            if (CanCreateBulletFalse != null)
                CanCreateBulletFalse();
            if (WebInHero != null)
                WebInHero();
            HeroAnim.SetBool("Free", false);
            HeroAnim.SetTrigger("Tied");
        }
    }

    protected void WebOffMain()
    {
        // Reverses WebOn: it re-adds the three handlers WebOn removed, clears isStreamActive and
        // lets the boss fire again.
        Fight_Controller.StreamStopInPlayer += Go;
        AuraButton.OnButtonAuraDown += OnAura;
        AuraButton.OnButtonAuraUp += OffAura;
        Fight_Controller.isStreamActive = false;
        if (CanCreateBulletTrue != null)
            CanCreateBulletTrue();
        if (WebFreeOutHero != null)
            WebFreeOutHero();
    }

    public void OnAura()
    {
        if (!auraIsactive)
        {
            StopHit();
            AudioController.PlaySoundLoop("aura");
            // While the aura is up, taps do not attack and, with Fall removed below, bullets do
            // not knock the hero down; OffAura restores both.
            Fight_Controller.UserTappedEmpty -= Hit;
            if (C_Game_Controller.Instance.currentBoss == Bosses.CloudMonster)
            {
                HeroAnim.SetBool("StopAura", false);
                HeroAnim.SetBool("StopShut", true);
                HeroAnim.SetTrigger("InAura");
                particleLighting.SetActive(false);
            }
            else
            {
                HeroAnim.SetBool("StopAura", false);
                HeroAnim.SetBool("StopProtect", true);
                HeroAnim.SetTrigger("InAura");
            }
            auraIsactive = true;
            Fight_Controller.isAuraActive = true;
           
            aura.gameObject.SetActive(true);
            ABullet_fight.ShotInPlayer -= Fall;
            // AuraActive is not raised in the Fight_Spider and Fight_Flower scenes.
            if (SceneLoader.Instance.GetTargetScene() != Scenes.Fight_Spider && SceneLoader.Instance.GetTargetScene() != Scenes.Fight_Flower)
            {
                if (AuraActive != null)
                    AuraActive();
            }
        }
    }

    public void OffAura()
    {
        if (auraIsactive)
        {
            AudioController.StopStreamPlayingByName("aura");
            HeroAnim.SetBool("StopAura", true);
            Fight_Controller.UserTappedEmpty += Hit;
            auraIsactive = false;
            Fight_Controller.isAuraActive = false;
            // Resets the aura timer fields along with the flags.
            startTimerAura = false;
            timerAura = 0;
            aura.gameObject.SetActive(false);
            ABullet_fight.ShotInPlayer += Fall;
            if (SceneLoader.Instance.GetTargetScene() != Scenes.Fight_Spider && SceneLoader.Instance.GetTargetScene() != Scenes.Fight_Flower)
            {
                if (AuraDisactive != null)
                    AuraDisactive();
            }
        }
    }

}
