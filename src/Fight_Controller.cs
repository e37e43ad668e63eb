/*
 * Runs one fight scene, scoring it either on the Health image's fill (0 to 1) or, for the
 * CloudMonster boss, on the x position of the weather object. OnEnable subscribes to static events
 * from bullets, bosses, monster streams and hero auras. Their handlers nudge the score in fixed
 * steps, start DOTween drains toward zero, or kill those drains. Reaching the bottom calls
 * BossWinBlock and reaching the top calls HeroWinBlock; level_finished lets only the first of
 * these that finds subscribers take effect. While the level runs, Update turns presses and
 * releases into the UserTappedEmpty and UserUp events.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Fight_Controller : MonoBehaviour {

    public Image Health;
    public GameObject BossesParent;
    public GameObject HeroesParrent;
    public GameObject Boss;
    public GameObject[] Heroes;
    public GameObject weather;
    private GameObject Hero;

    /// <summary>
    /// Static helper object created in Start and moved to the world point of every press, so Start
    /// must run before Update handles input.
    /// </summary>
    public static GameObject tapPosition;

    public delegate void CallBack();
    public static event CallBack TimeEnd;
    public static event CallBack StreamInPlayer;//поток анимации на игрока
    public static event CallBack StreamStopInPlayer;//остановка потока
    public static event CallBack UserTappedEmpty;
    public static event CallBack UserUp;
    public static event CallBack BossWin;
    public static event CallBack HeroWin;


    private float DefaultSpeed = 4.5f;//базовая скорость
    private float timeforlevel = 45;// в секундах
    private float timercurrent;
    private int timerClick;
    
    private float maxHealth = 1;//максимальное здоровье хп
    private float minHealth = 0.01f;//минимальное здоровье хп
    private float startValue = 0.5f;//начальное здоровье
    /// <summary>
    /// Set by whichever win block fires first; after that Update ignores input and neither win
    /// block acts again.
    /// </summary>
    private bool level_finished;//блокируется когда уровень заканчивается

    /// <summary>
    /// Both flags are read here but not set in this class; drains start only while a stream is
    /// active and the aura is not.
    /// </summary>
    static public bool isAuraActive = false;//временное значения активности
    static public bool isStreamActive = false;

    void Awake() {
        C_Game_Controller.Instance.isFightLevel = true;
    }
    
    void Start() {
        AudioController.Release();
        // Random.Range with ints excludes the upper bound, so the track name ends in 1, 2 or 3.
        string audioName = "Loop " + Random.Range(1, 4).ToString() + " song";
        AudioController.PlayMusic(audioName, null);
        AudioController.SetMusicVolume(0.5f);

        if(Health != null)
        {
            // The bar starts at half, so both sides need the same distance in fill terms, though
            // the steps per hit differ.
            Health.fillAmount = startValue;
        }
        tapPosition = new GameObject();
        SetBoss();
        SetHero();
    }

    void FixedUpdate() {
        
    }

    /// <summary>
    /// The events are static, so each subscription needs its matching removal in OnDisable or a
    /// disabled or destroyed controller would keep receiving them. The aura starting stops a drain
    /// and the aura ending restarts it.
    /// </summary>
    protected virtual void OnEnable()
    {
        ABullet_fight.ShotInPlayer += MinusHealth;
        ABossFight.ShotInBoss += PlusHealth;
        ABossFight.BossFailEndSpeak += DestroyAllHeroesInscene;
        ABossFight.BossWinEndSpeak += DestroyAllHeroesInscene;
        WaterMonst_fight_controller.StreamGo += PlayMinusHealth;
        SlimeMonster_fight_controller.StreamGo += PlayMinusHealth;
        SlimeMonster_fight_controller.StreamStop += StopMinusHealth;
        LavaMonster_fight_controller.StreamFireGo += PlayMinusHealth;
        LavaMonster_fight_controller.StreamFireStop += StopMinusHealth;
        WaterMonst_fight_controller.StreamStop += StopMinusHealth;
        TornadoMonster_fight_controller.StreamDustGo += PlayMinusHealth;
        TornadoMonster_fight_controller.StreamDustStop += StopMinusHealth;
        CloudMonster_fight_controller.StreamLightingGo += PlayMinusHealth;
        CloudMonster_fight_controller.StreamLightingStop += StopMinusHealth;
        AHeroFight.AuraActive += StopMinusHealth;
        AHeroFight.AuraDisactive += PlayMinusHealth;
        AHeroFight.WebInHero += PlayMinusHealthSpider;
        AHeroFight.WebFreeOutHero += StopMinusHealthSpider;
        AudioController.PauseTween += PauseAllTweens;
    }

    protected virtual void OnDisable()
    {
        ABullet_fight.ShotInPlayer -= MinusHealth;
        ABossFight.ShotInBoss -= PlusHealth;
        ABossFight.BossFailEndSpeak -= DestroyAllHeroesInscene;
        ABossFight.BossWinEndSpeak -= DestroyAllHeroesInscene;
        WaterMonst_fight_controller.StreamGo -= PlayMinusHealth;
        SlimeMonster_fight_controller.StreamGo -= PlayMinusHealth;
        SlimeMonster_fight_controller.StreamStop -= StopMinusHealth;
        WaterMonst_fight_controller.StreamStop -= StopMinusHealth;
        LavaMonster_fight_controller.StreamFireGo -= PlayMinusHealth;
        LavaMonster_fight_controller.StreamFireStop -= StopMinusHealth;
        TornadoMonster_fight_controller.StreamDustGo -= PlayMinusHealth;
        TornadoMonster_fight_controller.StreamDustStop -= StopMinusHealth;
        CloudMonster_fight_controller.StreamLightingGo -= PlayMinusHealth;
        CloudMonster_fight_controller.StreamLightingStop -= StopMinusHealth;
        AHeroFight.AuraActive -= StopMinusHealth;
        AHeroFight.AuraDisactive -= PlayMinusHealth;
        AHeroFight.WebInHero -= PlayMinusHealthSpider;
        AHeroFight.WebFreeOutHero -= StopMinusHealthSpider;
        AudioController.PauseTween -= PauseAllTweens;
    }

    /// <summary>
    /// One hit on the hero. For CloudMonster it moves the weather 1 unit left, and once x is at or
    /// below 0 the weather is parked at -10 and the boss wins; for example x = 0.8 becomes -0.2,
    /// which triggers the win.
    /// </summary>
    private void MinusHealth() {
        if (C_Game_Controller.Instance.currentBoss != Bosses.CloudMonster)
        {
            MinusHealthOldVersion();
        }
        else
        {
            if (weather.transform.position.x <= 0)
            {
                weather.transform.position = new Vector3(-10, weather.transform.position.y, weather.transform.position.z);
                BossWinBlock();
            }
            else
            {
                weather.transform.position = new Vector3(weather.transform.position.x - 1, weather.transform.position.y);
                if (weather.transform.position.x <= 0)
                {
                    weather.transform.position = new Vector3(-10, weather.transform.position.y, weather.transform.position.z);
                    BossWinBlock();
                }
            }
            
        }
    }

    /// <summary>
    /// Each hit takes 0.05, so from the starting 0.5 the tenth hit brings the fill to about 0,
    /// which is at or below minHealth, snaps it to 0 and ends the fight as a boss win.
    /// </summary>
    private void MinusHealthOldVersion()
    {
        if (Health != null)
        {
            if (Health.fillAmount <= minHealth)
            {
                Health.fillAmount = 0;
                //Boss wins
                BossWinBlock();
            }
            else
            {
                Health.fillAmount = Health.fillAmount - 0.05f;
                if (Health.fillAmount <= minHealth)
                {
                    Health.fillAmount = 0;
                    BossWinBlock();
                }
            }
        }
    }

    /// <summary>
    /// Each boss hit adds only 0.01, so from 0.5 roughly fifty hits are needed before the fill
    /// reaches maxHealth and the hero wins.
    /// </summary>
    private void PlusHealthOld()
    {
        if (Health != null)
        {
            if (Health.fillAmount >= maxHealth)
            {
                Health.fillAmount = 1;
                HeroWinBlock();
            }
            else
            {
                Health.fillAmount = Health.fillAmount + 0.01f;
                if (Health.fillAmount >= maxHealth)
                {
                    Health.fillAmount = 1;
                    HeroWinBlock();
                }
            }
        }
    }

    private void PlayMinusHealthOld()
    {
        if (Health != null && Health.fillAmount > 0.001f && isStreamActive && !isAuraActive)
        {
            if (StreamInPlayer != null) {
                StreamInPlayer();
            }
            // The duration scales with the remaining fill, so the drain rate is constant: a full
            // bar would take 20 seconds and a half bar takes 10. The OnComplete boss win fires
            // only if StopMinusHealth does not kill the tween first.
            float duration = Health.fillAmount * 20;
            Health.DOFillAmount(0, duration).OnComplete(() =>
            {
                BossWinBlock();
            });
        }
    }

    //очки повышают хп 
    private void PlusHealth() {
        if (C_Game_Controller.Instance.currentBoss != Bosses.CloudMonster)
        {
            PlusHealthOld();
        }
        else
        {
            // 23.5 is the right-hand limit; reaching it hides the weather and gives the hero the
            // win.
            if (weather.transform.position.x >= 23.5f)
            {
                weather.transform.position = new Vector3(23.5f, weather.transform.position.y, weather.transform.position.z);
                weather.gameObject.SetActive(false);
                HeroWinBlock();
            }
            else
            {
                // Each point moves the weather 0.5 right, so going from 0 to 23.5 takes 47 steps.
                weather.transform.position = new Vector3(weather.transform.position.x + 0.5f, weather.transform.position.y);
            }
        }
    }

    private void PlayMinusHealth()
    {
        if (C_Game_Controller.Instance.currentBoss != Bosses.CloudMonster)
        {
            PlayMinusHealthOld();
        }
        else
        {
            if (weather.transform.position.x > 0 && isStreamActive && !isAuraActive)
            {
                if (StreamInPlayer != null)
                {
                    StreamInPlayer();
                }
                // The duration is scaled so that the whole 0 to 23.5 range would take 40 seconds
                // at a constant speed; from x = 11.75 the move lasts 20 seconds.
                float stepVar = weather.transform.position.x * 40 / 23.5f;
                weather.transform.DOMoveX(0, stepVar, false).OnComplete(() =>
                {
                    weather.transform.position = new Vector3(-10, weather.transform.position.y, weather.transform.position.z);
                    BossWinBlock();
                });
            }
        }
    }

    private void PlayMinusHealthSpider()
    {
        if (Health != null && Health.fillAmount > 0.001f && isStreamActive && !isAuraActive)
        {
            // Same drain as PlayMinusHealthOld but slower, with 50 seconds for a full bar, and it
            // raises no StreamInPlayer event.
            float duration = Health.fillAmount * 50;
            Health.DOFillAmount(0, duration).OnComplete(() =>
            {
                BossWinBlock();
            });
        }
    }

    /// <summary>
    /// Killing the tweens on both the bar and the weather stops any running drain without
    /// completing it, so the pending boss-win callback never runs.
    /// </summary>
    private void StopMinusHealth()
    {
        if (StreamStopInPlayer != null)
        {
            StreamStopInPlayer();
        }
        if (Health != null)
        {
            Health.DOKill();
        }
        if (weather != null)
        {
            weather.transform.DOKill();
        }
    }

    /// <summary>
    /// Stops only the bar drain and raises no event, unlike StopMinusHealth.
    /// </summary>
    private void StopMinusHealthSpider()
    {
        if (Health != null)
        {
            Health.DOKill();
        }
    }

    /// <summary>
    /// With no BossWin subscribers nothing happens here, and the level is not marked finished.
    /// </summary>
    private void BossWinBlock()
    {
        if (BossWin != null && !level_finished)
        {
            UIController.Instance.ShowPlaygroundGUI(false);
            C_Game_Controller.Instance.boss_is_win = true;
            BossWin();
            level_finished = true;
        }
    }

    private void HeroWinBlock()
    {
        // Besides raising HeroWin, this counts the win and marks the level as done in the game
        // controller.
        if (HeroWin != null && !level_finished)
        {
            C_Game_Controller.Instance.countWin++;
            HeroWin();
            C_Game_Controller.Instance.hero_is_win = true;
            UIController.Instance.ShowPlaygroundGUI(false);
            level_finished = true;
            C_Game_Controller.Instance.levelIsDone = true;
        }
    }

    private void Update() {

        if (!level_finished) {
            if (Input.GetMouseButtonDown(0)) {
                GameObject tapped = CheckPoint();
                if (tapped != null)
                {
                    tapPosition.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    // The condition is true in every case except stream active with aura inactive,
                    // so empty taps are not reported during an unprotected drain. Both branches
                    // apply the same rule, whether or not CheckPoint found a collider.
                    if (!isStreamActive && !isAuraActive || isStreamActive && isAuraActive || !isStreamActive && isAuraActive)
                    {
                        if (UserTappedEmpty != null)
                        {
                            UserTappedEmpty();
                        }
                    }
                }
                else
                {
                    tapPosition.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    
                    if (!isStreamActive && !isAuraActive || isStreamActive && isAuraActive || !isStreamActive && isAuraActive)
                    {
                        if (UserTappedEmpty != null)
                        {
                            UserTappedEmpty();
                        }
                    }
                }
            }

            // The release is reported regardless of the stream and aura state.
            if (Input.GetMouseButtonUp(0))
            {
                if (UserUp != null)
                {
                    UserUp();
                }
            }
        }
    }

    private GameObject CheckPoint() {
        Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The layer mask 1 limits the check to layer 0. Only the first collider returned is used,
        // and the method returns null when nothing is under the pointer.
        Collider2D[] touchPoint = Physics2D.OverlapPointAll(mousePosition, 1);
        GameObject touched = null;
        if (touchPoint.Length>0) {
            touched = touchPoint[0].gameObject;
        }
        return touched;
    }

    private void SetHero() {
        foreach (GameObject item in Heroes) {
            // Hero objects are matched by name against the enum name of currentHero; every match
            // is activated and the last one is kept, and if none match, Hero stays unset.
            if (item.gameObject.name.Equals(C_Game_Controller.Instance.currentHero.ToString())) {
                Hero = item;
                Hero.SetActive(true);
            }
        }
    }

    private void SetBoss() {
        Boss.gameObject.SetActive(true);
    }

    //Bosses and hero destroy
    private void DestroyAllHeroesInscene() { //вызывается при победе и проигрыше
        // Runs on both boss end-speech events, so both outcomes hide the two fighters.
        Hero.gameObject.SetActive(false);
        Boss.gameObject.SetActive(false);
    }

    /// <summary>
    /// Pauses or resumes every DOTween tween, including the running drains, when AudioController
    /// raises PauseTween.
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

    private void OnTargetConnected()
    {
        BossWinBlock();
    }

    private void OnTargetNewDamage()
    {
        // Parks the weather at -10, as the CloudMonster loss path does, before declaring the boss
        // win.
        weather.transform.position = new Vector3(-10, weather.transform.position.y, weather.transform.position.z);
        BossWinBlock();
    }

    private void OnLavaTargetConnected()
    {
        BossWinBlock();
    }
}
