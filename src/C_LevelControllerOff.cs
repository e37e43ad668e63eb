/*
 * Acts as a hub for the DressOff scene: the drag, tap and drop scripts raise their events here,
 * and the handlers turn them into static events that the costume pieces on Hippa listen to. Start
 * raises the current hero's suit event and then its mask event. Taking a piece off raises a
 * Deactivate event, and dropping it back raises the Activate events again. Each ItemInPos report
 * sets a flag, and once the flags are complete the scene ends.
 */
using OBTAVEL_Prototype;
using UnityEngine;

/// <summary>
/// DressOff scene controller. Hippa comes in wearing the current hero's costume; every piece the child
/// takes off comes off her (and goes back on if it is dropped back). When each piece is in its place
/// (the suit, and the mask for every hero but Super) Hippa walks off and the Intro loads.
/// </summary>
public class C_LevelControllerOff : MonoBehaviour
{
    public delegate void Callback();
    /// <summary>
    /// ActivateBody raises only one of these per call, picked by currentHero.
    /// </summary>
    public static event Callback ActivateSuper, ActivateSpider, ActivateIron, ActivateHulk, ActivateBat;
    public static event Callback ActivateBatMask, ActivateIronMask, ActivateSpiderMask, ActivateHulkMask;
    public static event Callback DeactivateCostume, DeactivateMask;

    public static C_LevelControllerOff Instance;

    public bool canDrug = true;
    public bool canTap = true;

    /// <summary>
    /// Each is set on the first report for its piece and never cleared, so a piece stays counted as
    /// placed.
    /// </summary>
    private bool bodyInPos, maskInPos;

    private bool IsSuper { get { return C_Game_Controller.Instance.currentHero == Heroes.SuperHippa; } }

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        DragablePersOff.StopMove += On_StopMove;
        DragablePersOff.BodyTookOff += On_BodyTookOff;
        DragablePersOff.MaskTookOff += On_MaskTookOff;
        DragablePersOff.BodyBackOff += ActivateBody;
        DragablePersOff.MaskBackOff += ActivateHead;
        TapablePersOff.BodyTookOff += On_BodyTookOff;
        TapablePersOff.MaskTookOff += On_MaskTookOff;
        TapablePersOff.ItemInPos += On_ItemInPos;
        DropPesonResiverOff.ItemInPos += On_ItemInPos;
    }

    private void OnDisable()
    {
        DragablePersOff.StopMove -= On_StopMove;
        DragablePersOff.BodyTookOff -= On_BodyTookOff;
        DragablePersOff.MaskTookOff -= On_MaskTookOff;
        DragablePersOff.BodyBackOff -= ActivateBody;
        DragablePersOff.MaskBackOff -= ActivateHead;
        TapablePersOff.BodyTookOff -= On_BodyTookOff;
        TapablePersOff.MaskTookOff -= On_MaskTookOff;
        TapablePersOff.ItemInPos -= On_ItemInPos;
        DropPesonResiverOff.ItemInPos -= On_ItemInPos;
    }

    private void Start()
    {
        // The Super costume has no mask to take off.
        if (IsSuper)
        {
            GameObject.Find("mask").SetActive(false);
        }

        ActivateBody();
        ActivateHead();
    }

    private void ActivateBody()
    {
        // Stays null for a hero without a case, or when the picked event has no subscribers, and
        // then nothing is raised.
        Callback activate = null;
        switch (C_Game_Controller.Instance.currentHero)
        {
            case Heroes.SuperHippa: activate = ActivateSuper; break;
            case Heroes.SpiderHippa: activate = ActivateSpider; break;
            case Heroes.HippaBetman: activate = ActivateBat; break;
            case Heroes.HippaHulk: activate = ActivateHulk; break;
            case Heroes.IronHippa: activate = ActivateIron; break;
        }

        if (activate != null)
        {
            activate();
        }
    }

    private void ActivateHead()
    {
        // SuperHippa has no case, so for Super no mask event is ever raised.
        Callback activate = null;
        switch (C_Game_Controller.Instance.currentHero)
        {
            case Heroes.SpiderHippa: activate = ActivateSpiderMask; break;
            case Heroes.HippaBetman: activate = ActivateBatMask; break;
            case Heroes.HippaHulk: activate = ActivateHulkMask; break;
            case Heroes.IronHippa: activate = ActivateIronMask; break;
        }

        if (activate != null)
        {
            activate();
        }
    }

    // A drag has begun: no taps until it ends (DragablePersOff.OnEndDrag opens them again).
    private void On_StopMove()
    {
        canTap = false;
    }

    private void On_BodyTookOff()
    {
        if (DeactivateCostume != null)
        {
            DeactivateCostume();
        }
    }

    private void On_MaskTookOff()
    {
        if (DeactivateMask != null)
        {
            DeactivateMask();
        }
    }

    /// <summary>
    /// Names are matched exactly, so any other string only re-checks the end condition. For
    /// example, SpiderHippa finishes on "body" followed by "mask", in either order, while
    /// SuperHippa finishes on "body" alone.
    /// </summary>
    private void On_ItemInPos(string item)
    {
        if (item.Equals("body"))
        {
            bodyInPos = true;
        }

        if (item.Equals("mask"))
        {
            maskInPos = true;
        }

        if (bodyInPos && (maskInPos || IsSuper))
        {
            // Both gates are closed so that no drag or tap can move a piece while Hippa walks off.
            canTap = false;
            canDrug = false;
            C_Game_Controller.Instance.trainDressOff = true;

            FindObjectOfType<C_RacconDressControlOff>().Move();
            // Invoke looks GoToIntro up by name, so renaming that method stops the Intro from
            // loading.
            Invoke("GoToIntro", 3f);
        }
    }

    private void GoToIntro()
    {
        SceneLoader.Instance.SwitchToScene(Scenes.Intro);
    }
}
