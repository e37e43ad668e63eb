/*
 * Keeps game state that lives across scenes: level-type flags, win flags, star statuses, the boss
 * index and tutorial or intro progress. Awake keeps the first instance as a singleton that
 * survives scene loads, and Start fills the fields from PlayerPrefs. Other code reads and writes
 * the public fields through Instance. SavePlayerPrefs recounts filled stars from starsStatuses
 * before it writes.
 */
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL;
using OBTAVEL.HundredDays;

public class C_Game_Controller : MonoBehaviour {
    /// <summary>
    /// The setter is empty, so assigning Instance has no effect; only Awake sets the backing field.
    /// </summary>
    public static C_Game_Controller Instance { get { return instance; } set { } }
    [HideInInspector]
    public bool activeStars = true;
    private static C_Game_Controller instance = null;
    public Bosses currentBoss;
    public Heroes currentHero;
    [HideInInspector]
    public List<bool> starsStatuses = new List<bool>(5);
    [HideInInspector]
    public bool isFightLevel, isRoadLevel, isSkyLevel, isRoadMylt, isAllFight, fuelEnd, timelEnd, levelIsDone;
    [HideInInspector]
    public int score;
    [HideInInspector]
    public bool boss_is_win, hero_is_win, need_final_fall, startStarBlock, firstIntroPlayed;
    [HideInInspector]
    public float allCostumesStuffLight;
    [HideInInspector]
    public int countFilledStars;
    /// <summary>
    /// Starts at 6. The IndexBoss setter checks the current value, not the new one: while indexBoss
    /// is 6 or more, a set stores 0. Example: from 6, setting 3 gives 0; a second set of 3 then
    /// stores 3.
    /// </summary>
    private int indexBoss = 6;
    [HideInInspector]
    public bool boolCheck, levelBought;
    [HideInInspector]
    public bool levelActivated;
    [HideInInspector]
    public bool trainPlaygroundDone;
    [HideInInspector]
    public bool trainRoadDone;
    [HideInInspector]
    public bool trainSkyDone;
    [HideInInspector]
    public bool trainAllFightDone;
    [HideInInspector]
    public bool trainDressUp, trainDressOff;
    [HideInInspector]
    public int countWin;
    [HideInInspector]
    public bool allFightWin;
    [HideInInspector]
    public bool myltPlay;

    /// <summary>Это свойство перемещает значение Intex босса по кругу</summary>
    [HideInInspector]
    public int IndexBoss { get { return indexBoss; } set { if (indexBoss < 6) indexBoss = value; else indexBoss = 0; } }

    private void Start()
    {
        LoadPlayerPrefs();
    }

    /// <summary>
    /// Only the first instance is kept and marked DontDestroyOnLoad. A later copy destroys just
    /// this component, and its GameObject stays in the scene.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(this);
        }
    }

    /// <summary>
    /// Clears the per-run flags and score, plus the two static Fight_Controller flags. Star
    /// statuses, the boss index and tutorial flags are left unchanged.
    /// </summary>
    public void ReloadGameController()
    {
        Fight_Controller.isAuraActive = false;
        Fight_Controller.isStreamActive = false;
        hero_is_win = false;
        isFightLevel = false;
        isRoadLevel = false;
        isRoadMylt = false;
        isSkyLevel = false;
        isAllFight = false;
        boss_is_win = false;
        need_final_fall = false;
        fuelEnd = false;
        timelEnd = false;
        score = 0;
    }

    /// <summary>
    /// Clears only the five level-type flags and leaves win and score state unchanged.
    /// </summary>
    public void ResetLevels()
    {
        isFightLevel = false;
        isRoadLevel = false;
        isRoadMylt = false;
        isSkyLevel = false;
        isAllFight = false;
    }
    public void ChangeVisualizationOfAllCostumesStuff(float light, bool stars)
    {
        allCostumesStuffLight = light;
        activeStars = stars;
    } 

    /// <summary>
    /// Appends without clearing, so calling it twice with 3 leaves six entries.
    /// </summary>
    public void AddStarStatuses(int count)
    {
        for (int i = 0; i < count; i++)
        {
            starsStatuses.Add(true);
        }
    }

    public void ClearStarStatuses()
    {
        starsStatuses.Clear();
    }

    /// <summary>
    /// Resets the state used when leaving an all-fight level: visual light goes to 0, stars are
    /// shown again and the star list is emptied.
    /// </summary>
    public void AllFightLevelPlayed()
    {
        levelIsDone = false;
        boolCheck = true;
        isAllFight = false;
        levelActivated = false;

        allCostumesStuffLight = 0f;
        activeStars = true;
        ClearStarStatuses();
    }



    #region PlayerPrefs
    /// <summary>
    /// The recount has to come first so that the saved countFilledStars matches the current list.
    /// </summary>
    public void SavePlayerPrefs()
    {
        CheckCountFilledstars();
        // Bools are stored as their ToString text, "True" or "False", which LoadPlayerPrefs
        // compares against.
        PlayerPrefs.SetString("firstIntroPlayed", firstIntroPlayed.ToString());
        PlayerPrefs.SetString("trainDressUp", trainDressUp.ToString());
        PlayerPrefs.SetString("trainDressOff", trainDressOff.ToString());
        PlayerPrefs.SetString("levelActivated", levelActivated.ToString());
        PlayerPrefs.SetString("trainPlaygroundDone", trainPlaygroundDone.ToString());
        PlayerPrefs.SetString("trainRoadDone", trainRoadDone.ToString());
        PlayerPrefs.SetString("trainSkyDone", trainSkyDone.ToString());
        // The key is "trainAllFight", not the field name; LoadPlayerPrefs reads the same key.
        PlayerPrefs.SetString("trainAllFight", trainAllFightDone.ToString());
        PlayerPrefs.SetInt("countFilledStars", countFilledStars);
        PlayerPrefs.SetInt("indexBoss", indexBoss);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// A key is applied only if it exists and holds exactly "True" or "False"; any other text
    /// leaves the field as it is.
    /// </summary>
    public void LoadPlayerPrefs()
    {
        if (PlayerPrefs.HasKey("trainDressUp"))
        {
            string isTrain = PlayerPrefs.GetString("trainDressUp");
            if (isTrain.Equals("True"))
            {
                trainDressUp = true;
            }
            if (isTrain.Equals("False"))
            {
                trainDressUp = false;
            }
        }
        if (PlayerPrefs.HasKey("trainDressOff"))
        {
            string isTrain = PlayerPrefs.GetString("trainDressOff");
            if (isTrain.Equals("True"))
            {
                trainDressOff = true;
            }
            if (isTrain.Equals("False"))
            {
                trainDressOff = false;
            }
        }
        if (PlayerPrefs.HasKey("levelActivated"))
        {
            string isLevelActivated = PlayerPrefs.GetString("levelActivated");
            if (isLevelActivated.Equals("True"))
            {
                // A saved levelActivated of True also sets firstIntroPlayed. The firstIntroPlayed
                // key is read afterward, so a saved "False" there overrides this.
                levelActivated = true;
                firstIntroPlayed = true;
            }
            if (isLevelActivated.Equals("False"))
            {
                levelActivated = false;
            }
        }
        if (PlayerPrefs.HasKey("firstIntroPlayed"))
        {
            string firstIntro = PlayerPrefs.GetString("firstIntroPlayed");
            if (firstIntro.Equals("True"))
            {
                firstIntroPlayed = true;
            }
            if (firstIntro.Equals("False"))
            {
                firstIntroPlayed = false;
            }
        }
        if (PlayerPrefs.HasKey("countFilledStars"))
        {
            countFilledStars = PlayerPrefs.GetInt("countFilledStars");
            // Appends countFilledStars true entries to whatever is already in the list, e.g. a
            // saved 3 adds three entries.
            AddStarStatuses(countFilledStars);
        }
        if (PlayerPrefs.HasKey("indexBoss"))
        {
            indexBoss = PlayerPrefs.GetInt("indexBoss");
        }
        if (PlayerPrefs.HasKey("trainPlaygroundDone"))
        {
            string isTrain = PlayerPrefs.GetString("trainPlaygroundDone");
            if (isTrain.Equals("True"))
            {
                trainPlaygroundDone = true;
            }
            if (isTrain.Equals("False"))
            {
                trainPlaygroundDone = false;
            }
        }
        if (PlayerPrefs.HasKey("trainRoadDone"))
        {
            string isTrain = PlayerPrefs.GetString("trainRoadDone");
            if (isTrain.Equals("True"))
            {
                trainRoadDone = true;
            }
            if (isTrain.Equals("False"))
            {
                trainRoadDone = false;
            }
        }
        if (PlayerPrefs.HasKey("trainSkyDone"))
        {
            string isTrain = PlayerPrefs.GetString("trainSkyDone");
            if (isTrain.Equals("True"))
            {
                trainSkyDone = true;
            }
            if (isTrain.Equals("False"))
            {
                trainSkyDone = false;
            }
        }
        if (PlayerPrefs.HasKey("trainAllFight"))
        {
            string isTrain = PlayerPrefs.GetString("trainAllFight");
            if (isTrain.Equals("True"))
            {
                trainAllFightDone = true;
            }
            if (isTrain.Equals("False"))
            {
                trainAllFightDone = false;
            }
        }
    }
    #endregion
    /// <summary>
    /// Counts the true entries in starsStatuses, e.g. [true, false, true] gives 2.
    /// </summary>
    private void CheckCountFilledstars()
    {
        countFilledStars = 0;
        foreach (bool p in starsStatuses)
        {
            if (p == true)
            {
                countFilledStars++;
            }
        }
    }
}
