/*
 * The Super hero, built like the other AHeroFight heroes (the Spider hero differs only in the
 * values that follow the liser field). A tap flies the laser object (tag "Liser") to the tap point.
 * In all-fight mode, while the parent ColourController stands on its spot, a ray ahead strikes
 * Cloud enemies (the type no other hero attacks) at most every 0.2 s;
 * anything else starts a 70-frame countdown after which the hero is sent back. SetDestroyAll turns
 * the scan into a sweep over all enemy tags until StandUpAndGoFight.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class SuperManHiroFight : AHeroFight
{
    public GameObject liser;
    protected virtual GameObject Shot { get { return liser; } }
    protected virtual string Enemy { get { return "Cloud"; } }
    protected virtual string ShotSound { get { return "su_2"; } }
    protected virtual string BulletPool { get { return "BulletSuper"; } }
    protected virtual float ShotSpread { get { return 0.4f; } }
    private static readonly string[] enemyTags = { "Flower", "Lava", "Slime", "Cloud", "Water" };
    private bool destroyAll, startTimer, canReturn;
    private float lastTime;
    private float timeInterval = 0.2f;
    private int timer;
    private GameObject hitdestination;

    private void Start()
    {
        lastTime = Time.fixedTime;
    }

    private void Update()
    {
        if (startTimer)
            timer++;
        if (timer >= 70)
        {
            StopTimer();
            canReturn = true;
        }
    }

    private void FixedUpdate()
    {
        if (!C_Game_Controller.Instance.isAllFight)
            return;
        ColourController parent = gameObject.GetComponentInParent<ColourController>();
        if (!parent.isStandOnPos)
            return;
        RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x + 3, transform.position.y + 0.2f), Vector2.right);
        if (hit.collider == null)
            return;
        string hitTag = hit.collider.gameObject.tag;

        if (destroyAll)
        {
            if (Array.IndexOf(enemyTags, hitTag) >= 0)
                hit.collider.gameObject.GetComponent<AAllFightBossController>().DestroyHimself();
        }
        else if (hitTag.Equals(Enemy))
        {
            StopTimer();
            parent.startHit = true;
            hitdestination = hit.collider.gameObject;
            if (Time.fixedTime - lastTime >= timeInterval)
            {
                HitAllFight();
                lastTime = Time.fixedTime;
            }
        }
        else
        {
            startTimer = true;
            if (canReturn && parent.startHit)
            {
                parent.startHit = false;
                ReturnParentInPosition();
            }
        }
    }

    private void StopTimer()
    {
        timer = 0;
        startTimer = false;
        canReturn = false;
    }

    public override void SetDestroyAll()
    {
        destroyAll = true;
        AllFightController.Instance.AddPossInPause(IDpos);
    }

    public override void Hit()
    {
        base.Hit();
        StopHit();
        if (!AudioController.IsSoundPlaying(ShotSound))
            AudioController.PlaySound(ShotSound);
        HeroParticleWeapons.Activate(Fight_Controller.tapPosition.transform, ShotSpread);
        Shot.SetActive(true);
        Shot.transform.DOMove(Fight_Controller.tapPosition.transform.position, 1);
        DOVirtual.DelayedCall(1, LateDisabledShot);
    }

    public override void StopHit()
    {
        HeroParticleWeapons.Deactivate();
        LateDisabledShot();
    }

    public override void HitAllFight()
    {
        base.HitAllFight();
        if (!AudioController.IsSoundPlaying(ShotSound))
            AudioController.PlaySound(ShotSound);
        HeroParticleWeapons.Activate(hitdestination.transform, 0.5f);
    }

    public override void HitBulletAllFight()
    {
        base.Hit();
        PoolManager.GetObject(BulletPool, new Vector2(transform.position.x + 0.3f, transform.position.y + 1.4f));
    }

    public override void StandUpAndGoFight()
    {
        if (C_Game_Controller.Instance.isAllFight)
        {
            AllFightController.Instance.DeletePossInPause(IDpos);
            gameObject.GetComponentInParent<DragablePersAllFight>().candrug = true;
            destroyAll = false;
        }
    }

    public void WebOff()
    {
        WebOffMain();
    }

    private void LateDisabledShot()
    {
        // Back on the hero before hiding, so the next tap flies from the hero.
        Shot.transform.position = transform.position;
        Shot.SetActive(false);
    }
}
