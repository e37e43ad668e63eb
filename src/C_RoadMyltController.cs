/*
 * Plays a scripted road scene between a running hero and a boss, then loads the arena scene for
 * that boss. Start picks the hero and boss from the serialized arrays by matching object names to
 * the game controller's current selections. It then queues a chain of DOTween delayed calls,
 * choosing the chain by whether the fuel or the time flag is set. Each chain runs and attacks with
 * the hero, shows the boss, raises MoveToRoad with the boss position and calls LoadNextLevel.
 * Static events from other components can clear every tween, or pause and resume them, and this
 * controller listens to them only while enabled.
 */
using OBTAVEL_Prototype;
using UnityEngine;
using DG.Tweening;

public class C_RoadMyltController : MonoBehaviour
{
    #region EventHandler
    /// <summary>
    /// MoveToRoad is raised with the boss's world position right before LoadNextLevel in every
    /// chain; callers null-check it because it has no subscribers until someone attaches.
    /// </summary>
    public delegate void CallBackMoveToroad(Vector3 pos);
    public static event CallBackMoveToroad MoveToRoad;
    #endregion
    #region Uno
    /// <summary>
    /// Entries are matched by exact, case-sensitive GameObject name against currentHero.ToString(),
    /// so each name must equal an enum member name; this field shadows the enum type, which is why
    /// the switches write global::Heroes.
    /// </summary>
    public GameObject[] Heroes;
    /// <summary>
    /// Matched like Heroes, but the selected boss is only stored here and stays inactive until
    /// ShowBoss or ShowBossInPos runs.
    /// </summary>
    public GameObject[] Bosses;
    public GameObject bossParent;
    private GameObject Hero;
    private GameObject Boss;
    /// <summary>
    /// Holds the length of the clip played in LoadNextLevel, so the scene switch waits until that
    /// clip has had time to finish.
    /// </summary>
    private float delay;
    #endregion
    #region Methods
    void Awake()
    {
        // Awake runs before any Start in the loaded scene, so other scripts' Start methods already
        // see isRoadMylt as true.
        C_Game_Controller.Instance.isRoadMylt = true;
    }
    void Start()
    {
        // If no clip is returned, clip.length throws here and none of the spawning or the action
        // chain runs.
        AudioClip clip = LanguageAudio.GetSoundByName("hp - 48", true);
        delay = clip.length;
        // SpawnHero and SpawnBoss must run before Action, because every queued callback
        // dereferences Hero and Boss.
        SpawnHero();
        SpawnBoss();
        Action();
    }
    void Update()
    {
    }
    private void OnEnable()
    {
        GoToSceneButton.GoToIntroPressed += StopDotweenAction;
        AudioController.PauseTween += PauseAllTweens;
    }
    private void OnDisable()
    {
        GoToSceneButton.GoToIntroPressed -= StopDotweenAction;
        AudioController.PauseTween -= PauseAllTweens;
    }
    private void SpawnHero()
    {
        foreach (GameObject h in Heroes)
        {
            // If no entry matches, Hero stays null and the first Run or Atack call throws; if
            // several match, all of them are activated and the last one is kept.
            if (h.gameObject.name.Equals(C_Game_Controller.Instance.currentHero.ToString()))
            {
                Hero = h;
                Hero.SetActive(true);
            }
        }
    }
    private void SpawnBoss()
    {
        foreach (GameObject b in Bosses)
        {
            if (b.gameObject.name.Equals(C_Game_Controller.Instance.currentBoss.ToString()))
            {
                Boss = b;
            }
        }
    }
    /// <summary>
    /// curren fuel and now time end
    /// </summary>
    private void ShowBoss()
    {
        Boss.SetActive(true);
        // Passing true keeps the boss at its current world position while it is reparented.
        Boss.transform.SetParent(bossParent.transform, true);
    }
    /// <summary>
    /// curren time and now time end
    /// </summary>
    private void ShowBossInPos()
    {
        Boss.SetActive(true);
        Boss.transform.SetParent(bossParent.transform);
        // The parent change keeps world position, so this fixed point (z becomes 0 from the
        // Vector2) is what actually places the boss.
        Boss.transform.position = new Vector2(17.9f, -0.2f);
        PlaygroundController.Instance.SpeadSlowForRoadMylt();
    }
    private void Run()
    {
        // The playground is stopped before the hero starts running, so both happen in the same
        // frame.
        PlaygroundController.Instance.StopForRoadMylt();
        Hero.gameObject.GetComponent<AHeroRoadController>().Run();
    }
    private void StopRun()
    {
        Hero.gameObject.GetComponent<AHeroRoadController>().Atack();
    }
    private void RunDubler()
    {
        // The hero receives bossParent's transform as an argument for its RunDubler.
        Hero.gameObject.GetComponent<AHeroRoadController>().RunDubler(bossParent.transform);
    }
    private void StopRunDubler()
    {
        Hero.gameObject.GetComponent<AHeroRoadController>().AtackDubler();
    }
    private void Atack()
    {
        Hero.gameObject.GetComponent<AHeroRoadController>().Atack();
    }
    /// <summary>
    /// fuelEnd is checked first, so it wins if both flags are set; with neither flag or an unlisted
    /// hero nothing is queued and no scene switch happens. Fuel timeline for SuperHippa: Run at 0
    /// s, boss shown at 5 s, finish at 8 s. SpiderHippa and IronHippa: Run at 1 s, RunDubler at 2
    /// s, boss at 7 s, finish at 10 s. Time timeline: boss placed at 0 s, Run at 4 s, Atack and
    /// finish at 5 s.
    /// </summary>
    private void Action()
    {
        // current fuel and now time end
        if (C_Game_Controller.Instance.fuelEnd)
        {
            switch (C_Game_Controller.Instance.currentHero)
            {
                case global::Heroes.SuperHippa:
                    Run();
                    DOVirtual.DelayedCall(5, () =>
                    {
                        ShowBoss();
                        DOVirtual.DelayedCall(3, () =>
                        {
                            StopRun();
                            // The event fires after the attack call and before loading starts, so
                            // listeners get the boss position at that moment.
                            if (MoveToRoad != null)
                            {
                                MoveToRoad(Boss.transform.position);
                            }
                            LoadNextLevel();
                        });
                    });
                    break;
                case global::Heroes.SpiderHippa:
                    DOVirtual.DelayedCall(1, () =>
                    {
                        Run();
                        DOVirtual.DelayedCall(1, () =>
                        {
                            RunDubler();
                            DOVirtual.DelayedCall(5, () =>
                            {
                                ShowBoss();
                                DOVirtual.DelayedCall(3, () =>
                                {
                                    StopRunDubler();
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
                case global::Heroes.IronHippa:
                    DOVirtual.DelayedCall(1, () =>
                    {
                        Run();
                        DOVirtual.DelayedCall(1, () =>
                        {
                            RunDubler();
                            DOVirtual.DelayedCall(5, () =>
                            {
                                ShowBoss();
                                DOVirtual.DelayedCall(3, () =>
                                {
                                    StopRunDubler();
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
        // current time end
        else if (C_Game_Controller.Instance.timelEnd)
        {
            switch (C_Game_Controller.Instance.currentHero)
            {
                case global::Heroes.SuperHippa:
                    ShowBossInPos();
                    DOVirtual.DelayedCall(4, () =>
                    {
                        Run();
                        DOVirtual.DelayedCall(1f, () =>
                        {
                            Atack();
                            if (MoveToRoad != null)
                            {
                                MoveToRoad(Boss.transform.position);
                            }
                            LoadNextLevel();
                        });
                    });
                    break;
                case global::Heroes.SpiderHippa:
                    ShowBossInPos();
                    DOVirtual.DelayedCall(4, () =>
                    {
                        Run();
                        DOVirtual.DelayedCall(1f, () =>
                        {
                            Atack();
                            if (MoveToRoad != null)
                            {
                                MoveToRoad(Boss.transform.position);
                            }
                            LoadNextLevel();
                        });
                    });
                    break;
                case global::Heroes.IronHippa:
                    ShowBossInPos();
                    DOVirtual.DelayedCall(4, () =>
                    {
                        Run();
                        DOVirtual.DelayedCall(1f, () =>
                        {
                            Atack();
                            if (MoveToRoad != null)
                            {
                                MoveToRoad(Boss.transform.position);
                            }
                            LoadNextLevel();
                        });
                    });
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Clears isRoadMylt at once, plays the clip measured in Start, then after delay seconds
    /// releases audio streams and switches to the arena that matches currentBoss; a boss outside
    /// the listed cases loads nothing.
    /// </summary>
    private void LoadNextLevel()
    {
        C_Game_Controller.Instance.isRoadMylt = false;
        AudioController.PlaySound("hp - 48");
        // This wait is itself a DOTween tween, so DOTween.Clear in StopDotweenAction cancels the
        // scene switch, and PauseAll holds it.
        DOVirtual.DelayedCall(delay, () =>
        {
            AudioController.ReleaseStreams();
            switch (C_Game_Controller.Instance.currentBoss)
            {
                case global::Bosses.LavaMonster:
                    SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.PlayGround_Meteor);
                    break;
                case global::Bosses.WaterMonster:
                    SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.PlayGround_Water);
                    break;
                case global::Bosses.SpiderMonster:
                    SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.PlayGround_Spiders);
                    break;
                case global::Bosses.TornadoMonster:
                    SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.PlayGround_Tornado);
                    break;
                case global::Bosses.CloudMonster:
                    SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.PlayGround_Cloud);
                    break;
                case global::Bosses.SlimeMonster:
                    SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.Playground_Slime);
                    break;
                case global::Bosses.FlowerMonster:
                    SceneLoader.Instance.SwitchToScene(OBTAVEL_Prototype.Scenes.Playground_Flower);
                    break;
                default:
                    break;
            }
        });
    }
    private void StopDotweenAction()
    {
        // DOTween.Clear kills every tween in the app, not only this controller's, which drops any
        // step of the chain still pending.
        DOTween.Clear();
    }
    private void PauseAllTweens(bool pause)
    {
        // PauseAll and PlayAll act on all tweens globally; a paused delayed call resumes with its
        // remaining time, so the chain's spacing is kept.
        if (pause)
        {
            DOTween.PauseAll();
        }
        else
        {
            DOTween.PlayAll();
        }
    }
    #endregion
}
