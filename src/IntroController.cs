/*
 * Runs the intro screen. On Start it picks a threat, then either flies the current hero's star
 * into a free slot or goes straight into a voiced costume-choice sequence whose prompts pulse each
 * costume in turn. Tapping a costume shows that hero, plays the threat message and then loads the
 * DressUp scene; tapping the all-heroes item loads AllFight instead. Purchase, cancellation, panel
 * and star events from other components arrive through static events and toggle the light, stars
 * and colliders. Most delays come from localized clip lengths plus 0.7 s of padding, and tweens
 * kept in tw can be killed together by ReleaseTweens.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using OBTAVEL_Prototype;

public class IntroController : MonoBehaviour
{
    /// <summary>
    /// Fallback length of the threat message; GameMessage replaces it with the first clip's length
    /// when that clip exists, and adds the second clip when it exists.
    /// </summary>
    float message_duration=3.0f;
    float timeForChose = 25.0f;
    public List<GameObject> stars;
    public Light light;
    public BoxCollider2D AllCostumesStuff;
    public StarsController Stars_control;
    public GameObject HippaMenuPersonage;
    public GameObject AllHeroVSBoss;
    public BoxCollider[] Costumes;
    public Transform[] CostumesTr;

    public Animator Background;
    public GD.Hero[] Heroes;
    public GameObject WaterMess, MeteorMess, SpiderMess, TornadoMess, CloudMess, SlimeMess, FlowerMess;
    public ParticleSystem Shine;

    float timer = 0.0f;
    float timerForChose = 0.0f;
    GD.Threat MessageType;

    bool MessageActive = false;
    /// <summary>
    /// True while costumes may be tapped; On_panelShow reads it to decide whether to restore
    /// colliders after the purchase panel closes.
    /// </summary>
    bool EnableChose = false;
    /// <summary>
    /// Set once a costume is tapped; Update checks it so the follow-up prompt is not scheduled
    /// after a pick.
    /// </summary>
    bool itemChoosen = false;
    
    /// <summary>
    /// Last value passed to CollidersOn, so EnabledStuff can enable AllCostumesStuff only while the
    /// choice colliders are on.
    /// </summary>
    bool AllCostumesCollidersON = false;
    /// <summary>
    /// Set by ActivateStuffAnimation to the 'hp - 53' length minus 0.5 s; StartGame uses it as the
    /// sequence delay for an activated level, and ItemChosen uses it once as a fallback and then
    /// resets it to zero.
    /// </summary>
    float delayAfterActiveteStsrs = 0.0f;

    /// <summary>
    /// Two-clip announcement queue: a per-threat clip followed by 'hp - 7'.
    /// </summary>
    string[] Snds = new string[2];
    /// <summary>
    /// Seven prompt clips filled by StartGame, in the same order MessageCompleate adds their
    /// lengths to its running timeline.
    /// </summary>
    string[] SndsAfter = new string[7];
    /// <summary>
    /// Played from Update only for a bought or activated level.
    /// </summary>
    string[] SndsUpdate = { "hp - 54", "hp - 15" };

    /// <summary>
    /// ReleaseTweens kills only what is in this list; DelayedCalls that are not added here keep
    /// running.
    /// </summary>
    List<DG.Tweening.Tween> tw = new List<DG.Tweening.Tween>();
    List<DG.Tweening.Tween> twStuff = new List<DG.Tweening.Tween>();
    /// <summary>
    /// One-shot latch, so Update schedules the follow-up only on the first frame where 'hp - 12' is
    /// playing.
    /// </summary>
    bool goUpdate = true;
    float AllMessDuration = 0.0f;

    /// <summary>
    /// Static events: StartMessage when the threat object appears, EndMessage when the choice
    /// sequence starts, EndMessageAll when prompting ends or a hero is picked, and EnableButtonBuy
    /// from DisableButtonStuff.
    /// </summary>
    public delegate void CallBack();
    public static event CallBack StartMessage;
    public static event CallBack EndMessage;
    public static event CallBack EndMessageAll;
    public static event CallBack EnableButtonBuy;

    void Start()
    {
        // Only a level that is neither bought nor activated gets star setup here; bought or
        // activated levels are handled in StartGameMessage.
        if(!C_Game_Controller.Instance.levelBought && !C_Game_Controller.Instance.levelActivated)
        {
            if (!C_Game_Controller.Instance.firstIntroPlayed)
            {
                // On the first intro, saved star statuses are seeded through AddStarStatuses(4)
                // and then mirrored onto the static slots.
                C_Game_Controller.Instance.AddStarStatuses(4);
                Stars_control.CheckFilledStars();
            }
            else if (C_Game_Controller.Instance.firstIntroPlayed && C_Game_Controller.Instance.activeStars && C_Game_Controller.Instance.boolCheck)//первый раз
            {
                // Runs once while stars are active, because boolCheck is cleared below. It raises
                // EnableButtonBuy and restores the saved light and star visibility.
                DisableButtonStuff();
                SetAllCostumesStuffVisualization();
                Stars_control.CheckFilledStars();
                C_Game_Controller.Instance.boolCheck = false;
            }
        }

        // The threat is picked before StartGameMessage so GameMessage can later choose its clip
        // and object. It is also stored under ThreatType in BufferManager.
        MessageType = GD.Instance.GetNewMessage();

        BufferManager.SetVar(BufferManager.Vars.ThreatType, MessageType);
        var param = BufferManager.GetVar(BufferManager.Vars.IntroSkipButtons);
        C_Game_Controller.Instance.ReloadGameController();

        // Audio is released and the looping track restarted before any sequence is scheduled.
        AudioController.Release();
        AudioController.PlayMusic("Loop 4 song", null);
        StartGameMessage();
    }

    void Update()
    {
        // When 'hp - 12', the last clip in SndsAfter, starts playing, then 2 s later either
        // SndsUpdate plays and the sixth costume pulses (bought or activated level) or 'hp - 15'
        // plays. EndMessageAll is raised when that audio ends. This DelayedCall is not in tw.
        if (AudioController.IsSoundPlaying("hp - 12") && goUpdate)
        {
            goUpdate = false;

            if(!itemChoosen)
                DOVirtual.DelayedCall(2.0f, delegate
                {
                    if(C_Game_Controller.Instance.levelBought || C_Game_Controller.Instance.levelActivated)
                    {
                        AudioClip clip1 = LanguageAudio.GetSoundByName("hp - 54");
                        if (clip1 != null)
                        {
                            AudioController.PlaySound(SndsUpdate, 0.7f);
                            // Example: a 3.0 s 'hp - 54' puts the pulse at 3.7 s and EndMessageAll
                            // at 4.7 s after the queue starts.
                            float delay = clip1.length + 0.7f;

                            DOVirtual.DelayedCall(delay, () => { CostumesTr[5].DOPunchScale(Vector3.one * 0.1f, 2.0f, 1, 1.0f); });
                            DOVirtual.DelayedCall(delay + 1.0f, () => { if (EndMessageAll != null) EndMessageAll.Invoke(); });
                        }

                    }
                    else
                    {
                        AudioClip clip1 = LanguageAudio.GetSoundByName("hp - 15");
                        if (clip1 != null)
                        {
                            AudioController.PlaySound("hp - 15");
                            float duration = clip1.length;
                            float delay = duration;
                            DOVirtual.DelayedCall(delay, delegate { if (EndMessageAll != null) EndMessageAll.Invoke(); });
                        }
                    }
                });
        }
    }

    private void OnEnable()
    {
        // Every subscription here has a matching removal in OnDisable. The events are static, so a
        // missing removal would keep calling this component after it is disabled.
        CostumeScr.TappedObject += ItemChosen;
        // A star finishing its flight both restarts the choice sequence and refreshes the static
        // slots.
        StarsMove.StarInPosition += StartGame;
        StarsMove.StarInPosition += Stars_control.CheckFilledStars;
        StarsController.AllStarsInPosition += ActivateStuffAnimation;
        AllHeroStuffChoise.TappedOn += ChoseAllFight;
        C_ButtonBuyLocation.LocationBuySuccesfull += EnabledStuff;
        C_ButtonBuyLocation.LocationCancelledSuccesfull += DisabledStuff;

        AudioController.PauseTween += PauseAllTweens;
        PanelBuy.panelShow += On_panelShow;
    }

    private void OnDisable()
    {
        CostumeScr.TappedObject -= ItemChosen;
        StarsMove.StarInPosition -= StartGame;
        StarsMove.StarInPosition -= Stars_control.CheckFilledStars;
        StarsController.AllStarsInPosition -= ActivateStuffAnimation;
        AllHeroStuffChoise.TappedOn -= ChoseAllFight;
        C_ButtonBuyLocation.LocationBuySuccesfull -= EnabledStuff;
        C_ButtonBuyLocation.LocationCancelledSuccesfull -= DisabledStuff;

        AudioController.PauseTween -= PauseAllTweens;
        PanelBuy.panelShow -= On_panelShow;
    }

    /// <summary>
    /// Choice colliders go off while the purchase panel is shown; when the panel closes they come
    /// back only if choosing is still enabled.
    /// </summary>
    private void On_panelShow(bool show)
    {
        if (show)
            CollidersOn(!show);

        if (EnableChose && !show)
        {
            CollidersOn(!show);
        }


    }

    private void OnDestroy()
    {
        ReleaseTweens();
    }

    /// <summary>
    /// Kills every non-null tween in tw and empties the list.
    /// </summary>
    void ReleaseTweens()
    {
        for (int i=0;i<tw.Count;i++)
        {
            if(tw[i]!=null)
                tw[i].Kill();
        }

        tw.Clear();
    }

    /// <summary>
    /// Driven by AudioController.PauseTween; it pauses or resumes every DOTween tween, not only
    /// those in tw.
    /// </summary>
    void PauseAllTweens(bool pause)
    {
        if (pause)
            DOTween.PauseAll();
        else
            DOTween.PlayAll();
    }

    public void StartGameMessage()
    {
        // Four outcomes. If levelIsDone, the flag is cleared and a star flies first; its arrival
        // calls StartGame through StarInPosition. A replay goes straight to StartGame. A first
        // play marks the intro as played and starts. A bought or activated level shows the
        // unlocked stuff and starts.
        if (!C_Game_Controller.Instance.levelBought && !C_Game_Controller.Instance.levelActivated)
        {
            if (C_Game_Controller.Instance.firstIntroPlayed && C_Game_Controller.Instance.levelIsDone && !C_Game_Controller.Instance.levelActivated)
            {
                C_Game_Controller.Instance.levelIsDone = false;
                StarsBlock();
            }
            else if (C_Game_Controller.Instance.firstIntroPlayed && !C_Game_Controller.Instance.levelIsDone)
            {
                Stars_control.CheckFilledStars();
                StartGame();
            }
            else if (!C_Game_Controller.Instance.firstIntroPlayed)
            {
                C_Game_Controller.Instance.firstIntroPlayed = true;
                StartGame();
            }
        }
        else
        {
            EnabledStuff();
            StartGame();
        }
    }

    void GameMessage()
    {
        // Clears tweens left in tw before the message is scheduled.
        ReleaseTweens();

        float delay = 2.0f;

        // Each threat has its own announcement clip; a threat with no case here leaves Snds[0]
        // unchanged.
        switch (MessageType)
        {
            case GD.Threat.fire: Snds[0] = "hp - 4"; break;
            case GD.Threat.water: Snds[0] = "hp - 2"; break;
            case GD.Threat.spider: Snds[0] = "hp - 3"; break;
            case GD.Threat.tornado: Snds[0] = "hp - 35"; break;
            case GD.Threat.cloud: Snds[0] = "hp - 36"; break;
            case GD.Threat.slime: Snds[0] = "hp - 37"; break;
            case GD.Threat.flower: Snds[0] = "hp - 38"; break;
        }

        Snds[1] = "hp - 7";

        // Example: a 2.0 s threat clip and a 1.5 s 'hp - 7' give 2.7 + 2.2 = 4.9 s. If the first
        // clip is missing, the previous value (initially 3.0 s) is kept before the second clip is
        // added.
        AudioClip clip1 = LanguageAudio.GetSoundByName(Snds[0]);
        if (clip1 != null)
            message_duration = clip1.length + 0.7f;

        AudioClip clip2 = LanguageAudio.GetSoundByName(Snds[1]);
        if (clip2 != null)
            message_duration += clip2.length + 0.7f;

        // Timeline from this call: the 'message' sound at 1.0 s, StartMessage and the threat
        // object at 2.0 s, and the announcement queue at 2.8 s.
        tw.Add(DOVirtual.DelayedCall(1.0f, delegate {
            AudioController.PlaySound("message");
        }));

        tw.Add(DOVirtual.DelayedCall(2.8f, delegate {
            AudioController.PlaySound(Snds, 0.7f);
        }));


        tw.Add(DOVirtual.DelayedCall(delay, delegate {
            if (StartMessage != null) StartMessage.Invoke();

            switch (MessageType)
            {
                case GD.Threat.fire: MeteorMess.SetActive(true); break;
                case GD.Threat.water: WaterMess.SetActive(true); break;
                case GD.Threat.spider: SpiderMess.SetActive(true); break;
                // The tornado object appears 2 s after the others, and this inner DelayedCall is
                // not in tw.
                case GD.Threat.tornado: DOVirtual.DelayedCall(2.0f, delegate { TornadoMess.SetActive(true); }); break;
                case GD.Threat.cloud: CloudMess.SetActive(true); break;
                case GD.Threat.slime: SlimeMess.SetActive(true); break;
                case GD.Threat.flower: FlowerMess.SetActive(true); break;
            }

            // Nested inside the 2.0 s call, so DressUp loads about 2.0 s plus message_duration
            // after GameMessage starts.
            tw.Add(DOVirtual.DelayedCall(message_duration, delegate {
                    LoadNextSceene(0.0f);
            }));
        }));
    }

    void CollidersOn(bool param)
    {
        // AllCostumesStuff follows the costume colliders only when the level is bought or
        // activated.
        foreach (BoxCollider bc in Costumes)
            bc.enabled = param;

        if (C_Game_Controller.Instance.levelBought || C_Game_Controller.Instance.levelActivated)
            AllCostumesStuff.enabled = param;

        AllCostumesCollidersON = param;
    }

    void StartGame()
    {
        ReleaseTweens();

        SndsAfter[0] = "hp - 8";
        SndsAfter[1] = "hp - 9";
        SndsAfter[2] = "hp - 11";
        SndsAfter[3] = "hp - 13";
        SndsAfter[4] = "hp - 10";
        SndsAfter[5] = "hp - 14";
        SndsAfter[6] = "hp - 12";


        // The two ifs are independent. With both flags set, the sequence is scheduled twice: once
        // after 2 s and once after delayAfterActiveteStsrs.
        if (C_Game_Controller.Instance.levelBought || C_Game_Controller.Instance.levelActivated)
        {
            if(C_Game_Controller.Instance.levelBought)
                PeppaStartChoiseCostume(2.0f);
            if (C_Game_Controller.Instance.levelActivated)
                PeppaStartChoiseCostume(delayAfterActiveteStsrs);
        }
        else
            PeppaStartChoiseCostume(2.0f);
    }

    /// <summary>
    /// After the delay, MessageCompleate starts the costume timeline. Then 1.1 s later SndsAfter
    /// plays, and its total length (each clip plus 0.7 s) goes into AllMessDuration. These calls
    /// are not in tw, so only DOTween.KillAll stops them.
    /// </summary>
    private void PeppaStartChoiseCostume(float delay)
    {
        DOVirtual.DelayedCall(delay, delegate
        {
            MessageCompleate();

            DOVirtual.DelayedCall(1.1f, delegate
            {
                AllMessDuration = 0.0f;

                for (int i = 0; i < SndsAfter.Length; i++)
                {
                    AudioClip clip = LanguageAudio.GetSoundByName(SndsAfter[i]);
                    if (clip != null)
                        AllMessDuration += clip.length + 0.7f;
                }
        
                AudioController.PlaySound(SndsAfter, 0.7f);
            });
        });
    }


    /// <summary>
    /// Schedules choice events on one running total of prompt clip lengths, each plus 0.7 s, taken
    /// in SndsAfter order.
    /// </summary>
    void MessageCompleate()
    {
        if (EndMessage != null) EndMessage.Invoke();

        // Example: a 2.3 s 'hp - 8' enables choosing at 3.0 s; if that clip is missing, the 1.0 s
        // default is used. A missing later clip adds nothing, so its pulse lands together with the
        // previous one.
        float useOneTimeSoundsDelay = 1.0f;
        AudioClip clip = LanguageAudio.GetSoundByName("hp - 8");
        if (clip != null)
            useOneTimeSoundsDelay = clip.length + 0.7f;

        Background.SetTrigger("Shift");
        tw.Add(DOVirtual.DelayedCall(useOneTimeSoundsDelay, () => { EnableChose = true; CollidersOn(true); }));

        clip = LanguageAudio.GetSoundByName("hp - 9");
        if (clip != null)
            useOneTimeSoundsDelay += clip.length + 0.7f;

        clip = LanguageAudio.GetSoundByName("hp - 11");
        if (clip != null)
            useOneTimeSoundsDelay += clip.length + 0.7f;

        // The first costume pulses after 'hp - 8', 'hp - 9' and 'hp - 11'; each later clip moves
        // the next costume's pulse on by its own length.
        tw.Add(DOVirtual.DelayedCall(useOneTimeSoundsDelay, () => { CostumesTr[0].DOPunchScale(Vector3.one * 0.1f, 2.0f, 1, 1.0f); }));

        clip = LanguageAudio.GetSoundByName("hp - 13");
        if (clip != null)
            useOneTimeSoundsDelay += clip.length + 0.7f;

        tw.Add(DOVirtual.DelayedCall(useOneTimeSoundsDelay, () => { CostumesTr[1].DOPunchScale(Vector3.one * 0.1f, 2.0f, 1, 1.0f); }));
        clip = LanguageAudio.GetSoundByName("hp - 10");
        if (clip != null)
            useOneTimeSoundsDelay += clip.length + 0.7f;

        tw.Add(DOVirtual.DelayedCall(useOneTimeSoundsDelay, () => { CostumesTr[2].DOPunchScale(Vector3.one * 0.1f, 2.0f, 1, 1.0f); }));

        clip = LanguageAudio.GetSoundByName("hp - 14");
        if (clip != null)
            useOneTimeSoundsDelay += clip.length + 0.7f;

        tw.Add(DOVirtual.DelayedCall(useOneTimeSoundsDelay, () => { CostumesTr[3].DOPunchScale(Vector3.one * 0.1f, 2.0f, 1, 1.0f); }));

        clip = LanguageAudio.GetSoundByName("hp - 12");
        if (clip != null)
            useOneTimeSoundsDelay += clip.length + 0.7f;

        tw.Add(DOVirtual.DelayedCall(useOneTimeSoundsDelay, () => { CostumesTr[4].DOPunchScale(Vector3.one * 0.1f, 2.0f, 1, 1.0f); }));

        // The sixth costume is pulsed only for bought or activated levels, matching the extra clip
        // played from Update.
        if (C_Game_Controller.Instance.levelBought || C_Game_Controller.Instance.levelActivated)
        {
            clip = LanguageAudio.GetSoundByName("hp - 54");
            if (clip != null)
                useOneTimeSoundsDelay += clip.length + 0.7f;

            tw.Add(DOVirtual.DelayedCall(useOneTimeSoundsDelay, () => { CostumesTr[5].DOPunchScale(Vector3.one * 0.1f, 2.0f, 1, 1.0f); }));
        }

        clip = LanguageAudio.GetSoundByName("hp - 15");
        if (clip != null)
            useOneTimeSoundsDelay += clip.length + 0.7f;

        // Every threat object is hidden once the choice screen takes over.
        MeteorMess.SetActive(false);
        WaterMess.SetActive(false);
        SpiderMess.SetActive(false);
        TornadoMess.SetActive(false);
        CloudMess.SetActive(false);
        SlimeMess.SetActive(false);
        FlowerMess.SetActive(false);
    }

    /// <summary>
    /// The default delay is 2 s, but GameMessage passes 0. Streams are released before DressUp
    /// loads.
    /// </summary>
    void LoadNextSceene(float delay= 2.0f)
    {
        tw.Add(DOVirtual.DelayedCall(delay, delegate {
            AudioController.ReleaseStreams();

            SceneLoader.Instance.SwitchToScene(Scenes.DressUp);
        }));
    }

    void ItemChosen(GD.Powers type)
    {
        // Stops every running tween, including pending pulses and DelayedCalls, so nothing from
        // the choice sequence fires after a pick.
        DOTween.KillAll(false);

        // Set before Update's check, so a pick made before 'hp - 12' plays prevents the follow-up
        // prompt.
        itemChoosen = true;
        EnableChose = false;

        AudioController.ReleaseStreams();

        string snd = string.Empty;
        float delay = 5.0f;

        //Поиск выбранного объекта по типу
        GameObject go = null;
        // Uses the first hero whose type matches. If none matches, nothing below runs, although
        // tweens and streams have already been stopped.
        foreach (GD.Hero x in Heroes)
        {
            if (x.type == type)
            {
                go = x.Object;
                break;
            }
        }

        if (go != null)
        {
            // A power with no case here leaves snd empty and currentHero unchanged.
            switch (type)//определение доп параметров
            {
                case GD.Powers.super: 
                    C_Game_Controller.Instance.currentHero = global::Heroes.SuperHippa;
                    snd = "hp - 16"; break;
                case GD.Powers.spider: 
                    C_Game_Controller.Instance.currentHero = global::Heroes.SpiderHippa;
                    snd = "hp - 17"; break;
                case GD.Powers.bat: 
                    C_Game_Controller.Instance.currentHero = global::Heroes.HippaBetman;
                    snd = "hp - 18"; break;
                case GD.Powers.hulk: 
                    C_Game_Controller.Instance.currentHero = global::Heroes.HippaHulk;
                    snd = "hp - 20"; break;
                case GD.Powers.iron: 
                    C_Game_Controller.Instance.currentHero = global::Heroes.IronHippa;
                    snd = "hp - 19"; break;
            }
                                       
            AudioController.PlaySound("show_hero");

            // Delay before the threat message is the clip length plus 0.5 s, so a 2.0 s clip gives
            // 2.5 s. Without the clip, a pending delayAfterActiveteStsrs is used once and cleared;
            // otherwise the delay stays at 5.0 s.
            AudioClip clip = LanguageAudio.GetSoundByName(snd);
            if (clip != null)
                delay = clip.length + 0.5f;
            else
            {
                if (delayAfterActiveteStsrs != 0.0f)
                {
                    delay = delayAfterActiveteStsrs;
                    delayAfterActiveteStsrs = 0.0f;
                }
            }
            
            CollidersOn(false);
      
            BufferManager.SetVar(BufferManager.Vars.PersonageType, type);
            
            // Starting from zero scale makes the DOScale below grow the hero in over 0.9 s.
            go.transform.localScale = Vector3.zero;
            go.SetActive(true);
 
            go.transform.DOScale(Vector3.one, 0.9f);

            Animator anim = go.GetComponent<Animator>();
            anim.SetBool("isStanding", true);
            Shine.GetComponent<Renderer>().sortingOrder = 150;
            Shine.gameObject.SetActive(true);
            AudioController.PlaySound(snd);

            // The chain continues: LoadMessage, then GameMessage, then LoadNextSceene to DressUp.
            LoadMessage(delay, go, HippaMenuPersonage);
        }
    }

    void LoadMessage(float delay, GameObject hero, GameObject hippa)
    {
        // EndMessageAll fires at once. After the delay the hero shrinks, the hippa object is
        // swapped in when the shrink completes, the shine is hidden and the threat message starts.
        if (EndMessageAll != null) EndMessageAll.Invoke();

        tw.Add(DOVirtual.DelayedCall(delay, delegate {

            hero.transform.DOScale(Vector3.zero, 0.9f).OnComplete(delegate
            {
                hero.SetActive(false);
                hippa.SetActive(true);
            });
            
            Shine.gameObject.SetActive(false);
            GameMessage();
            
        }));
    }

    void ChoseAllFight()
    {
        // Path for the all-heroes item: AllHeroVSBoss grows to 0.8 scale, and AllFight loads after
        // 'hp - 55' plus 0.5 s, or at once if that clip is missing.
        EnableChose = false;
        AudioController.ReleaseStreams();
        float delay = 0.0f;

        AudioController.PlaySound("show_hero");

        AudioClip clip = LanguageAudio.GetSoundByName("hp - 55");
        if (clip != null)
            delay = clip.length + 0.5f;

        CollidersOn(false);

        AllHeroVSBoss.transform.localScale = Vector3.zero;
        AllHeroVSBoss.SetActive(true);
        AllHeroVSBoss.transform.DOScale(new Vector3(0.8f, 0.8f), 1.0f);

        // Color components are 0–255 values divided by 255 to fit Unity's 0–1 range.
        Shine.startColor = new Color(0, 170 / 255f, 255 / 255f, 0.5f);
        Shine.GetComponent<Renderer>().sortingOrder = 150;
        Shine.gameObject.SetActive(true);
        AudioController.PlaySound("hp - 55");

        DOVirtual.DelayedCall(delay, delegate {
            SceneLoader.Instance.SwitchToScene(Scenes.AllFight);
        });
    }

    #region StarsStuff

    /// <summary>
    /// Order matters. Slots are refreshed first, GetNextFreeStaticStar then picks the target, and
    /// DetermainationMovedStar flies the hero's star to it. Its arrival raises StarInPosition,
    /// which calls StartGame.
    /// </summary>
    void StarsBlock()
    {
        Stars_control.CheckFilledStars();
        Stars_control.GetNextFreeStaticStar();
        Stars_control.DetermainationMovedStar();
    }

    void SetAllCostumesStuffVisualization()
    {
        // Restores the saved light intensity; every star is shown only while activeStars is set.
        light.intensity = C_Game_Controller.Instance.allCostumesStuffLight;

        for (int i = 0; i < stars.Count; i++)
            stars[i].SetActive(C_Game_Controller.Instance.activeStars);
    }

    /// <summary>
    /// Raised by StarsController after levelActivated is set, so StartGame below takes the
    /// activated branch.
    /// </summary>
    void ActivateStuffAnimation()
    {
        string snd= "hp - 53";
        AudioClip clip = LanguageAudio.GetSoundByName(snd);
        // Set before StartGame reads it. A 4.0 s 'hp - 53' starts the choice sequence at 3.5 s.
        if(clip != null)
            delayAfterActiveteStsrs = clip.length - 0.5f;

        // KillAll runs before StartGame so the new sequence is not killed along with the old one.
        DOTween.KillAll(false);

        StartGame();
        AudioController.PlaySound(snd);
        if (EndMessage != null) EndMessage.Invoke();

        Stars_control.CheckFilledStars();
        Background.SetTrigger("Costumes");
        light.DOIntensity(0.7f, 3.0f);
        // Each star flies to its parent's origin over 3 s and hides on arrival; the light fade and
        // the 3 s call below end at the same time.
        foreach (var star in stars)
            star.transform.DOLocalMove(Vector3.zero, 3.0f).OnComplete(() => { star.SetActive(false); });

        DOVirtual.DelayedCall(3.0f, () => 
        {
            C_Game_Controller.Instance.ChangeVisualizationOfAllCostumesStuff(0.7f, false);
        });
    }

    void EnabledStuff()//кнопкой купил
    {
        // Called after a successful purchase and directly for bought or activated levels.
        // AllCostumesStuff is enabled only while the choice colliders are on.
        light.intensity = 0.7f;

        foreach (var star in stars)
            star.SetActive(false);

        if (AllCostumesCollidersON)
            AllCostumesStuff.enabled = true;

        C_Game_Controller.Instance.activeStars = false;
    }
    void DisabledStuff()
    {
        // Reverses EnabledStuff after a cancellation, but leaves AllCostumesStuff's collider as it
        // is.
        light.intensity = 0.0f;

        foreach (var star in stars)
            star.SetActive(true);

        C_Game_Controller.Instance.activeStars = true;
    }

    void DisableButtonStuff()
    {
        // Only raises EnableButtonBuy for its subscribers.
        if (EnableButtonBuy != null) EnableButtonBuy.Invoke();
    }
    #endregion
}
