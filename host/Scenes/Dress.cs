// DressUp: Hippa runs in, the chosen hero's suit (tap) and mask (drag) go onto her body and head, she jumps.
// DressOff: Hippa stands in that costume; the suit and the mask are taken off to their places, she walks off.
using System;
using DG.Tweening;
using UnityEngine;
using static Blank;

public static partial class SceneBuilder
{
    /// <summary>
    /// One index across these five arrays means one hero.
    /// </summary>
    static readonly string[] DressSuits = { "super", "spider", "bat", "hulk", "iron" }; // in HeroNames order
    static readonly Type[] DressWorn = { typeof(SuperCostume), typeof(SpiderCostume), typeof(BatCostume), typeof(HulkCostume), typeof(IronCostume) };
    /// <summary>
    /// The first hero has no mask, so the null here means no worn mask, no taken-off mask and,
    /// through the i &gt; 0 test below, no loose mask.
    /// </summary>
    static readonly Type[] DressWornMask = { null, typeof(SpiderMask), typeof(BatMask), typeof(HulkMask), typeof(IronMask) };
    static readonly Type[] DressOffSuit = { typeof(SuperCostumeOff), typeof(SpiderCostumeOff), typeof(BatCostumeOff), typeof(HulkCostumeOff), typeof(IronCostumeOff) };
    static readonly Type[] DressOffMask = { null, typeof(SpiderMaskOff), typeof(BatMaskOff), typeof(HulkMaskOff), typeof(IronMaskOff) };
    /// <summary>
    /// The handler goes onto a static event, so it is added once for the whole run; otherwise every
    /// reload of DressUp would add another handler and each Jump would be handled again.
    /// </summary>
    static bool dressClipHooked;

    static void DressUpScene()
    {
        Camera().gameObject.AddComponent<C_CamTransformTo3x4>();
        // Hippa's placeholder "Jump" clip: the sleeves come out halfway (EnableRucava), SlideEnd at its end.
        if (!dressClipHooked) { dressClipHooked = true; Engine.AnimatorTrigger += DressJumpClip; }

        // Hippa starts off to the left at x -12 and C_RacconDressControl moves her to HippaPlace
        // at x -3, where the DressOff scene stands her.
        var hippa = Obj("Hippa", -12, 0);
        hippa.AddComponent<Animator>();
        var costum = hippa.AddComponent<C_Costum>();
        // The sleeves are hidden and inactive until EnableRucava brings them out during the jump.
        costum.rucavL = DressPart("SleeveL", hippa, -0.8f, 0, null);
        costum.rucavR = DressPart("SleeveR", hippa, 0.8f, 0, null);
        costum.rucavL.SetActive(false);
        costum.rucavR.SetActive(false);
        var rac = hippa.AddComponent<C_RacconDressControl>();
        rac.posDestination = Obj("HippaPlace", -3, 0).transform;
        rac.legs = new[] { DressPart("Legs", hippa, 0, -2.6f, null).GetComponent<SpriteRenderer>() };
        rac.legs2 = new[] { DressPart("HippaLegs", hippa, 0, -2.6f, null, true) };
        // Only the bare body and head are shown; every costume part below is made hidden at the
        // same body or head spot.
        DressPart("HippaBody", hippa, 0, -1, typeof(HideBody), true);
        DressPart("HippaHead", hippa, 0, 1.5f, typeof(HideHead), true);
        for (int i = 0; i < 5; i++)
        {
            // Each worn part is named after its script type, for example the object SuperCostume
            // carries SuperCostume.
            DressPart(DressWorn[i].Name, hippa, 0, -1, DressWorn[i]);
            if (DressWornMask[i] != null) DressPart(DressWornMask[i].Name, hippa, 0, 1.5f, DressWornMask[i]);
        }
        // As children of Hippa, the drop targets move with her and sit over her body and head.
        DressTarget("Body", hippa.transform, 0, -1, 2).AddComponent<DropPesonResiver>();
        DressTarget("Head", hippa.transform, 0, 1.5f, 1.5f).AddComponent<DropPesonResiver>();

        // The loose pieces of every hero; C_LevelController leaves only the current hero's out.
        var level = Obj("LevelController").AddComponent<C_LevelController>();
        level.costumes = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            var set = Obj("Costume_" + HeroNames[i]);
            // The slot comes from the Heroes value parsed from the name, not from i, so each set
            // lands where that enum value points even if the two orders differ.
            level.costumes[(int)Enum.Parse<Heroes>(HeroNames[i])] = set;
            // Suits are tapped at (3, -1); masks are dragged from (6, 1.5).
            DressPiece(DressSuits[i], set.transform, 3, -1, 2).AddComponent<TapablePers>();
            if (i > 0) DressPiece("Mask" + DressSuits[i], set.transform, 6, 1.5f, 1.5f).AddComponent<DragablePers>();
        }
    }

    static void DressOffScene()
    {
        Camera().gameObject.AddComponent<C_CamTransformTo3x4>();
        Obj("LevelControllerOff").AddComponent<C_LevelControllerOff>();

        // Hippa starts where DressUp left her, at x -3, and walks off to x -12.
        var hippa = Obj("Hippa", -3, 0);
        hippa.AddComponent<Animator>();
        var rac = hippa.AddComponent<C_RacconDressControlOff>();
        rac.posDestination = Obj("HippaExit", -12, 0).transform;
        // Empty arrays, not null, so code that loops over legs finds nothing to change.
        rac.legs = new SpriteRenderer[0];
        rac.legs2 = new GameObject[0];
        DressPart("HippaDress", hippa, 0, -1, typeof(HideDressOff), true);
        DressPart("HippaBody", hippa, 0, -1, typeof(HideBodyOff), true);
        DressPart("HippaHead", hippa, 0, 1.5f, typeof(HideHeadOff), true);
        // Each hero gets a one-element array with its taken-off suit renderer, handed to
        // DressHippa in DressSuits order: super, spider, bat, hulk, iron.
        var worn = new SpriteRenderer[5][];
        for (int i = 0; i < 5; i++)
        {
            worn[i] = new[] { DressPart(DressOffSuit[i].Name, hippa, 0, -1, DressOffSuit[i]).GetComponent<SpriteRenderer>() };
            if (DressOffMask[i] != null) DressPart(DressOffMask[i].Name, hippa, 0, 1.5f, DressOffMask[i]);
        }
        var dress = hippa.AddComponent<DressHippa>();
        dress.superElements = worn[0]; dress.spiderElements = worn[1]; dress.batElements = worn[2];
        dress.hulkElements = worn[3]; dress.ironElements = worn[4];

        // The pieces to take off lie unseen over Hippa's body and head; their places are beside her.
        var body = Sprite("body", -3, -1, null, 2);
        body.GetComponent<SpriteRenderer>().enabled = false;
        body.AddComponent<DragablePersOff>();
        var mask = Sprite("mask", -3, 1.5f, null, 1.5f);
        mask.GetComponent<SpriteRenderer>().enabled = false;
        mask.AddComponent<TapablePersOff>();
        // Both places are hidden targets to the right of Hippa, at x 4 and 6.5.
        DressTarget("BodyPlace", null, 4, -1, 2, false).AddComponent<DropPesonResiverOff>();
        DressTarget("HeadPlace", null, 6.5f, 1.5f, 1.5f, false).AddComponent<DropPesonResiverOff>();
    }

    // A sprite without collider (shown or not), with an optional script.
    static GameObject DressPart(string name, GameObject parent, float x, float y, Type script, bool shown = false)
    {
        // Made through Obj, not Sprite, so no collider is added.
        var go = Obj(name, x, y, parent.transform);
        var sr = go.AddComponent<SpriteRenderer>();
        sr.sprite = new Sprite { name = name };
        sr.enabled = shown;
        if (script != null) go.AddComponent(script);
        return go;
    }

    // A drop target tagged Body or Head.
    static GameObject DressTarget(string name, Transform parent, float x, float y, float size, bool shown = true)
    {
        var go = Sprite(name, x, y, parent, size);
        // Any name not starting with "Body" is tagged Head, so "BodyPlace" gives Body and
        // "HeadPlace" gives Head.
        go.tag = name.StartsWith("Body") ? "Body" : "Head";
        go.GetComponent<SpriteRenderer>().enabled = shown;
        return go;
    }

    // A loose piece: its collider waits for Hippa to arrive (ActivateCostume).
    static GameObject DressPiece(string name, Transform parent, float x, float y, float size)
    {
        var go = Sprite(name, x, y, parent, size);
        // The collider starts off so the piece cannot be touched until ActivateCostume turns it
        // on.
        go.GetComponent<BoxCollider2D>().enabled = false;
        go.AddComponent<ActivateCostume>();
        return go;
    }

    static void DressJumpClip(Animator a, string trigger)
    {
        var rac = a.GetComponent<C_RacconDressControl>();
        // The engine reports every animator trigger, so only a Jump on an object with
        // C_RacconDressControl goes on.
        if (trigger != "Jump" || rac == null) return;
        // The checks on rac skip each delayed call if Hippa is destroyed first, for example when
        // the scene changes within the second.
        DOVirtual.DelayedCall(0.5f, () => { if (rac) rac.GetComponent<C_Costum>().EnableRucava(); });
        DOVirtual.DelayedCall(1f, () => { if (rac) rac.SlideEnd(); });
    }
}
