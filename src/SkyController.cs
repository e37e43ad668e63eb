/*
 * Runs the sky level. It picks the hero, portrait and boss picture whose names match the current
 * hero and boss. It spawns an obstacle or pickup in one of four lanes every second and drains a
 * fuel bar through timed tween stages. Static events from AHeroRoadController, subscribed in
 * OnEnable, add or remove fuel, pause or resume the timer and tint the burn panel. Play starts
 * from Start, either at once or after the first swipe when training is not done. Whichever of
 * TimeFinished and FuelFinished runs first sets a flag that blocks the other, stops spawning and
 * tweens, raises TimeEnd or FuelEnd and then schedules the switch to RoadMylt.
 */
using DG.Tweening;
using OBTAVEL_Prototype;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class SkyController : MonoBehaviour
{
    public delegate void CallBack();

    /// <summary>
    /// TimeEnd is raised after the time-out path hides objectsToHide and just before the scene
    /// switch is scheduled; FuelEnd is the matching event for an empty tank.
    /// </summary>
    public static event CallBack TimeEnd;
    public static event CallBack FuelEnd;

    public delegate void CallBackMoveToroad(int index);

    public static event CallBackMoveToroad MoveToRoad;

    [Header("Fuel colors")]
    public List<Sprite> fuelColours;

    [Header("Help source")]
    public AudioSource helpSource;

    [Header("Light object")]
    public GameObject Light;

    [Header("Light sprites")]
    public SpriteRenderer[] lightSprites;

    [Header("for hide")]
    public GameObject[] objectsToHide;

    [Header("Timer image")]
    public Image Timer;

    [Header("Fule image")]
    public Image Fuel;

    /// <summary>
    /// Four lane spawn points; GenerateObstacle and GenerateBattary index them with 0 to 3.
    /// </summary>
    [Header("Positions box")]
    public Transform[] box_poses;

    [Header("parent for box")]
    public GameObject parent;

    [Header("Burn image")]
    public Image panelBurn;

    [Header("Heroes")]
    public GameObject[] Heroes;
    [Header("Heroes image")]
    public Sprite[] heroesImage;
    [Header("Bosses image")]
    public Sprite[] bossesImage;
    [Header("current Hero image")]
    public GameObject HeroImage;
    [Header("current Boss image")]
    public GameObject BossImage;

    public Image fuelIndicator;

    public List<Sprite> indicators;

    private GameObject Hero;
    /// <summary>
    /// Lane used by the latest spawn, shared by obstacles and pickups. It starts at 0, so the first
    /// spawn never lands in lane 0.
    /// </summary>
    private int lastRandObstaclePos;
    private GameObject pointed;
    private GameObject currentObstacle;
    private GameObject savedBattary;
    /// <summary>
    /// Maps a random key from 0 to 7 to the name of the object to spawn; it is filled once in
    /// Awake.
    /// </summary>
    private Dictionary<int, string> obsticles;
    private List<DG.Tweening.Tween> tw = new List<DG.Tweening.Tween>();

    /// <summary>
    /// maxTimeFuel is the fill at or above which PlusFuel only pins the bar at full. minTimeFuel is
    /// the fill at or below which MinusFuel empties the bar.
    /// </summary>
    private float maxTimeFuel = 1f, startFuel = 1f;
    private float minTimeFuel, currentFuel, durationFuel, delay;

    /// <summary>
    /// TimeFinished sets comeToDestination and FuelFinished sets fuelIsEmpty. Each flag makes the
    /// other end path return early.
    /// </summary>
    private bool comeToDestination, fuelIsEmpty;

    private Animator lightAnim;
    private int lastPos;
    // Use this for initialization
    void Awake()
    {
        // Sets the sky flag and builds the spawn map in Awake, so both exist before this object's
        // Start runs.
        C_Game_Controller.Instance.isSkyLevel = true;
        obsticles = new Dictionary<int, string>();
        InitDictionary();
    }

    // Use this for initialization
    void Start()
    {
        AudioController.PlaySoundLoop("samolet");
        SpawnHeroImage();
        SpawnBossImage();
        SpawnHero();
        SetFuelIndicator();
        lightAnim = Light.gameObject.GetComponent<Animator>();

        currentObstacle = new GameObject();
        // If training is done, play starts at once; otherwise it waits for the first swipe.
        if (C_Game_Controller.Instance.trainSkyDone)
        {
            StartGame();
        }
        else
        {
            StartTrain();
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
    }

    private void OnEnable()
    {
        // SpeadStop pauses only the timer and the hero portrait, so fuel keeps draining.
        // SpeadNormalized resumes the timer and the fuel and clears the tint.
        AHeroRoadController.SpeadStop += PauseTime;
        AHeroRoadController.GotInHole += BurnGray;

        AHeroRoadController.SpeadNormalized += ResumeTime;
        AHeroRoadController.SpeadNormalized += BurnOff;

        AHeroRoadController.EatBattary += PlusFuel;
        AHeroRoadController.EatBattary += BurnGreen;

        AHeroRoadController.SpeadNormalized += ResumeFuel;
        AHeroRoadController.GotInObsticle += MinusFuel;
        AHeroRoadController.GotInBalloon += BurnBlue;
        AHeroRoadController.GotInPlane += BurnViolet;

        AudioController.PauseTween += PauseAllTweens;
    }

    private void OnDisable()
    {
        AHeroRoadController.SpeadStop -= PauseTime;
        AHeroRoadController.GotInHole -= BurnGray;

        AHeroRoadController.SpeadNormalized -= ResumeTime;
        AHeroRoadController.SpeadNormalized -= BurnOff;

        AHeroRoadController.EatBattary -= PlusFuel;
        AHeroRoadController.EatBattary -= BurnGreen;

        AHeroRoadController.SpeadNormalized -= ResumeFuel;
        AHeroRoadController.GotInObsticle -= MinusFuel;
        AHeroRoadController.GotInBalloon -= BurnBlue;
        AHeroRoadController.GotInPlane -= BurnViolet;

        AudioController.PauseTween -= PauseAllTweens;
    }

    /// <summary>
    /// StartTrain subscribes this handler outside OnEnable, so it is removed here in case no swipe
    /// arrived before destruction.
    /// </summary>
    private void OnDestroy()
    {
        AHeroRoadController.StartSwipe -= On_StartSwipe;
    }

    /// <summary>
    /// Unsubscribes itself first, so later swipes cannot start the game again.
    /// </summary>
    private void On_StartSwipe()
    {
        AHeroRoadController.StartSwipe -= On_StartSwipe;
        C_Game_Controller.Instance.trainSkyDone = true;
        StartGame();
    }

    /// <summary>
    /// Returns the object of the first collider under the pointer, or null. Layer mask 1 limits the
    /// query to layer 0.
    /// </summary>
    private GameObject CheckPoint()
    {
        Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Collider2D[] allOverlappingColliders = Physics2D.OverlapPointAll(mousePosition, 1);
        GameObject returnedGameObject = null;
        if (allOverlappingColliders.Length > 0)
        {
            returnedGameObject = allOverlappingColliders[0].gameObject;
        }
        return returnedGameObject;
    }

    private void StartTrain()
    {
        AHeroRoadController.StartSwipe += On_StartSwipe;
        AudioController.PlaySound("hp - 51");
    }

    /// <summary>
    /// Waits one second, then plays the hero's intro phrase. After waiting the clip's length, it
    /// starts spawning every second and starts the time and fuel drains. The local delay shadows
    /// the field of the same name, leaving the field unchanged.
    /// </summary>
    private void StartGame()
    {
        string phrase;
        float delay = 0;
        AudioClip audio;

        if (C_Game_Controller.Instance.currentHero == global::Heroes.SuperHippa)
        {
            audio = LanguageAudio.GetSoundByName("hp - 52", true);
            delay = audio.length;
            phrase = "hp - 52";
        }
        else
        {
            audio = LanguageAudio.GetSoundByName("hp - 39", true);
            delay = audio.length;
            phrase = "hp - 39";
        }

        DOVirtual.DelayedCall(1.0f, () =>
        {
            AudioController.PlaySound(phrase);
            DOVirtual.DelayedCall(delay, () =>
            {
                InvokeRepeating("GenerateObstacle", 0f, 1f);
                PlayMinusTime(); PlayMinusFuel();
            });
        });
    }

    private void SpawnHero()
    {
        // Activates each hero whose object name equals the current hero's enum name. With several
        // matches the last one becomes Hero; with none, Hero stays null.
        for (int i = 0; i < Heroes.Length; i++)
        {
            if (Heroes[i].gameObject.name.Equals(C_Game_Controller.Instance.currentHero.ToString()))
            {
                Hero = Heroes[i];
                Hero.gameObject.SetActive(true);
            }
        }
    }

    private void SpawnHeroImage()
    {
        for (int i = 0; i < heroesImage.Length; i++)
        {
            if (heroesImage[i].name.Equals(C_Game_Controller.Instance.currentHero.ToString()))
            {
                HeroImage.gameObject.GetComponent<Image>().sprite = heroesImage[i];
            }
        }
    }

    private void SpawnBossImage()
    {
        for (int i = 0; i < bossesImage.Length; i++)
        {
            if (bossesImage[i].name.Equals(C_Game_Controller.Instance.currentBoss.ToString()))
            {
                BossImage.gameObject.GetComponent<Image>().sprite = bossesImage[i];
            }
        }
    }

    /// <summary>
    /// SuperHippa gets the first indicator sprite and the spider and iron heroes the second; any
    /// other hero keeps the sprite already set.
    /// </summary>
    private void SetFuelIndicator()
    {
        switch (C_Game_Controller.Instance.currentHero.ToString())
        {
            case "SuperHippa":
                fuelIndicator.sprite = indicators[0];
                break;
            case "SpiderHippa":
            case "IronHippa":
                fuelIndicator.sprite = indicators[1];
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Three of the eight keys (4, 6 and 7) name the pickup: Crystal for SuperHippa, Battary for
    /// the others. Each spawn is therefore a pickup with a chance of 3/8. Only these three hero
    /// names fill the map.
    /// </summary>
    private void InitDictionary()
    {
        if (C_Game_Controller.Instance.currentHero.ToString().Equals("SuperHippa"))
        {
            obsticles.Add(0, "Balloon");
            obsticles.Add(1, "Crow");
            obsticles.Add(2, "Eagle");
            obsticles.Add(3, "Plane");
            obsticles.Add(4, "Crystal");
            obsticles.Add(5, "Arow");
            obsticles.Add(6, "Crystal");
            obsticles.Add(7, "Crystal");
        }
        else if (C_Game_Controller.Instance.currentHero.ToString().Equals("SpiderHippa") || C_Game_Controller.Instance.currentHero.ToString().Equals("IronHippa"))
        {
            obsticles.Add(0, "Balloon");
            obsticles.Add(1, "Crow");
            obsticles.Add(2, "Eagle");
            obsticles.Add(3, "Plane");
            obsticles.Add(4, "Battary");
            obsticles.Add(5, "Arow");
            obsticles.Add(6, "Battary");
            obsticles.Add(7, "Battary");
        }
    }

    /// <summary>
    /// Random.Range with ints excludes its upper bound, so the lane is 0 to 3 and the key is 0 to
    /// 7. The loop rerolls until the lane differs from the previous spawn's; for example, after
    /// lane 2 only 0, 1 or 3 can come up.
    /// </summary>
    private void GenerateObstacle()
    {
        int pos = UnityEngine.Random.Range(0, 4);
        while (pos == lastRandObstaclePos)
        {
            pos = UnityEngine.Random.Range(0, 4);
        }
        lastRandObstaclePos = pos;
        int index = UnityEngine.Random.Range(0, 8);
        currentObstacle = PoolManager.GetObject(obsticles[index], box_poses[pos].position);
        currentObstacle.transform.parent = parent.transform;
    }

    /// <summary>
    /// Spawns the hero's pickup in a lane different from the last spawn. It is kept in savedBattary
    /// so either end path can remove it.
    /// </summary>
    private void GenerateBattary()
    {
        int pos = UnityEngine.Random.Range(0, 4);
        while (pos == lastRandObstaclePos)
        {
            pos = UnityEngine.Random.Range(0, 4);
        }
        lastRandObstaclePos = pos;
        if (C_Game_Controller.Instance.currentHero.ToString().Equals("SuperHippa"))
        {
            savedBattary = PoolManager.GetObject("Crystal", box_poses[pos].position);
        }
        else
        {
            savedBattary = PoolManager.GetObject("Battary", box_poses[pos].position);
        }
        savedBattary.transform.parent = parent.transform;
    }

    /// <summary>
    /// BurnOff keeps BurnBlue's colour at zero alpha, which hides the panel; the other Burn methods
    /// tint it at half alpha.
    /// </summary>
    private void BurnOff()
    {
        panelBurn.color = new Color(0, 170 / 255f, 1f, 0);
    }

    private void BurnViolet()
    {
        panelBurn.color = new Color(80 / 255f, 0, 150 / 255f, 0.5f);
    }

    private void BurnBlue()
    {
        panelBurn.color = new Color(0, 170 / 255f, 1f, 0.5f);
    }

    private void BurnGray()
    {
        panelBurn.color = new Color(56 / 255f, 56 / 255f, 56 / 255f, 0.5f);
    }

    private void BurnRed()
    {
        panelBurn.color = new Color(1f, 0, 0, 0.5f);
    }

    private void BurnOrange()
    {
        panelBurn.color = new Color(1f, 234 / 255f, 0, 0.5f);
    }

    private void BurnGreen()
    {
        panelBurn.color = new Color(0, 1, 0, 0.5f);
    }

    /// <summary>
    /// Called when fuel drains down to 0.2. It starts the alarm loop unless it is already playing,
    /// switches to the second fuel sprite, runs the light animation and spawns one pickup. It does
    /// nothing once fuel has run out.
    /// </summary>
    private void GoLighting()
    {
        if (!fuelIsEmpty)
        {
            if (!AudioController.IsSoundPlaying("alarm"))
            {
                AudioController.PlaySoundLoop("alarm");
            }

            Fuel.sprite = fuelColours[1];
            lightAnim.enabled = true;
            GenerateBattary();
        }
    }

    private void GoOrange()
    {
        if (!fuelIsEmpty)
        {
            Fuel.sprite = fuelColours[0];
        }
    }

    /// <summary>
    /// Besides stopping the alarm and the animation, it resets the scale and zeroes every light
    /// sprite's alpha, so no half-played frame stays visible.
    /// </summary>
    private void StopLighting()
    {
        AudioController.StopStreamPlayingByName("alarm");
        lightAnim.enabled = false;
        Light.gameObject.transform.localScale = Vector3.one;
        foreach (var sprite in lightSprites)
        {
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0f);
        }
    }

    /// <summary>
    /// Picks the stage from the current fill. At or above 0.6 it drains to 0.6 in 12 s, then to 0.2
    /// in 6 s, then to 0 in 6 s. Stage durations are fixed, so a bar at 0.8 still takes 12 s to
    /// reach 0.6. Between 0.2 and 0.6 it starts at the middle stage, below 0.2 it drains to 0 over
    /// 12 s, and at 0 it starts nothing. The last stage ends in FuelFinished.
    /// </summary>
    private void PlayMinusFuel()
    {
        if (Fuel.fillAmount > 0)
        {
            if (Fuel.fillAmount >= 0.6f)
            {
                Fuel.DOFillAmount(0.6f, 12.0f).OnComplete(() =>
                {
                    GoOrange();
                    Fuel.DOFillAmount(0.2f, 6.0f).OnComplete(() =>
                    {
                        GoLighting();
                        Fuel.DOFillAmount(0f, 6.0f).OnComplete(() =>
                        {
                            FuelFinished();
                        });
                    });
                });
            }
            else if (Fuel.fillAmount >= 0.2f && Fuel.fillAmount < 0.6f)
            {
                GoOrange();
                Fuel.DOFillAmount(0.2f, 6.0f).OnComplete(() =>
                {
                    GoLighting();
                    Fuel.DOFillAmount(0f, 6.0f).OnComplete(() =>
                    {
                        FuelFinished();
                    });
                });
            }
            else
            {
                GoLighting();
                Fuel.DOFillAmount(0f, 12.0f).OnComplete(() =>
                {
                    FuelFinished();
                });
            }
        }
    }

    private void KillTimer()
    {
        Timer.DOKill();
    }

    private void KillFuelTimer()
    {
        Fuel.DOKill();
    }

    /// <summary>
    /// Ignored once fuel has run out. Unsubscribing PauseTime and ResumeFuel keeps later speed
    /// events away from the killed tweens, and CancelInvoke stops the repeating GenerateObstacle.
    /// </summary>
    private void TimeFinished()
    {
        if (!fuelIsEmpty)
        {
            StopLighting();
            AudioController.StopStreamPlayingByName("samolet");
            comeToDestination = true;
            if (savedBattary != null)
            {
                savedBattary.GetComponent<AObsticle>().Destroy();
            }
            Hero.gameObject.GetComponent<Collider2D>().enabled = false;
            Hero.gameObject.GetComponent<AHeroRoadController>().StopMoveOnRoad();
            CancelInvoke();
            AHeroRoadController.SpeadStop -= PauseTime;
            AHeroRoadController.SpeadNormalized -= ResumeFuel;
            KillFuelTimer();
            KillTimer();
            EndSceneWhenTimeEnd();
        }
    }

    /// <summary>
    /// Ignored once time has ended. Otherwise it follows TimeFinished's steps, except that it keeps
    /// the speed subscriptions and ends through the fuel path.
    /// </summary>
    private void FuelFinished()
    {
        if (!comeToDestination)
        {
            StopLighting();
            AudioController.StopStreamPlayingByName("samolet");
            fuelIsEmpty = true;
            if (savedBattary != null)
            {
                savedBattary.GetComponent<AObsticle>().Destroy();
            }
            Hero.gameObject.GetComponent<Collider2D>().enabled = false;
            Hero.gameObject.GetComponent<AHeroRoadController>().StopMoveOnRoad();
            CancelInvoke();
            KillFuelTimer();
            KillTimer();
            EndSceneWhenFuelEnd();
        }
    }

    private void PauseTime()
    {
        Timer.DOPause();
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

    /// <summary>
    /// At full fill it only pins the bar and sprite and leaves the running drain alone. Otherwise
    /// it kills the drain, adds 0.2 (Image clamps fillAmount to 1), sets the sprite for the new
    /// level and restarts the drain. For example, 0.15 becomes 0.35, gets the first sprite, stops
    /// the warning light and drains to 0.2 over 6 s.
    /// </summary>
    private void PlusFuel()
    {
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
            else if (Fuel.fillAmount >= 0.3f && Fuel.fillAmount < 0.8f)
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

    /// <summary>
    /// A bar at or below minTimeFuel drops to 0 and ends after 3 s, and the drain tween is not
    /// killed. Otherwise the drain is killed, 0.1 is removed and the drain restarts from the new
    /// level. For example, 0.65 becomes 0.55 and resumes at the middle stage, while reaching 0 ends
    /// at once.
    /// </summary>
    private void MinusFuel()
    {
        if (!fuelIsEmpty)
        {
            if (Fuel.fillAmount <= minTimeFuel)
            {
                Fuel.fillAmount = 0;
                DOVirtual.DelayedCall(3f, () =>
                {
                    FuelFinished();
                });
            }
            else
            {
                Fuel.DOKill();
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

    /// <summary>
    /// Waits a fixed 5 s before the scene switch, whereas the fuel path waits for its voice line.
    /// </summary>
    private void EndSceneWhenTimeEnd()
    {
        C_Game_Controller.Instance.timelEnd = true;
        foreach (var obj in objectsToHide)
        {
            obj.SetActive(false);
        }

        if (TimeEnd != null)
        {
            TimeEnd.Invoke();
        }
        LoadNextLevel(5);
    }

    /// <summary>
    /// The length of the end voice line sets the delay, so the scene switches after the line has
    /// played.
    /// </summary>
    private void EndSceneWhenFuelEnd()
    {
        AudioClip audio = LanguageAudio.GetSoundByName("hp - 47", true);
        float delay = audio.length;

        AudioController.PlaySound("hp - 47");

        C_Game_Controller.Instance.fuelEnd = true;
        foreach (var obj in objectsToHide)
        {
            obj.SetActive(false);
        }
        if (FuelEnd != null)
        {
            FuelEnd.Invoke();
        }
        LoadNextLevel(delay);
    }

    /// <summary>
    /// Clears the sky flag at once, then after the delay releases the audio streams and switches to
    /// RoadMylt.
    /// </summary>
    private void LoadNextLevel(float delay)
    {
        C_Game_Controller.Instance.isSkyLevel = false;
        tw.Add(DOVirtual.DelayedCall(delay, () =>
        {
            AudioController.ReleaseStreams();
            SceneLoader.Instance.SwitchToScene(Scenes.RoadMylt, SceneLoader.TransitionMethod.Default);
        }));
    }

    /// <summary>
    /// Pauses or resumes every DOTween tween in the game, including the fuel, the timer and the
    /// delayed calls.
    /// </summary>
    private void PauseAllTweens(bool pause)
    {
        if (pause)
        {
            DOTween.PauseAll();
        }
        else
        {
            DOTween.PlayAll();
        }
    }
}
