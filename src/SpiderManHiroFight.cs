/*
 * The Spider hero, built like the other AHeroFight heroes. A tap flies the web object (tag
 * "Web") to the tap point. In all-fight mode, while the parent ColourController stands on its
 * spot, a ray ahead strikes Water enemies (the type no other hero attacks) at most every 0.2 s;
 * anything else starts a 70-frame countdown after which the hero is sent back. SetDestroyAll turns
 * the scan into a sweep over all enemy tags until StandUpAndGoFight.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class SpiderManHiroFight : AHeroFight
{
    public GameObject web;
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
        else if (hitTag.Equals("Water"))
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
        if (!AudioController.IsSoundPlaying("sp_2"))
            AudioController.PlaySound("sp_2");
        HeroParticleWeapons.Activate(Fight_Controller.tapPosition.transform, 0.5f);
        web.SetActive(true);
        web.transform.DOMove(Fight_Controller.tapPosition.transform.position, 1);
        DOVirtual.DelayedCall(1, LateDisabledWeb);
    }

    public override void StopHit()
    {
        HeroParticleWeapons.Deactivate();
        LateDisabledWeb();
    }

    public override void HitAllFight()
    {
        base.HitAllFight();
        if (!AudioController.IsSoundPlaying("sp_2"))
            AudioController.PlaySound("sp_2");
        HeroParticleWeapons.Activate(hitdestination.transform, 0.5f);
    }

    public override void HitBulletAllFight()
    {
        base.Hit();
        PoolManager.GetObject("BulletSpider", new Vector2(transform.position.x + 0.3f, transform.position.y + 1.4f));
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

    private void LateDisabledWeb()
    {
        // Back on the hero before hiding, so the next tap flies from the hero.
        web.transform.position = transform.position;
        web.SetActive(false);
    }

    public void SetIdleState()
    {
    }

    public void SetMoovingState()
    {
    }
}
