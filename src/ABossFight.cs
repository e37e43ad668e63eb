/*
 * Drives a boss in a fight: it listens to static fight and hero events, reacts when hero attacks
 * hit it, and plays the spoken endings. Fight_Controller.HeroWin runs StopAllInvoke and then
 * Death, and BossWin runs StopAllInvoke and then WinSpeak, since multicast handlers run in the
 * order they were added. AHeroFight's CanCreateBulletFalse and CanCreateBulletTrue flip
 * canCreateBullet, which subclasses check before firing. Each ending chains DOTween delayed calls
 * timed by the voice clip lengths and finishes by raising BossFailEndSpeak or BossWinEndSpeak.
 * GoBullet is empty here, so subclasses supply the firing.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using OBTAVEL_Prototype;

public class ABossFight : MonoBehaviour
{
    public delegate void Callback();

    private GameObject SmallBoss; 
    /// <summary>
    /// Raised once for each collision with a hero attack tag, and only when it has at least one
    /// subscriber.
    /// </summary>
    public static event Callback ShotInBoss;
    public static event Callback BossFailEndSpeak;
    public static event Callback BossWinEndSpeak;

    public GameObject PrefabBulletName1;
    public GameObject PrefabBulletName2;
    public Animator BossAnim;
    public Transform start_pos;
    /// <summary>
    /// Cleared while the hero is webbed or tied and at the start of PlayDeath, and set again when
    /// the hero is freed.
    /// </summary>
    public bool canCreateBullet = true;
    public bool canCreateCloudSmall = true;

    private AnimatorClipInfo[] clInf;
    private AnimationClip clip;
    private Animator smallBossAnim;
    private Rigidbody2D rb;
    /// <summary>
    /// Total talk time in seconds, used as the delay before the ending. When a clip is missing it
    /// keeps its last value, which is 0 on first use.
    /// </summary>
    private float speak_duration;

    private void Awake()
    {
       
    }

    /// <summary>
    /// Static events hold a reference to each handler, so every subscription added here is removed
    /// in OnDisable to stop a disabled boss from reacting.
    /// </summary>
    protected virtual void OnEnable()
    {
        Fight_Controller.HeroWin += StopAllInvoke;
        Fight_Controller.HeroWin += Death;

        Fight_Controller.BossWin += StopAllInvoke;
        Fight_Controller.BossWin += WinSpeak;

        AHeroFight.CanCreateBulletFalse += ChangeCreatePossibilityFalse;
        AHeroFight.CanCreateBulletTrue += ChangeCreatePossibilityTrue;
    }

    protected virtual void OnDisable()
    {
        Fight_Controller.HeroWin -= StopAllInvoke;
        Fight_Controller.HeroWin -= Death;

        Fight_Controller.BossWin -= StopAllInvoke;
        Fight_Controller.BossWin -= WinSpeak;

        AHeroFight.CanCreateBulletFalse -= ChangeCreatePossibilityFalse;
        AHeroFight.CanCreateBulletTrue -= ChangeCreatePossibilityTrue;
    }

    private void ChangeCreatePossibilityFalse()
    {
        canCreateBullet = false;
    }

    private void ChangeCreatePossibilityTrue()
    {
        canCreateBullet = true;
    }

    public virtual void GoBullet()
    {
       
    }

    public virtual void OnCollisionEnter2D(Collision2D collision)
    {
        // The sound is skipped while one is still playing, so rapid hits do not stack copies.
        if(AudioController.IsSoundPlaying("shot") == false)
            AudioController.PlaySound("shot");
        PoolManager.GetObject("SparksExplosionBigger", collision.gameObject.transform.position);
        CheckCollision(collision.gameObject.tag);
    }

    public virtual void CheckCollision(string obj)
    {
        // Vibrates on every collision, but only the five hero attack tags below count as a hit on
        // the boss.
        Vibration.Vibrate(30L);
        if (obj.Equals("Mouses") || obj.Equals("Scream") || obj.Equals("Fire") || obj.Equals("Web") || obj.Equals("Liser"))
        {
            print(obj);
            if (ShotInBoss != null)
            {
                ShotInBoss();
                // The Nedovolen trigger fires only when ShotInBoss has a subscriber and the
                // object's name starts with Water.
                if (gameObject.name.StartsWith("Water"))
                {
                    BossAnim.SetTrigger("Nedovolen");
                }
            }
        }
    }

    public virtual void Death()
    {
        PlayDeath();
    }

    public virtual void WinSpeak()
    {
        StopAllInvoke();
        // KillAll stops every running tween, not only this boss's, before the win speech starts.
        DOTween.KillAll();
        // With the collider off, no further hits register during the speech.
        gameObject.GetComponent<Collider2D>().enabled = false;
        BossAnim.SetTrigger("Speak");
        AudioClip sound = LanguageAudio.GetSoundByName("b-4",true);
        if (sound != null)
        {
            AudioController.PlaySound("b-4");
            AudioController.SetMusicVolume(0f);
        }

        // With no clip the ending runs at once; with a clip it waits the clip's length, then
        // restores the music to 0.5 and raises BossWinEndSpeak.
        DOVirtual.DelayedCall(sound != null ? sound.length : 0f,
            (() =>
            {
                BossAnim.SetBool("SpeakStop", true);
                AudioController.SetMusicVolume(0.5f);
                if(BossWinEndSpeak != null)
                    BossWinEndSpeak();
            }),true);
    }

    private void PlayDeath()
    {
        canCreateBullet = false;
        BossAnim.SetTrigger("Speak");
        AudioClip sound1 = LanguageAudio.GetSoundByName("b-1",true);
        AudioClip sound2 = LanguageAudio.GetSoundByName("b-3",true);
        if (sound1 != null && sound2 != null)
        {
            // The speech is b-1, a 0.7 s gap, then b-3. For a 2 s b-1 and a 1.5 s b-3, b-3 starts
            // at 2.7 s, speak_duration is 4.2 s, and BossFailEndSpeak follows 2 s later at 6.2 s.
            speak_duration = sound1.length + sound2.length+0.7f;
            AudioController.PlaySound("b-1");
            AudioController.SetMusicVolume(0f);

            DOVirtual.DelayedCall(sound1.length + 0.7f,
            (() =>
            {
                AudioController.PlaySound("b-3");
            }), true);
        }

        DOVirtual.DelayedCall(speak_duration, 
            (() =>
            {
                BossAnim.SetBool("SpeakStop", true);
                AudioController.SetMusicVolume(0.5f);
                BossAnim.SetTrigger("GoEnd");
                // Go is called on the Lava or Flower controller only if that component sits on the
                // animator's object.
                if (BossAnim.GetComponent<LavaMonster_fight_controller>())
                {
                    BossAnim.GetComponent<LavaMonster_fight_controller>().Go();
                }
                if (BossAnim.GetComponent<FlowerMonster_fight_controller>())
                {
                    BossAnim.GetComponent<FlowerMonster_fight_controller>().Go();
                }
                DOVirtual.DelayedCall(2f, (() => { if(BossFailEndSpeak != null) BossFailEndSpeak(); }),true);
            }), true);
    }

    public virtual void ShowSmallBoss()
    {
        // The pool key is the name of the current boss enum value, so the pool needs an entry with
        // exactly that name.
        SmallBoss = PoolManager.GetObject(C_Game_Controller.Instance.currentBoss.ToString(), gameObject.transform.position);
        SmallBoss.transform.DOPunchScale(new Vector3(0.5f, 0.5f),3f,10,1f);
        smallBossAnim = SmallBoss.gameObject.GetComponent<Animator>();
        smallBossAnim.SetTrigger("Speak");

        AudioClip sound1 = LanguageAudio.GetSoundByName("b-1",true);
        AudioClip sound2 = LanguageAudio.GetSoundByName("b-3", true);
        if (sound1 != null && sound2 != null)
        {
            speak_duration = sound1.length+sound2.length+0.7f;
            AudioController.PlaySound("b-1");
            DOVirtual.DelayedCall(sound1.length+0.7f,
            (() =>
                {
                    AudioController.PlaySound("b-3");
                }),true);
        }

        // Same timing as PlayDeath, but it drives the small boss's animator and leaves the music
        // volume alone.
        DOVirtual.DelayedCall(speak_duration,
            (() =>
            {
                smallBossAnim.SetBool("SpeakStop", true);
                smallBossAnim.SetTrigger("GoEnd");
                if(SmallBoss.GetComponent<LavaMonster_fight_controller>())
                {
                    SmallBoss.GetComponent<LavaMonster_fight_controller>().Go();
                }
                if (SmallBoss.GetComponent<FlowerMonster_fight_controller>())
                {
                    SmallBoss.GetComponent<FlowerMonster_fight_controller>().Go();
                }
                DOVirtual.DelayedCall(2f, (() => { if (BossFailEndSpeak != null) BossFailEndSpeak(); }),true);
            }),true);

       
    }

    public virtual void GoEnd()
    {
        // Needs ShowSmallBoss to have run first, because smallBossAnim is only set there.
        smallBossAnim.SetTrigger("GoEnd");
    }

    public virtual void StopAllInvoke()
    {
        // CancelInvoke stops every pending Invoke and InvokeRepeating on this component, such as a
        // subclass's repeating GoBullet.
        CancelInvoke();
    }

    private static void PlaySecondSpeech()
    {
        AudioController.PlaySound("b-3");
    }

    private void ShowSmallBossDelayed()
    {
        // Repeats the delayed steps of ShowSmallBoss, and likewise needs SmallBoss and
        // smallBossAnim to be set already.
        smallBossAnim.SetBool("SpeakStop", true);
        smallBossAnim.SetTrigger("GoEnd");
        if (SmallBoss.GetComponent<LavaMonster_fight_controller>())
        {
            SmallBoss.GetComponent<LavaMonster_fight_controller>().Go();
        }
        if (SmallBoss.GetComponent<FlowerMonster_fight_controller>())
        {
            SmallBoss.GetComponent<FlowerMonster_fight_controller>().Go();
        }
        DOVirtual.DelayedCall(2f, (() => { if (BossFailEndSpeak != null) BossFailEndSpeak(); }), true);
    }
    
}
