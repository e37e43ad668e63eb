/*
 * Runs the road level: it activates the hero, boss and portrait sprites whose names match the
 * selection on C_Game_Controller, waits for a first swipe if road training is not done, then
 * spawns a random pooled obstacle in a random lane every second while DOTween fill tweens drain
 * the Timer and Fuel bars. Static events from AHeroRoadController drive the handlers that pause or
 * resume those tweens, tint panelBurn and add or remove fuel. The level ends once, through
 * TimeFinished or FuelFinished, because each one sets a flag that blocks the other. Each ending
 * stops spawning and kills the bar tweens. It then plays a timed sequence of DOTween delayed calls
 * and switches to the scene for the current boss.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class RoadController : MonoBehaviour
{
    public delegate void CallBack();
    /// <summary>
    /// FuelEnd is raised from EndSceneWhenFuelEnd before the ending sequence starts.
    /// </summary>
    public static event CallBack TimeEnd, FuelEnd;

    public delegate void CallBackMoveToroad(Vector3 pos);
    /// <summary>
    /// MoveToRoad passes the boss's world position at the moment the hero attacks, just before
    /// LoadNextLevel is scheduled.
    /// </summary>
    public static event CallBackMoveToroad MoveToRoad;

    public List<Sprite> fuelColours;
    public GameObject[] Bosses;
    public GameObject Light;
    public SpriteRenderer[] lightSprites;
    public GameObject[] objectsToHide;

    public Image Timer;
    public Image Fuel;
    /// <summary>
    /// The fill value PlusFuel treats as a full tank; at or above it, eating a battery only
    /// refreshes the sprite and clears the alarm.
    /// </summary>
    private float maxTimeFuel = 1f;
    public Transform[] box_poses;
    public GameObject parent;
    /// <summary>
    /// Holds the delayed scene-switch call created in LoadNextLevel.
    /// </summary>
    private List<DG.Tweening.Tween> tw = new List<Tween>();
    private GameObject Hero;
    private GameObject Boss;

    public Image panelBurn;
    public GameObject[] Heroes;
    public GameObject bossParent;
    /// <summary>
    /// Defaults to 0, so the first obstacle can never land in lane 0; GenerateObstacle and
    /// GenerateBattary share it, so consecutive spawns of either kind never reuse a lane.
    /// </summary>
    private int lastRandObstaclePos;
    private GameObject pointed;
    private GameObject currentObstacle;
    private GameObject savedBattary;
    private float startFuel = 1f;

    public Sprite[] heroesImage;
    public Sprite[] bossesImage;
    public GameObject HeroImage;
    public GameObject BossImage;

    public Image fuelIndicator;
    public List<Sprite> indicators;


    /// <summary>
    /// Maps the seven keys 0 to 6 to PoolManager object names; key 1 is the hero's own refill item
    /// ("Meat" or "Fuel").
    /// </summary>
    private Dictionary<int, string> obsticles;

    /// <summary>
    /// MinusFuel compares the fill against minTimeFuel to decide whether a hit empties the tank
    /// outright.
    /// </summary>
    private float minTimeFuel, currentFuel, durationFuel;
    /// <summary>
    /// Length of the "hp - 48" clip, set in StartGame; LoadNextLevel waits this long before
    /// switching scenes.
    /// </summary>
    private float delay;


    /// <summary>
    /// comeToDestination is set by TimeFinished and fuelIsEmpty by FuelFinished; each blocks the
    /// other ending and stops the fuel-stage handlers from acting.
    /// </summary>
    private bool comeToDestination;
    private bool fuelIsEmpty;
    private Animator lightAnim;

    private void Awake()
    {
        // Cleared again in LoadNextLevel just before the scene switch is scheduled.
        C_Game_Controller.Instance.isRoadLevel = true;
        obsticles = new Dictionary<int, string>();
        // Runs in Awake so the table exists before any obstacle spawns; if currentHero is neither
        // HippaHulk nor HippaBetman it stays empty and the lookup in GenerateObstacle throws.
        InitDictionary();
        
        
    }

    private void Start()
    {
        
        // The engine loop is stopped only in FuelFinished or in the time-end attack in Action.
        AudioController.PlaySoundLoop("Mashina");
        SpawnHeroImage();
        SpawnBossImage();
        SpawnHero();
        SpawnBoss();
        SetFuelIndicator();
        // The animator has to be cached here because GoLighting and StopLighting toggle it later.
        lightAnim = Light.gameObject.GetComponent<Animator>();
        // Creates an empty scene object so currentObstacle is not null before the first spawn
        // replaces it.
        currentObstacle = new GameObject();
        // Without finished training, obstacles and bars start only after the first swipe, through
        // On_StartSwipe.
        if (!C_Game_Controller.Instance.trainRoadDone)
            StartTrain();
        else
            StartGame();
    }

    private void LateUpdate()
    {

    }

    #region Events Regiter

    private void OnEnable()
    {
        // SpeadNormalized gets three handlers (ResumeTime, BurnOff, ResumeFuel) and EatBattary
        // gets two (PlusFuel, then BurnGreen); each handler runs in the order it was added.
        AHeroRoadController.SpeadStop += PauseTime;
        AHeroRoadController.SpeadSlowly += BurnBlue;
        AHeroRoadController.StopSpeedBack += BurnRed;
        AHeroRoadController.GotInHole += BurnGray;
        AHeroRoadController.SpeadNormalized += ResumeTime;
        AHeroRoadController.SpeadNormalized += BurnOff;
        AHeroRoadController.EatBattary += PlusFuel;
        AHeroRoadController.EatBattary += BurnGreen;
        AHeroRoadController.SpeadFaster += PauseFuel;
        AHeroRoadController.SpeadFaster += BurnOrange;
        AHeroRoadController.SpeadNormalized += ResumeFuel;
        AHeroRoadController.GotInObsticle += MinusFuel;
        GoToSceneButton.GoToIntroPressed += StopDotweenAction;
        AudioController.PauseTween += PauseAllTweens;
    }

    private void OnDisable()
    {
        // Mirrors OnEnable so the static events keep no reference to a disabled or destroyed
        // controller.
        AHeroRoadController.SpeadStop -= PauseTime;
        AHeroRoadController.SpeadSlowly -= BurnBlue;
        AHeroRoadController.StopSpeedBack -= BurnRed;
        AHeroRoadController.GotInHole -= BurnGray;
        AHeroRoadController.SpeadNormalized -= ResumeTime;
        AHeroRoadController.SpeadNormalized -= BurnOff;
        AHeroRoadController.EatBattary -= PlusFuel;
        AHeroRoadController.EatBattary -= BurnGreen;
        AHeroRoadController.SpeadFaster -= PauseFuel;
        AHeroRoadController.SpeadFaster -= BurnOrange;
        AHeroRoadController.SpeadNormalized -= ResumeFuel;
        AHeroRoadController.GotInObsticle -= MinusFuel;
        GoToSceneButton.GoToIntroPressed -= StopDotweenAction;
        AudioController.PauseTween -= PauseAllTweens;
    }

    private void OnDestroy()
    {
        // Removes the training handler if the level is left before any swipe; removing a handler
        // that was never added does nothing.
        AHeroRoadController.StartSwipe -= On_StartSwipe;
    }

    #endregion

    private void On_StartSwipe()
    {
        // Unsubscribes at once so only the first swipe starts the game, and marks training done so
        // later visits skip it.
        AHeroRoadController.StartSwipe -= On_StartSwipe;
        C_Game_Controller.Instance.trainRoadDone = true;
        StartGame();
    }

    /// <summary>
    /// Returns the first 2D collider under the mouse on layer mask 1 (layer 0 only), or null when
    /// nothing is hit.
    /// </summary>
    private GameObject CheckPoint()
    {
        Vector3 myInput = Input.mousePosition;
        Vector2 worldPoint = Camera.main.ScreenToWorldPoint(myInput);
        Collider2D[] objs = Physics2D.OverlapPointAll(worldPoint, 1);
        GameObject targetObject = null;
        if (objs.Length > 0)
        {
            targetObject = objs[0].gameObject;
        }
        return targetObject;
    }

    private void StartTrain()
    {
        AHeroRoadController.StartSwipe += On_StartSwipe;
        AudioController.PlaySound("hp - 51");
    }

    private void StartGame()
    {
        // Only the clip length is kept here; the clip is played later in Action, and LoadNextLevel
        // waits this long after that.
        AudioClip clip1 = LanguageAudio.GetSoundByName("hp - 48", true);
        this.delay = clip1.length;

        AudioClip clip = LanguageAudio.GetSoundByName("hp - 40", true);
        float delay1 = clip.length;

        // Timeline: wait 1 s, play "hp - 40", wait its full length, then start spawning (first
        // obstacle immediately, then every second) and start both bar drains.
        DOVirtual.DelayedCall(1, () =>
        {
            AudioController.PlaySound("hp - 40");
            DOVirtual.DelayedCall(delay1, () =>
            {
                InvokeRepeating("GenerateObstacle", 0, 1);
                PlayMinusTime();
                PlayMinusFuel();
            });
        });
    }

    private void SpawnHero()
    {
        foreach (var heroObject in Heroes)
        {
            // Compares each object's name with the enum name; a match is kept and activated, and
            // if nothing matches Hero stays null.
            if (heroObject.gameObject.name.Equals(C_Game_Controller.Instance.currentHero.ToString()))
            {
                Hero = heroObject;
                Hero.gameObject.SetActive(true);
            }
        }
    }

    private void SpawnBoss()
    {
        foreach (var bossObject in Bosses)
        {
            // The boss is only chosen here; it stays hidden until ShowBoss activates it.
            if (bossObject.gameObject.name.Equals(C_Game_Controller.Instance.currentBoss.ToString()))
            {
                Boss = bossObject;
            }
        }
    }

    private void SpawnHeroImage()
    {
        foreach (var heroSprite in heroesImage)
        {
            if (heroSprite.name.Equals(C_Game_Controller.Instance.currentHero.ToString()))
            {
                HeroImage.gameObject.GetComponent<Image>().sprite = heroSprite;
            }
        }
    }

    private void SpawnBossImage()
    {
        foreach (var bossSprite in bossesImage)
        {
            if (bossSprite.name.Equals(C_Game_Controller.Instance.currentBoss.ToString()))
            {
                BossImage.gameObject.GetComponent<Image>().sprite = bossSprite;
            }
        }
    }

    /// <summary>
    /// Picks the fuel icon by hero; any other hero keeps the sprite set in the scene.
    /// </summary>
    private void SetFuelIndicator()
    {
        var hero = C_Game_Controller.Instance.currentHero.ToString();
        if (hero.Equals("HippaHulk"))
        {
            fuelIndicator.sprite = indicators[1];
        }
        else if (hero.Equals("HippaBetman"))
        {
            fuelIndicator.sprite = indicators[0];
        }
    }


    private void InitDictionary()
    {
        if (C_Game_Controller.Instance.currentHero.ToString().Equals("HippaHulk"))
        {
            obsticles.Add(0, ("Arow"));
            obsticles.Add(1, "Meat");
            obsticles.Add(2, "Hole");
            obsticles.Add(3, "Buckler");
            obsticles.Add(4, "Water");
            obsticles.Add(5, "Wheel");
            obsticles.Add(6, "Stouns");
        }
        else if (C_Game_Controller.Instance.currentHero.ToString().Equals("HippaBetman"))
        {
            obsticles.Add(0, ("Arow"));
            obsticles.Add(1, "Fuel");
            obsticles.Add(2, ("Hole"));
            obsticles.Add(3, ("Buckler"));
            obsticles.Add(4, ("Water"));
            obsticles.Add(5, ("Wheel"));
            obsticles.Add(6, ("Stouns"));
        }
    }

    private void GenerateObstacle()
    {
        // Random.Range with int arguments excludes the upper bound, so the lanes are 0 to 3 and
        // box_poses needs at least four entries; the loop re-rolls until the lane differs from the
        // last one.
        var randObsticlePos = UnityEngine.Random.Range(0, 4);
        while (randObsticlePos == lastRandObstaclePos)
        {
            randObsticlePos = UnityEngine.Random.Range(0, 4);
        }

        lastRandObstaclePos = randObsticlePos;

        // Draws keys 0 to 6, which matches the seven entries from InitDictionary.
        var randObsticle = UnityEngine.Random.Range(0, 7);

        currentObstacle = PoolManager.GetObject(obsticles[randObsticle], box_poses[randObsticlePos].position);
        currentObstacle.transform.parent = parent.transform;
    }

    private void GenerateBattary()
    {
        var randObsticlePos = UnityEngine.Random.Range(0, 4);
        while (randObsticlePos == lastRandObstaclePos)
        {
            randObsticlePos = UnityEngine.Random.Range(0, 4);
        }

        lastRandObstaclePos = randObsticlePos;

        // For any other hero savedBattary is not reassigned and keeps its earlier value.
        if (C_Game_Controller.Instance.currentHero.ToString().Equals("HippaBetman"))
        {
            savedBattary = PoolManager.GetObject("Fuel", box_poses[randObsticlePos].position);
        }
        else if (C_Game_Controller.Instance.currentHero.ToString().Equals("HippaHulk"))
        {
            savedBattary = PoolManager.GetObject("Meat", box_poses[randObsticlePos].position);
        }

        savedBattary.transform.parent = parent.transform;
    }

    void BurnOff()
    {
        // Uses the same RGB as BurnBlue with alpha 0, which hides the panel.
        panelBurn.color = new Color(0, 170 / 255f, 1f, 0);
    }

    void BurnBlue()
    {
        panelBurn.color = new Color(0, 170 / 255f, 1f, 0.5f);
    }

    void BurnGray()
    {
        panelBurn.color = new Color(56 / 255f, 56 / 255f, 56 / 255f, 0.5f);
    }

    void BurnRed()
    {
        panelBurn.color = new Color(1f, 0, 0, 0.5f);
    }

    void BurnOrange()
    {
        panelBurn.color = new Color(1f, 234 / 255f, 0, 0.5f);
    }

    void BurnGreen()
    {
        panelBurn.color = new Color(0, 1f, 0, 0.5f);
    }

    /// <summary>
    /// Runs when the bar reaches the last stage (0.2): it starts the alarm unless it is already
    /// playing, turns the bar red, starts the light animation and spawns one refill item. Does
    /// nothing once fuel is empty.
    /// </summary>
    void GoLighting()
    {
        if (!fuelIsEmpty)
        {
            if (!AudioController.IsSoundPlaying("alarm"))
                AudioController.PlaySoundLoop("alarm");
            Fuel.sprite = fuelColours[1];
            lightAnim.enabled = true;
            GenerateBattary();
        }
    }

    void GoOrange()
    {
        if (!fuelIsEmpty)
        {
            Fuel.sprite = fuelColours[0];
        }
    }

    void StopLighting()
    {
        // Resets the warning light fully: alarm off, animator off, scale back to (-1, 1, 1) and
        // every light sprite made transparent with its RGB kept.
        AudioController.StopStreamPlayingByName("alarm");
        lightAnim.enabled = false;
        Light.gameObject.transform.localScale = new Vector3(-1, 1, 1);
        foreach (var sprite in lightSprites)
        {
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0);
        }
    }

    private void KillTimer()
    {
        // Kills only the tweens that target the Timer image.
        Timer.DOKill();
    }

    private void KillFuelTimer()
    {
        Fuel.DOKill();
    }

    /// <summary>
    /// Chains fixed-duration stages based on the current fill: at 0.6 or more, 12 s down to 0.6,
    /// then orange and 6 s to 0.2, then lighting and 6 s to 0. Because the durations are fixed,
    /// starting at 1.0 drains 0.4 in the first 12 s, while starting at 0.7 drains only 0.1. A fill
    /// of 0 starts nothing.
    /// </summary>
    private void PlayMinusFuel()
    {
        if (Fuel.fillAmount > 0)
        {
            if (Fuel.fillAmount >= 0.6)
            {
                Fuel.DOFillAmount(0.6f, 12).OnComplete(() =>
                {
                    GoOrange();
                    Fuel.DOFillAmount(0.2f, 6).OnComplete(() =>
                    {
                        GoLighting();
                        Fuel.DOFillAmount(0, 6).OnComplete(() =>
                        {
                            FuelFinished();
                        });
                    });
                });
            }
            else if (Fuel.fillAmount >= 0.2f && Fuel.fillAmount < 0.6f)
            {
                GoOrange();
                Fuel.DOFillAmount(0.2f, 6).OnComplete(() =>
                {
                    GoLighting();
                    Fuel.DOFillAmount(0, 6).OnComplete(() =>
                    {
                        FuelFinished();
                    });
                });
            }
            else
            {
                // Below 0.2 the final drain to 0 takes 12 s, not the 6 s used in the other
                // branches.
                GoLighting();
                Fuel.DOFillAmount(0, 12).OnComplete(() =>
                {
                    FuelFinished();
                });
            }
        }
    }

    private void TimeFinished()
    {
        // Skipped once fuel has run out, so only one ending can run.
        if (!fuelIsEmpty)
        {
            StopLighting();
            comeToDestination = true;
            if (savedBattary != null)
            {
                savedBattary.GetComponent<AObsticle>().Destroy();
            }

            // Disabling the collider stops further hits, and CancelInvoke stops the repeating
            // GenerateObstacle.
            Hero.gameObject.GetComponent<Collider2D>().enabled = false;
            Hero.gameObject.GetComponent<AHeroRoadController>().StopMoveOnRoad();
            CancelInvoke();
            // Unsubscribing PauseTime and ResumeFuel keeps later hero events from restarting the
            // bars that are killed just below.
            AHeroRoadController.SpeadStop -= this.PauseTime;
            AHeroRoadController.SpeadNormalized -= this.ResumeFuel;
            KillFuelTimer();
            KillTimer();
            EndSceneWhenTimeEnd();
        }
    }

    private void FuelFinished()
    {
        // Mirror of TimeFinished; it also stops the engine loop and sets fuelIsEmpty, which turns
        // GoLighting, GoOrange, MinusFuel and TimeFinished into no-ops.
        if (!comeToDestination)
        {
            StopLighting();
            AudioController.StopStreamPlayingByName("Mashina");
            fuelIsEmpty = true;
            if (savedBattary != null)
            {
                savedBattary.GetComponent<AObsticle>().Destroy();
            }

            Hero.gameObject.GetComponent<Collider2D>().enabled = false;
            Hero.gameObject.GetComponent<AHeroRoadController>().StopMoveOnRoad();
            CancelInvoke();
            AHeroRoadController.SpeadStop -= this.PauseTime;
            AHeroRoadController.SpeadNormalized -= this.ResumeFuel;
            KillFuelTimer();
            KillTimer();
            EndSceneWhenFuelEnd();
        }
    }

    private void PauseTime()
    {
        Timer.DOPause();
        // Also pauses every tween on HeroImage's transform, so that movement freezes together with
        // the timer.
        HeroImage.transform.DOPause();
    }

    private void ResumeTime()
    {
        Timer.DOPlay();
        HeroImage.transform.DOPlay();
    }

    private void PauseFuel()
    {
        Fuel.DOPause();
    }

    private void ResumeFuel()
    {
        Fuel.DOPlay();
    }

    private void PlusFuel()
    {
        // At full fill no tween is restarted; otherwise the running drain is killed, 0.2 is added
        // (fillAmount is clamped to 0..1), the sprite is chosen and the drain restarts from the
        // new value. Examples: 0.65 becomes 0.85 with the full sprite, 0.15 becomes 0.35 with the
        // alarm cleared, and 0.05 becomes 0.25 with the red sprite and the alarm kept.
        if (Fuel.fillAmount >= maxTimeFuel)
        {
            Fuel.fillAmount = 1;
            Fuel.sprite = fuelColours[2];
            StopLighting();
        }
        else
        {
            Fuel.DOKill();
            Fuel.fillAmount += 0.2f;
            if (Fuel.fillAmount >= 0.8f)
            {
                Fuel.sprite = fuelColours[2];
                StopLighting();
            }
            else if (Fuel.fillAmount >= 0.3 && Fuel.fillAmount < 0.8f)
            {
                Fuel.sprite = fuelColours[0];
                StopLighting();
            }
            else
            {
                Fuel.sprite = fuelColours[1];
            }

            PlayMinusFuel();
        }
    }

    private void MinusFuel()
    {
        if (!fuelIsEmpty)
        {
            // At or below minTimeFuel the bar is set to 0 and the fuel ending waits 3 s.
            if (Fuel.fillAmount <= minTimeFuel)
            {
                Fuel.fillAmount = 0;
                DOVirtual.DelayedCall(3, () => { FuelFinished(); });
            }
            else
            {
                Fuel.DOKill();
                // Subtracts a fixed 0.1; fillAmount clamps at 0, so 0.05 becomes 0 and ends at
                // once, while 0.55 becomes 0.45 and restarts the drain from the orange stage.
                Fuel.fillAmount -= 0.1f;
                if (Fuel.fillAmount <= 0)
                {
                    FuelFinished();
                }
                else
                {
                    PlayMinusFuel();
                }
            }
        }
    }

    private void EndSceneWhenTimeEnd()
    {
        // The flag tells Action which ending sequence to play.
        C_Game_Controller.Instance.timelEnd = true;
        foreach (var obj in objectsToHide)
        {
            obj.SetActive(false);
        }
        // After 5 s the boss appears, and Action runs its time-end branch.
        DOVirtual.DelayedCall(5, () =>
        {
            ShowBoss();
            Action();
        });
    }

    private void EndSceneWhenFuelEnd()
    {
        AudioController.PlaySound("hp - 47");
        C_Game_Controller.Instance.fuelEnd = true;
        foreach (var obj in objectsToHide)
        {
            obj.SetActive(false);
        }
        // Listeners hear FuelEnd right away; the boss appears later, inside Action's fuel-end
        // sequence.
        if (FuelEnd != null)
        {
            FuelEnd.Invoke();
        }
        DOVirtual.DelayedCall(5, () =>
        {
            Action();
        });
    }

    private void ShowBoss()
    {
        Boss.SetActive(true);
        // Passing true keeps the boss's world position while it moves under bossParent.
        Boss.transform.SetParent(bossParent.transform, true);
    }

    private void Action()
    {
        // fuelEnd is checked first, so if both flags are set the fuel-end sequence wins; for any
        // hero outside the two cases nothing happens and no scene loads.
        if (C_Game_Controller.Instance.fuelEnd)
        {
            switch (C_Game_Controller.Instance.currentHero)
            {
                case global::Heroes.HippaBetman:
                    // Fuel-end timeline from the start of Action: 1 s Run, 2 s RunDubler toward
                    // bossParent, 7 s ShowBoss, 9 s attack with "hp - 48", MoveToRoad raised with
                    // the boss position, then LoadNextLevel.
                    DOVirtual.DelayedCall(1, () =>
                    {
                        Hero.gameObject.GetComponent<AHeroRoadController>().Run();
                        DOVirtual.DelayedCall(1f, () =>
                        {
                            Hero.gameObject.GetComponent<AHeroRoadController>().RunDubler(bossParent.transform);
                            DOVirtual.DelayedCall(5, () =>
                            {
                                ShowBoss();
                                DOVirtual.DelayedCall(2f, () =>
                                {
                                    Hero.gameObject.GetComponent<AHeroRoadController>().AtackDubler();
                                    AudioController.PlaySound("hp - 48");
                                    if (MoveToRoad != null)
                                    {
                                        MoveToRoad(Boss.transform.position);
                                    }
                                    LoadNextLevel();
                                });
                                
                            });
                        });
                    });
                    break;
                case global::Heroes.HippaHulk:
                    // Same timeline as the HippaBetman case.
                    DOVirtual.DelayedCall(1, () =>
                    {
                        Hero.gameObject.GetComponent<AHeroRoadController>().Run();
                        DOVirtual.DelayedCall(1f, () =>
                        {
                            Hero.gameObject.GetComponent<AHeroRoadController>().RunDubler(bossParent.transform);
                            DOVirtual.DelayedCall(5, () =>
                            {
                                ShowBoss();
                                DOVirtual.DelayedCall(2f, () =>
                                {
                                    Hero.gameObject.GetComponent<AHeroRoadController>().AtackDubler();
                                    AudioController.PlaySound("hp - 48");
                                    if (MoveToRoad != null)
                                    {
                                        MoveToRoad(Boss.transform.position);
                                    }
                                    LoadNextLevel();
                                });
                            });
                        });
                    });
                    break;
                default:
                    break;
            }
        }
        else if (C_Game_Controller.Instance.timelEnd)
        {
            switch (C_Game_Controller.Instance.currentHero)
            {
                case global::Heroes.HippaBetman:
                    // Time-end timeline: 1.5 s after Action the hero attacks, "hp - 48" plays,
                    // MoveToRoad is raised and the engine loop stops before LoadNextLevel.
                    DOVirtual.DelayedCall(1.5f, () =>
                    {
                        Hero.gameObject.GetComponent<AHeroRoadController>().Atack();
                        AudioController.PlaySound("hp - 48");
                        if (MoveToRoad != null)
                        {
                            MoveToRoad(Boss.transform.position);
                        }
                        AudioController.StopStreamPlayingByName("Mashina");
                        LoadNextLevel();
                    });
                    break;
                case global::Heroes.HippaHulk:
                    DOVirtual.DelayedCall(1.5f, () =>
                    {
                        Hero.gameObject.GetComponent<AHeroRoadController>().Atack();
                        AudioController.PlaySound("hp - 48");
                        if (MoveToRoad != null)
                        {
                            MoveToRoad(Boss.transform.position);
                        }
                        AudioController.StopStreamPlayingByName("Mashina");
                        LoadNextLevel();
                    });
                    break;
                default:
                    break;
            }
        }
    }

    private void LoadNextLevel()
    {
        C_Game_Controller.Instance.isRoadLevel = false;
        // Waits delay, the "hp - 48" length measured in StartGame, so the attack sound can finish
        // before streams are released and the boss's scene loads; for an unlisted boss nothing
        // loads.
        tw.Add(DOVirtual.DelayedCall(delay, () =>
        {
            AudioController.ReleaseStreams();
            switch (C_Game_Controller.Instance.currentBoss)
            {
                case global::Bosses.LavaMonster:
                    OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.PlayGround_Meteor);
                    break;
                case global::Bosses.WaterMonster:
                    OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.PlayGround_Water);
                    break;
                case global::Bosses.SpiderMonster:
                    OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.PlayGround_Spiders);
                    break;
                case global::Bosses.TornadoMonster:
                    OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.PlayGround_Tornado);
                    break;
                case global::Bosses.CloudMonster:
                    OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.PlayGround_Cloud);
                    break;
                case global::Bosses.SlimeMonster:
                    OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.Playground_Slime);
                    break;
                case global::Bosses.FlowerMonster:
                    OBTAVEL_Prototype.SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.Playground_Flower);
                    break;
                default:
                    break;
            }
        }));
    }

    private void StopDotweenAction()
    {
        // Kills every DOTween tween and delayed call, so no pending fuel completion or scene
        // switch fires after leaving for the intro.
        DOTween.Clear(false);
    }


    //pressedPause
    private void PauseAllTweens(bool pause)
    {
        // Pauses or resumes every DOTween tween, including the delayed calls, so the whole ending
        // timeline freezes with the bars.
        if (pause)
            DOTween.PauseAll();
        else
        {
            DOTween.PlayAll();
        }
    }
}
