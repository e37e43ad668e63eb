/*
 * Runs a playground level. It spawns the hero on plain levels, sets the parallax background speed
 * in answer to hero and road events, and counts down a 45-second timer. On timeout it raises
 * BossTime and loads the current boss's fight scene. Boss-fight end events lead, after 1 second,
 * to the win or fail screen and, 10 seconds later, to the DressOff scene. Every speed handler
 * writes ParalaxBack.Movespeed, so the last to run decides the speed; a very slow request switches
 * Update into a per-frame wind-down.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using OBTAVEL_Prototype;

public class PlaygroundController : MonoBehaviour
{
    public delegate void CallBack();

    /// <summary>
    /// Set in Awake, so the controller that woke last is the one kept.
    /// </summary>
    public static PlaygroundController Instance;
    public static event CallBack LevelWon;
    public static event CallBack BgStop;
    public static event CallBack Promazav;
    public static event CallBack Release;
    public static event CallBack BossTime;
    public static event CallBack1 TappedOnRightObject;
    public delegate void CallBack1(string str, ItemScr Scr);

    public ParalaxBackground ParalaxBack;
    public Camera MainCam;
    public UIController UIManager;
    private float DefaultSpeed = 4.5f;

    bool isPopal = false;
    bool isGamePaused = false;
    bool changeInProcess = false;
    int PopavPidryat = 0;
    int PromazavPidryat = 0;

    public GameObject CurrentHero;
    public Image Timer;
    float timercurrent = 0;
    float timeforlevel = 45f;

    bool initialized = false;
    bool winned = false;
    bool hero_idle = false;
    bool stop_timer = false;
    float normalSpeedForRoad = 10f;
    bool change_speed;

    void Awake()
    {
        AudioController.Release();
        Instance = this;
        GameSettings.SetMusicVol(0.5f);
    }

    void Start()
    {
        initialized = true;

        // The hero is spawned and the background started only when none of the four level-type
        // flags is set.
        if (!C_Game_Controller.Instance.isFightLevel && !C_Game_Controller.Instance.isRoadLevel && !C_Game_Controller.Instance.isSkyLevel && !C_Game_Controller.Instance.isRoadMylt)
        {
            SpawnHero();
            ParalaxBack.Movespeed = DefaultSpeed;
        }
        else
        {
        }

        // Integer Random.Range excludes the upper bound, so the track is Loop 1, 2 or 3 song.
        string trackName = "Loop " + UnityEngine.Random.Range(1, 4).ToString()+ " song";
        AudioController.PlayMusic(trackName);
        AudioController.SetMusicVolume(0.5f);
    }

    protected virtual void OnEnable()
    {
        PersonageHero.Stop += StopBack;
        PersonageHero.Go += KeepGoing;
        AHeroRoadController.SpeadFaster += SpeadFast;
        AHeroRoadController.SpeadNormalized += SpeadNormal;
        AHeroRoadController.SpeadStop += StopBack;
        AHeroRoadController.SpeadWerySlow += SpeadWerySlowly;
        AHeroRoadController.StopSpeedBack += StopSpeedAndBack;

        AHeroRoadController.SpeadSlowly += SpeadSlowForPlaygroundRoad;

            // A failed boss means the player won, so BossFailEndSpeak leads to victory and
            // BossWinEndSpeak to failure.
            ABossFight.BossFailEndSpeak += DelayedVictory;
        ABossFight.BossWinEndSpeak += DelayedFail;

        GoToSceneButton.GoToIntroPressed += StopDotweenAction;
    }

    protected virtual void OnDisable()
    {
        PersonageHero.Stop -= StopBack;
        PersonageHero.Go -= KeepGoing;

        AHeroRoadController.SpeadFaster -= SpeadFast;
        AHeroRoadController.SpeadNormalized -= SpeadNormal;
        AHeroRoadController.SpeadStop -= StopBack;
        AHeroRoadController.SpeadWerySlow -= SpeadWerySlowly;
        AHeroRoadController.StopSpeedBack -= StopSpeedAndBack;
        AHeroRoadController.SpeadSlowly -= SpeadSlowForPlaygroundRoad;

        ABossFight.BossFailEndSpeak -= DelayedVictory;
        ABossFight.BossWinEndSpeak -= DelayedFail;

        GoToSceneButton.GoToIntroPressed -= StopDotweenAction;
    }

    public void SpeadSlowForRoadMylt()
    {
        ParalaxBack.Movespeed = 4.5f;
    }

    public void StopForRoadMylt()
    {
        ParalaxBack.Movespeed = 0;
    }

    /// <summary>
    /// Stopping also cancels a wind-down in progress and marks the hero idle.
    /// </summary>
    void StopBack()
    {
        ParalaxBack.Movespeed = 0;
        change_speed = false;
        hero_idle = true;
    }

    void StopSpeedAndBack()
    {
        // Runs the background backwards at 20 for 0.2 seconds, then returns it to the normal road
        // speed of 10.
        ParalaxBack.Movespeed = 20;
        ParalaxBack.goBack = true;

        DOVirtual.DelayedCall(0.2f, () =>
        {
            ParalaxBack.Movespeed = normalSpeedForRoad;
            ParalaxBack.goBack = false;
        });
    }

    void SpeadFast()
    {
        ParalaxBack.Movespeed = 21;
    }

    void SpeadNormal()
    {
        // normalSpeedForRoad is 10, while SpeadFast sets 21 and SpeadSlowForPlaygroundRoad sets
        // 11.
        ParalaxBack.Movespeed = normalSpeedForRoad;
    }

    void SpeadSlowForPlaygroundRoad()
    {
        ParalaxBack.Movespeed = 11;
    }

    void SpeadWerySlowly()
    {
        // Only sets the flag; Update performs the slowdown.
        change_speed = true;
    }

    void MoveSpeedSlowlyChange()
    {
        // Subtracted once per frame, so the pace depends on frame rate: from 10 it reaches 0 after
        // 1000 frames, about 17 seconds at 60 fps. Clamping to exactly 0 lets Update end the
        // wind-down with an equality test.
        ParalaxBack.Movespeed -= 0.01f;
        if (ParalaxBack.Movespeed <= 0)
        {
            ParalaxBack.Movespeed = 0;
        }
    }

    void KeepGoing()
    {
        hero_idle = false;
        // Before Start has run, the speed is left alone.
        if (initialized)
        {
            ParalaxBack.Movespeed = DefaultSpeed;
        }
    }

    void OnDestroy()
    {
        // Tells listeners the controller is going away when its object is destroyed.
        if (Release != null)
        {
            Release();
        }
    }

    void SpawnHero()
    {
        GD.Powers power;
        var personageType = BufferManager.GetVar(BufferManager.Vars.PersonageType);
        // With no stored personage type the hero is iron; otherwise the stored value is cast to a
        // power.
        if (personageType == null)
        {
            power = GD.Powers.iron;
        }
        else
        {
            power = (GD.Powers)personageType;
        }
        CurrentHero = GD.Instance.GetHero(power);

        C_Game_Controller.Instance.currentHero = (Heroes)power;
        // The super hero stands higher (Y -3.8) than the others (Y -4.23); all start 3.5 units
        // left of the screen's left edge.
        if (power == GD.Powers.super)
        {
            CurrentHero.transform.position = new Vector3(GetScreen.left - 3.5f, -3.8f, 0);
        }
        else
        {
            CurrentHero.transform.position = new Vector3(GetScreen.left - 3.5f, -4.23f, 0);
        }

        CurrentHero.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        CurrentHero.SetActive(true);
        CurrentHero.GetComponent<PersonageHero>().ShowUp();
    }

    void WinLevel()
    {
        Fight_Controller.HeroWin -= DelayedVictory;
        // The level-type flags are cleared before LevelWon is raised, so listeners already see
        // them as false.
        C_Game_Controller.Instance.isFightLevel = false;
        C_Game_Controller.Instance.isRoadLevel = false;
        print("Start win level");
        winned = true;
        if (LevelWon != null)
        {
            LevelWon();
        }

        // Integer Range excludes 26, so one of hp - 21 to hp - 25 plays.
        AudioController.PlaySound("hp - " + UnityEngine.Random.Range(21, 26));
        GameSettings.SetMusicVol(0.5f);

        var familyLiquid = GD.Instance.GetFamily(Utils.GetRandomEnum<GD.Animal>());
        familyLiquid.transform.position = Vector3.right * 4;

        // Without a stored personage type the win scene falls back to the super hero.
        if (BufferManager.GetVar(BufferManager.Vars.PersonageType) != null)
        {
            var power = (GD.Powers) BufferManager.GetVar(BufferManager.Vars.PersonageType);
            GameObject winHero = GD.Instance.GetWinHero(power);
            winHero.transform.position = Vector3.left * 5;
        }
        else
        {
            var power = GD.Powers.super;
            GameObject winHero = GD.Instance.GetWinHero(power);
            winHero.transform.position = Vector3.left * 5;
        }
        UIManager.ShowWinScreen(true);
        // The scene switch is a DOTween delayed call, so StopDotweenAction clearing DOTween before
        // it fires cancels it.
        DelayedLoadIntro(10);
    }
    void FailLewel()
    {
        UIManager.ShowFallScreen(true);
        DelayedLoadIntro(10);
    }

    void DelayedLoadIntro(float delay)
    {
        DOVirtual.DelayedCall(delay, () =>
        {
            SceneLoader.Instance.SwitchToScene(Scenes.DressOff);
        });
    }

    void Update()
    {
        if (change_speed)
        {
            // During the wind-down, all road speed subscriptions are dropped every frame so road
            // events cannot raise the speed again; only OnEnable adds them back.
            AHeroRoadController.SpeadFaster -= SpeadFast;
            AHeroRoadController.SpeadNormalized -= SpeadNormal;
            AHeroRoadController.SpeadStop -= StopBack;
            AHeroRoadController.SpeadWerySlow -= SpeadWerySlowly;
            AHeroRoadController.StopSpeedBack -= StopSpeedAndBack;
            AHeroRoadController.SpeadSlowly -= SpeadSlowForPlaygroundRoad;
            MoveSpeedSlowlyChange();
            if (ParalaxBack.Movespeed == 0)
            {

                change_speed = false;
            }
        }
        // The timer runs until the level is won or the time has passed once.
        if (!stop_timer && !winned)
        {
            timercurrent += Time.deltaTime;
            if (Timer != null)
                Timer.fillAmount = (timeforlevel - timercurrent) / timeforlevel;
            if (timercurrent > timeforlevel && !winned)
            {
                // Set first so the timeout branch runs only once.
                stop_timer = true;
                // The boss scene loads only if BossTime has subscribers; with none, the timer
                // stops and nothing else happens.
                if (BossTime != null)
                {
                    BossTime();

                    AudioController.StopStreamPlayingByName("tornado 2");


                    // Fight and road levels do not switch scene here.
                    if (!C_Game_Controller.Instance.isFightLevel && !C_Game_Controller.Instance.isRoadLevel)
                    {
                        switch (C_Game_Controller.Instance.currentBoss)
                        {
                            case Bosses.FlowerMonster:
                                // The flower boss goes through the training fight first until
                                // trainPlaygroundDone is set.
                                if (C_Game_Controller.Instance.trainPlaygroundDone)
                                {
                                    SceneLoader.Instance.SwitchToScene(Scenes.Fight_Flower);
                                }
                                else
                                {
                                    SceneLoader.Instance.SwitchToScene(Scenes.TrainFight);
                                }
                                break;
                            case Bosses.LavaMonster:
                                SceneLoader.Instance.SwitchToScene(Scenes.Fight_Meteor);
                                break;
                            case Bosses.WaterMonster:
                                SceneLoader.Instance.SwitchToScene(Scenes.Fight_Water);
                                break;
                            case Bosses.SpiderMonster:
                                SceneLoader.Instance.SwitchToScene(Scenes.Fight_Spider);
                                break;
                            case Bosses.TornadoMonster:
                                SceneLoader.Instance.SwitchToScene(Scenes.Fight_Tornado);
                                break;
                            case Bosses.CloudMonster:
                                SceneLoader.Instance.SwitchToScene(Scenes.Fight_Cloud);
                                break;
                            case Bosses.SlimeMonster:
                                SceneLoader.Instance.SwitchToScene(Scenes.Fight_Slime);
                                break;
                        }
                    }
                }
                
            }
        }
    }

    void DelayedVictory()
    {
        DOVirtual.DelayedCall(1f, () =>
        {
            WinLevel();
        });
    }
    void DelayedFail()
    {
        DOVirtual.DelayedCall(1f, () =>
        {
            FailLewel();
        });
    }

    void StopDotweenAction()
    {
        // Clear removes every tween, including pending delayed calls such as the scene load and
        // the speed resets.
        DOTween.Clear();
    }
}
