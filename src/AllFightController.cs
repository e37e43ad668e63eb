/*
 * Runs the all-fight scene. After timed delays it brings in the play camera, then starts a loop
 * that moves BOSS and lights the matching colour, and finally shrinks and removes the starting
 * heroes. Both sides share a single Health bar: each boss death adds a little, each hero fall
 * takes a lot, and reaching full or empty stops all scheduled work. The round then ends with a win
 * or loss screen, a camera return and a delayed load of the intro scene. Bosses spawn on
 * C_MainBoss.CreateM using the randBos and randPos last picked by SetMainBossGame, and a one-time
 * hand hint guides the first drop while training is unfinished.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using OBTAVEL_Prototype;
using OBTAVEL_Prototype.Analytics;

public class AllFightController : MonoBehaviour
{

    public UIController UI;
    public GameObject fireworks;

    public C_MainBoss BOSS;
    public Text HeroesLife;
    public Text BossesLife;
    public Text heroesX;
    public Text bossesX;

    public Image Health;
    public List<Transform> poses;
    public List<Transform> heroPoses;
    public Hand Hand;

    public List<GameObject> heroes;

    [HideInInspector]
    public bool trainFinished;

    public delegate void CallBack();

    public static event CallBack TappedOn;
    public static event CallBack HeroesWin;
    public static event CallBack BossesWin;
    public static event CallBack ScoreDownHero;
    public static event CallBack ScoreDownBoss;
    public static event CallBack MoveCam;

    public delegate void CallBack2(Vector3 pos);

    public static event CallBack2 MoveCamBack;

    public static event CallBack DestroyAllBoss;

    public static event CallBack ReturnHero;

    private int BossHealth = 10;
    private int HeroHealth = 5;
    private Dictionary<int, int> pausePoses;
    private GameObject boss;
    private int countCilledBosses;
    public GameObject[] bosses;
    public GameObject[] colours;

    private static AllFightController instance = null;

    private Transform pos1;
    private Transform pos2;
    private GameObject obj1;
    private GameObject obj2;

    //MEM
    private int RandPosMem;
    private int RandBosMem;
    //RANDS
    private int randPos;
    private int randBos;

    private string tagHero;
    private string tagBoss;

    private bool canMoveBoss = true;
    private bool hand = true;
    private Tween bossLoop;

    public static AllFightController Instance
    {
        get { return instance; }
        set { }
    }

    void Awake()
    {
        C_Game_Controller.Instance.isAllFight = true;
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // DestroyImmediate(this) removes only this component, leaving its GameObject in place,
            // so only the first instance stays registered.
            DestroyImmediate(this);
        }
    }

    // Use this for initialization
    void Start()
    {
        pausePoses = new Dictionary<int, int>();

        AudioController.Release();
        // background audio
        string snd = "Loop " + UnityEngine.Random.Range(1, 4).ToString() + " song";
        // Random.Range(1, 4) on ints excludes 4, so the track is one of three loops.
        AudioController.PlayMusic(snd, null);
        AudioController.SetMusicVolume(0.5f);
        GameSettings.SetMusicVol(0.5f);


        StartGame();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The timeline from scene start is: the camera moves at 14 s, the boss loop starts at 16 s and
    /// the heroes vanish at 19 s. All three use Invoke, so CancelAllInvoke drops any that are still
    /// pending.
    /// </summary>
    void StartGame()
    {
        // move camera in start position
        Invoke("MoveCameraInStart", 14f);

        Invoke("SetMainBossGame", 16f);

        Invoke("HideHeroes", 19);
    }

    void OnEnable()
    {
        // pull heal bar if boss die          
        AAllFightBossController.BossDeath += PlusHealth;
        // minus heal bar if hero falls
        AHeroFight.HeroFall += MinusHealthn;
        // generating boss
        C_MainBoss.CreateM += GenerateBoses;

        AAllFightBossController.ShootInBoss += CheckScalledColoursOff;
        GoToSceneButton.GoToIntroPressed += StopDotweenAction;
    }

    void OnDisable()
    {
        AAllFightBossController.BossDeath -= PlusHealth;
        AHeroFight.HeroFall -= MinusHealthn;
        C_MainBoss.CreateM -= GenerateBoses;
        AAllFightBossController.ShootInBoss -= CheckScalledColoursOff;
        GoToSceneButton.GoToIntroPressed -= StopDotweenAction;
    }

    void OnDestroy()
    {
        // HandOff is subscribed in GenerateBoses rather than in OnEnable, so it is removed here in
        // case the hint was never completed.
        DropPesonResiverAllFight.StandInPosition -= HandOff;
    }

    /// <summary>
    /// Starts scaling the colour that matches the boss type just chosen in SetMainBossGame.
    /// </summary>
    void CheckScalledColours()
    {
        if (colours[randBos].gameObject.GetComponent<ColourController>())
        {
            colours[randBos].gameObject.GetComponent<ColourController>().startTimerScale = true;
        }
    }

    /// <summary>
    /// colours is indexed by the index field of the boss that was hit.
    /// </summary>
    void CheckScalledColoursOff(int index)
    {
        if (colours[index].gameObject.GetComponent<ColourController>())
        {
            colours[index].gameObject.GetComponent<ColourController>().StopScale();
        }
    }

    void AllColoursOff()
    {
        for (int i = 0; i < colours.Length; i++)
        {
            colours[i].gameObject.GetComponent<ColourController>().StopScale();
        }
    }

    void SwitchObj(GameObject obj1, GameObject obj2)
    {
        Vector3 temp = obj1.transform.position;
        obj1.transform.position = obj2.transform.position;
        obj2.transform.position = temp;
    }

    GameObject CheckPoint()
    {
        Vector3 mPos = Input.mousePosition;
        Vector2 rayPos = Camera.main.ScreenToWorldPoint(mPos);

        // The mask 1 << 17 limits the test to physics layer 17; when several colliders overlap the
        // point the first returned is used, and null comes back when none do.
        Collider2D[] col = Physics2D.OverlapPointAll(rayPos, 1 << 17);
        GameObject col2 = null;
        if (col.Length > 0)
        {
            col2 = col[0].gameObject;
        }
        return col2;
    }

    /// <summary>
    /// Spawns the prefab chosen by randBos at poses[randPos] and tells the drop receiver at the
    /// same index which tag is ahead of it. The hint is set up at most once per controller, because
    /// hand is cleared, and only while training is unfinished.
    /// </summary>
    void GenerateBoses()
    {
        if (poses.Count > 0)
        {
            boss = Instantiate(bosses[randBos]);
            boss.transform.position = poses[randPos].position;
            heroPoses[randPos].gameObject.GetComponent<DropPesonResiverAllFight>().bossAhead = boss.tag;
            if (hand && !C_Game_Controller.Instance.trainAllFightDone)
            {
                DropPesonResiverAllFight.StandInPosition += HandOff;
                hand = false;
                Invoke("StartHand", 2);
                tagBoss = boss.tag;
            }
        }
    }

    /// <summary>
    /// Shows the hint on the active colour and moves it between the hero position facing the new
    /// boss and that colour.
    /// </summary>
    void StartHand()
    {
        AudioController.PlaySound("hp - 57");
        Vector3 colourPos = colours[randBos].gameObject.GetComponent<Transform>().position;
        Hand.Show(colourPos);
        Hand.Move(heroPoses[randPos].position, colourPos);
    }

    /// <summary>
    /// Runs when a hero is dropped into position. It marks training done, unsubscribes so it runs
    /// only once, hides the hint, and plays an extra sound when the dropped hero's tag differs from
    /// the boss's tag.
    /// </summary>
    void HandOff(string name)
    {
        C_Game_Controller.Instance.trainAllFightDone = true;
        trainFinished = true;
        tagHero = name;
        DropPesonResiverAllFight.StandInPosition -= HandOff;
        Hand.StopMove();
        Hand.Hide();
        if (tagBoss != tagHero)
        {
            AudioController.PlaySound("hp - 58");
        }
    }

    /// <summary>
    /// Each fall removes 0.3: a full bar goes 1.0 → 0.7 → 0.4 → 0.1, and the fourth fall is clamped
    /// to 0 and ends the game on that same call through the inner check. The outer branch covers a
    /// fall that arrives when the bar is already empty.
    /// </summary>
    void MinusHealthn()
    {
        if (Health.fillAmount <= 0f)
        {
            Health.fillAmount = 0f;
            // Game Over 
            CancelAllInvoke();
            // Scheduled after CancelAllInvoke, because CancelInvoke removes every pending Invoke
            // on this behaviour, this one included.
            Invoke("GoFallScene", 1f);
        }
        else
        {
            Health.fillAmount -= 0.3f;
            if (Health.fillAmount <= 0f)
            {
                Health.fillAmount = 0f;
                // Game Over 
                CancelAllInvoke();
                Invoke("GoFallScene", 1f);
            }
        }
    }

    /// <summary>
    /// Each boss death adds 0.02. The win is triggered by a death that arrives while the bar is
    /// already at 1, not by the one that fills it.
    /// </summary>
    void PlusHealth()
    {
        if (Health.fillAmount >= 1f)
        {
            Health.fillAmount = 1f;
            // You WIN!
            CancelAllInvoke();
            Invoke("GoWinScene", 1f);
        }
        else
        {
            Health.fillAmount += 0.02f;
        }
    }

    /// <summary>
    /// Picks a new boss type and position, then calls SetBOSSInPos for that position moveCount
    /// times: once at once, then moveCount - 1 more times at 1.5 s intervals, re-lighting the
    /// colour each time. When the loop ends it schedules itself again after 1 s. Example: moveCount
    /// 5 gives moves at 0, 1.5, 3, 4.5 and 6 s, with the next round at about 7 s.
    /// </summary>
    void SetMainBossGame()
    {
        if (poses.Count > 0)
        {
            // random     
            do
            {
                // Random.Range(0, 5) yields 0..4, and the loop rejects a repeat of the previous
                // type; since RandBosMem starts at 0, the first pick is never 0.
                randBos = Random.Range(0, 5);
            }
            while (randBos == RandBosMem);
            RandBosMem = randBos;

            // when 2 positions are paused
            if (pausePoses != null && pausePoses.Count == 2)
            {
                // With exactly two positions paused, the pick only has to be unpaused, so the
                // previous position may repeat and RandPosMem stays as it is.
                do
                {
                    randPos = Random.Range(0, poses.Count);
                }
                while (pausePoses.ContainsKey(randPos));
            }

            // when more than 2 positions are paused
            if (pausePoses != null && pausePoses.Count > 2)
            {
                // With more than two positions paused the round ends here, and no move or next
                // round is scheduled.
                return;
            }
            // when less than 2 positions are paused
            if (pausePoses != null && pausePoses.Count < 2)
            {
                // With fewer than two paused, the position must be unpaused and also differ from
                // the previous one.
                do
                {
                    randPos = Random.Range(0, poses.Count);
                }
                while (randPos == RandPosMem || pausePoses.ContainsKey(randPos));
                RandPosMem = randPos;
            }
        }
        // Random.Range(4, 6) on ints gives 4 or 5 moves.
        int moveCount = Random.Range(4, 6);


        SetBOSSInPos(randPos);
        CheckScalledColours();

        // The final true makes the delay ignore Time.timeScale. The tween is kept in bossLoop so
        // CancelAllInvoke can kill it, and a killed loop never reaches OnComplete.
        bossLoop = DOVirtual.DelayedCall(1.5f,
                               () =>
                               {
                                   SetBOSSInPos(randPos);
                                   CheckScalledColours();
                               },
                               true).SetLoops(moveCount - 1)
                                     .OnComplete(() => { Invoke("SetMainBossGame", 1); });
    }

    /// <summary>
    /// Moves only while canMoveBoss holds. Positions 0 and 2 use the "At" animation and 1 uses
    /// "At3"; any other index moves without changing the animation.
    /// </summary>
    void SetBOSSInPos(int indexPos)
    {
        if (canMoveBoss == true)
        {
            BOSS.MoveTo(indexPos);
            switch (indexPos)
            {
                case 0:
                    {
                        BOSS.SetAnim("At");
                        break;
                    }

                case 1:
                    {
                        BOSS.SetAnim("At3");
                        break;
                    }

                case 2:
                    {
                        BOSS.SetAnim("At");
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Later entries shift down one index, while stored indices such as pausePoses keys and
    /// RandPosMem are kept as they are.
    /// </summary>
    public void RemovePos(int index)
    {
        poses.RemoveAt(index);
    }

    /// <summary>
    /// Pausing the same index twice is ignored; the index serves as both key and value.
    /// </summary>
    public void AddPossInPause(int index)
    {
        if (!pausePoses.ContainsKey(index))
        {
            pausePoses.Add(index, index);
        }
    }

    /// <summary>
    /// Removing an index that is not paused does nothing.
    /// </summary>
    public void DeletePossInPause(int index)
    {
        pausePoses.Remove(index);
    }

    void MoveCameraInStart()
    {
        UI.ShowPlaygroundGUI(true);

        //--------
        if (MoveCam != null)
        {
            MoveCam();
        }
        //--------
    }

    void MoveCameraBack()
    {
        //--------      
        if (MoveCamBack != null)
        {
            MoveCamBack(BOSS.transform.position);
        }
        //--------
    }

    /// <summary>
    /// Win sequence: switch off the colours, clear bosses and heroes, record the result, then show
    /// a random family, the win screen and fireworks. At 7 s it plays the win clip, hides the
    /// family, raises HeroesWin, returns the camera and loads the intro after the clip's length.
    /// </summary>
    void GoWinScene()
    {
        AllColoursOff();
        if (DestroyAllBoss != null)
        {
            DestroyAllBoss();
        }
        if (ReturnHero != null)
        {
            ReturnHero();
        }
        C_Game_Controller.Instance.AllFightLevelPlayed();
        C_Game_Controller.Instance.allFightWin = true;

        string winsnd = "hp - 59";
        GameObject Family =
            GD.Instance.GetFamily(OBTAVEL_Prototype.Utils.GetRandomEnum<GD.Animal>());
        Family.transform.position = Vector3.zero;

        UI.ShowPlaygroundGUI(false);
        UI.ShowWinScreen(true);
        fireworks.SetActive(true);

        // The fireworks sound plays now, and through two loops of a 3 s delay it plays again at 3
        // s and 6 s.
        AudioController.PlaySound("fireworks");

        // repeating fireworks sound
        DOVirtual.DelayedCall(3, 
                              () => AudioController.PlaySound("fireworks"), 
                              true)
                 .SetLoops(2);

        // The clip is looked up for its length, which sets the delay before the intro loads.
        DOVirtual.DelayedCall(7, () =>
        {
            // calculation of sound's length
            AudioClip sn = LanguageAudio.GetSoundByName(winsnd, true);
            AudioController.PlaySound(winsnd);
            Family.SetActive(false);

            if (HeroesWin != null)
            {
                HeroesWin();
            }
            MoveCameraBack();
            if (DestroyAllBoss != null)
            {
                DestroyAllBoss();
            }
            if (ReturnHero != null)
            {
                ReturnHero();
            }

            // return to intro
            DelayedLoadIntro(sn.length);

        }, true);

    }

    /// <summary>
    /// Loss sequence: the same cleanup and result recording with allFightWin false, then BossesWin
    /// is raised at once and the loss screen is shown. The camera returns, and the intro loads
    /// after a fixed 10 s.
    /// </summary>
    void GoFallScene()
    {
        AllColoursOff();
        if (DestroyAllBoss != null)
        {
            DestroyAllBoss();
        }
        if (ReturnHero != null)
        {
            ReturnHero();
        }

        C_Game_Controller.Instance.AllFightLevelPlayed();
        C_Game_Controller.Instance.allFightWin = false;
        if (BossesWin != null)
        {
            BossesWin();
        }

        string snd = "hp - 60";
        AudioController.PlaySound(snd);

        UI.ShowPlaygroundGUI(false);
        UI.ShowFallScreen(true);

        if (DestroyAllBoss != null)
        {
            DestroyAllBoss();
        }
        if (ReturnHero != null)
        {
            ReturnHero();
        }

        MoveCameraBack();

        DelayedLoadIntro(10);
    }

    void DelayedLoadIntro(float delay)
    {
        // The true flag runs the delay on unscaled time.
        DOVirtual.DelayedCall(delay, () =>
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Intro);
        }, true);
    }

    /// <summary>
    /// canMoveBoss blocks SetBOSSInPos even if a move callback still fires. CancelInvoke drops
    /// every pending Invoke on this behaviour, including the next SetMainBossGame and the start
    /// timeline.
    /// </summary>
    void CancelAllInvoke()
    {
        canMoveBoss = false;
        CancelInvoke();
        if (bossLoop != null)
            bossLoop.Kill();
    }

    void StopDotweenAction()
    {
        // DOTween.Clear removes every tween in the game, not only this controller's, so pending
        // delayed calls such as the intro load are dropped too.
        DOTween.Clear(false);
    }

    /// <summary>
    /// Heroes shrink to zero over 1 s. At 1.1 s, once the shrink has finished, the colour colliders
    /// are enabled and the heroes destroyed.
    /// </summary>
    void HideHeroes()
    {
        for (int i = 0; i < heroes.Count; i++)
        {
            heroes[i].transform.DOScale(0, 1).SetEase(Ease.InOutQuint);
        }
        DOVirtual.DelayedCall(1.1f, () =>
        {
            ActivateColours();
            for (int i = 0; i < heroes.Count; i++)
            {
                Destroy(heroes[i]);
            }
        }, true);
    }

    void ActivateColours()
    {       
        for (int i = 0; i < colours.Length; i++)
        {
            colours[i].gameObject.GetComponent<Collider2D>().enabled = true;
        }
    }
}
