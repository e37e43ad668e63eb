/*
 * Drives a boss character with DOTween movement, Animator triggers and AudioController sounds. On
 * Start it walks along X to 21.66 over 8 seconds, then starts looping laughter. While enabled it
 * listens for the fight result from AllFightController. On a boss win it jumps to preset point 2
 * and laughs in a loop. On a hero win it plays its death, then after 2.12 s it turns around and
 * travels to pointDestination over 15 s. Its public methods play sounds and raise the static
 * CreateM and CamShake events for outside callers.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class C_MainBoss : MonoBehaviour
{
    public delegate void CallBack();
    public static event CallBack CreateM;
    public static event CallBack CamShake;

    [SerializeField] public Transform pointDestination;

    private Transform transf;
    private List<float> Ypos;
    private List<float> Xpos;
    private Animator anim;
    private bool go = true;

    private void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        // Xpos and Ypos are parallel lists of three values read with the same index, so MoveTo
        // accepts only 0 to 2. For example, MoveTo(2) goes to (17.79, 5.47).
        Ypos = new List<float>(5) { 12.34f, 8.73f, 5.47f };
        Xpos = new List<float>(5) { 21.51f, 20.47f, 17.79f };
        transf = gameObject.GetComponent<Transform>();

        StartPlay();
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means a disabled boss ignores fight
        // results.
        AllFightController.BossesWin += BossWin;
        AllFightController.HeroesWin += HeroWin;
    }

    private void OnDisable()
    {
        AllFightController.BossesWin -= BossWin;
        AllFightController.HeroesWin -= HeroWin;
    }

    public void MoveTo(int index)
    {
        // With a duration of 0 the tween jumps straight to the point instead of animating.
        transform.DOMove(new Vector3(Xpos[index], Ypos[index]), 0);
    }

    //вызов анимации извне
    public void SetAnim(string animation)
    {
        anim.SetTrigger(animation);
    }

    public void CreateMonster()
    {
        AudioController.PlaySound("standBoss");

        // The event is raised only when it has subscribers, because invoking a null delegate would
        // throw.
        if (CreateM != null) CreateM();
    }

    public void CameraShake()
    {
        // Every camera shake also plays the step sound.
        Step();

        if (CamShake != null) CamShake();
    }

    public void Step()
    {
        AudioController.PlaySound("stepBoss");
    }

    public void StopLaught()
    {
        AudioController.StopStreamPlayingByName("laughBoss");
    }

    private void StartPlay()
    {
        anim.SetTrigger("Walk");
        // The laugh and its sounds start only in OnComplete, after the 8-second walk ends.
        transform.DOMoveX(21.66f, 8).OnComplete(() =>
        {
            anim.SetTrigger("Laugh");
            AudioController.PlaySoundLoop("laughBoss");
            AudioController.PlaySound("hp - 56");
        });
    }

    private void BossWin()
    {
        MoveTo(2);
        float timeDelay = 0;
        AudioClip ac = LanguageAudio.GetSoundByName("laughBoss");

        if (ac != null) timeDelay = ac.length;

        AudioController.PlaySoundLoop("laughBoss");
        anim.SetTrigger("LaughLoop");
    }

    private void HeroWin()
    {
        anim.SetTrigger("Death");
        // The final true makes the delay ignore Time.timeScale.
        DOVirtual.DelayedCall(2.12f, () => Move(), true);
    }

    void Move()
    {
        // Negating the X scale mirrors the boss so it faces the way it is about to travel.
        transf.localScale = new Vector3(transf.localScale.x * -1, transf.localScale.y, transf.localScale.z);
        transf.DOMove(pointDestination.position, 15);
    }
    /// <summary>
    /// Repeats the laugh sequence that ends StartPlay.
    /// </summary>
    void ff()
    {
        anim.SetTrigger("Laugh");
        AudioController.PlaySoundLoop("laughBoss");
        AudioController.PlaySound("hp - 56");
    }
}
