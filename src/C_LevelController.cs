using OBTAVEL_Prototype;
using UnityEngine;

/// <summary>
/// DressUp scene controller. Shows the loose suit and mask of the hero chosen in the Intro, owns the
/// tap/drag gates the dress-up scripts toggle, and when Hippa has slid down in her costume sends her on:
/// by road for the Bat and Hulk heroes, by sky for the others.
/// </summary>
public class C_LevelController : MonoBehaviour
{
    public static C_LevelController Instance;

    public bool canDrug = true;
    public bool canTap = true;

    // The loose suit and mask of each hero (one parent per hero, in Heroes order).
    public GameObject[] costumes;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        for (int i = 0; i < costumes.Length; i++)
        {
            costumes[i].SetActive(i == (int)C_Game_Controller.Instance.currentHero);
        }
    }

    private void OnEnable()
    {
        DragablePers.StopMove += On_StopMove;
        TapablePers.TapOnCostume += On_Tap;
        TapablePers.TapOnMask += On_Tap;
        C_RacconDressControl.DressBody += On_Dressed;
        C_RacconDressControl.DressMask += On_Dressed;
        C_RacconDressControl.AllDressUp += On_AllDressUp;
        C_RacconDressControl.SlideFinished += On_SlideFinished;
    }

    private void OnDisable()
    {
        DragablePers.StopMove -= On_StopMove;
        TapablePers.TapOnCostume -= On_Tap;
        TapablePers.TapOnMask -= On_Tap;
        C_RacconDressControl.DressBody -= On_Dressed;
        C_RacconDressControl.DressMask -= On_Dressed;
        C_RacconDressControl.AllDressUp -= On_AllDressUp;
        C_RacconDressControl.SlideFinished -= On_SlideFinished;
    }

    // A drag has begun: no taps until it ends (DragablePers.OnEndDrag and DropPesonResiver open them again).
    private void On_StopMove()
    {
        canTap = false;
    }

    // A tapped piece is flying to Hippa: no drags until it lands (TapablePers opens them again).
    private void On_Tap()
    {
        canDrug = false;
    }

    private void On_Dressed()
    {
        C_Game_Controller.Instance.trainDressUp = true;
    }

    // Everything is on: no more input while Hippa jumps.
    private void On_AllDressUp()
    {
        canTap = false;
        canDrug = false;
    }

    private void On_SlideFinished()
    {
        Heroes hero = C_Game_Controller.Instance.currentHero;

        if (hero == Heroes.HippaBetman || hero == Heroes.HippaHulk)
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Road);
        }
        else
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Sky);
        }
    }
}
