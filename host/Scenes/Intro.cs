// Intro: the five costumes, the all-heroes item, the stars, the threat banners and the buy button.
using System.Collections.Generic;
using UnityEngine;
using static Blank;

public static partial class SceneBuilder
{
    /// <summary>
    /// The five hero names, used as the sprite names of the moving stars below and of the level
    /// HUD's hero icons; index i here lines up with slot i of those lists.
    /// </summary>
    public static readonly string[] HeroNames = { "SuperHippa", "SpiderHippa", "HippaBetman", "HippaHulk", "IronHippa" };

    static void IntroScene()
    {
        Camera();
        var intro = Obj("Intro").AddComponent<IntroController>();
        intro.Background = Obj("Background").AddComponent<Animator>();
        intro.light = Obj("Light").AddComponent<Light>();
        intro.HippaMenuPersonage = Sprite("Hippa", -7, 0);
        intro.AllHeroVSBoss = Sprite("AllHeroVSBoss", 0, 0, active: false);
        var shine = Obj("Shine", 0, 0, null, false);
        shine.AddComponent<SpriteRenderer>();
        intro.Shine = shine.AddComponent<ParticleSystem>();

        // Costumes keeps one slot per costume, while CostumesTr has a sixth slot: index 5 is
        // filled further down with the all-heroes item's transform.
        intro.Costumes = new BoxCollider[5];
        intro.CostumesTr = new Transform[6];
        intro.Heroes = new GD.Hero[5];
        for (int i = 0; i < 5; i++)
        {
            // The loop index is cast straight to the enum, so costume i stands for GD.Powers value
            // i and its sprite takes that value's name.
            var power = (GD.Powers)i;
            // The x position -6 + 3i spreads the costumes evenly: i = 0..4 gives -6, -3, 0, 3, 6,
            // all at y -2.
            var costume = Sprite(power.ToString(), -6 + 3 * i, -2, size: 2);
            // The 2-D box that Sprite adds is switched off, and a 3-D BoxCollider of 2×2×1 takes
            // its place, also starting switched off.
            costume.GetComponent<BoxCollider2D>().enabled = false;
            var box = costume.AddComponent<BoxCollider>();
            box.size = new Vector3(2, 2, 1);
            box.enabled = false;
            costume.AddComponent<CostumeScr>().HeroType = power;
            intro.Costumes[i] = box;
            intro.CostumesTr[i] = costume.transform;
            // Each costume gets a matching hidden hero figure, "Hero_" plus the power name, paired
            // with its power in Heroes[i].
            var hero = Sprite("Hero_" + power, 0, 0, active: false);
            hero.AddComponent<Animator>();
            intro.Heroes[i] = new GD.Hero { type = power, Object = hero };
        }

        var all = Sprite("AllHeroes", 0, 2, size: 2);
        all.AddComponent<AllHeroStuffChoise>();
        intro.AllCostumesStuff = all.GetComponent<BoxCollider2D>();
        // The all-heroes item's own 2-D collider is kept, but like the costume boxes it starts
        // disabled.
        intro.AllCostumesStuff.enabled = false;
        intro.CostumesTr[5] = all.transform;
        intro.stars = new List<GameObject>();
        // Five stars sit at x -2..2 under the all-heroes item, so they move with it; their
        // colliders are removed so they don't take taps.
        for (int i = 0; i < 5; i++) intro.stars.Add(Sprite("LightStar" + (i + 1), i - 2, 1, all.transform).Without<BoxCollider2D>());

        var mess = new GameObject[7];
        string[] names = { "MeteorMess", "WaterMess", "SpiderMess", "TornadoMess", "CloudMess", "SlimeMess", "FlowerMess" };
        for (int i = 0; i < 7; i++) mess[i] = Sprite(names[i], 0, 3, active: false).Without<BoxCollider2D>();
        // The banners are handed out by position in names, so reordering that array changes which
        // banner each field gets.
        intro.MeteorMess = mess[0]; intro.WaterMess = mess[1]; intro.SpiderMess = mess[2]; intro.TornadoMess = mess[3];
        intro.CloudMess = mess[4]; intro.SlimeMess = mess[5]; intro.FlowerMess = mess[6];

        var stars = Obj("Stars", 0, 4.2f).AddComponent<StarsController>();
        stars.parentToStar = Obj("StarsParent", 0, 4.2f);
        stars.staticStars = new List<GameObject>();
        stars.movedStars = new List<GameObject>();
        for (int i = 0; i < 5; i++)
        {
            // The star places sit at x -4 + 2i (-4, -2, 0, 2, 4) under StarsParent; each holds a
            // star sprite whose renderer starts off.
            var place = Obj("StarPlace" + (i + 1), -4 + 2 * i, 0, stars.parentToStar.transform);
            place.AddComponent<StarsTaker>();
            Sprite("Star" + (i + 1), 0, 0, place.transform).Without<BoxCollider2D>().GetComponent<SpriteRenderer>().enabled = false;
            stars.staticStars.Add(place);
            // Each moving star is named after HeroNames[i], starts hidden at y -3, and has an
            // inactive "shine" child.
            var moved = Sprite(HeroNames[i], 0, -3, stars.transform, active: false).Without<BoxCollider2D>();
            moved.AddComponent<StarsMove>();
            Obj("shine", 0, 0, moved.transform, false);
            stars.movedStars.Add(moved);
        }
        intro.Stars_control = stars;

        var buy = Sprite("BuyButton", 7.5f, 4);
        var panelBuy = Obj("PanelBuy").AddComponent<PanelBuy>();
        panelBuy.panel = Obj("BuyPanel", 0, 0, null, false);
        foreach (var buyButton in new[] { "BuyFull", "ClosePanel" })
        {
            // BuyFull goes left at x -2 and ClosePanel right at x 2, both inside the hidden buy
            // panel, drawn at sorting order 10.
            var button = Sprite(buyButton, buyButton == "BuyFull" ? -2 : 2, 0.5f, panelBuy.panel.transform).AddComponent<PanelBuy.PanelButton>();
            button.GetComponent<SpriteRenderer>().sortingOrder = 10;
            button.owner = panelBuy;
            // Only BuyFull has buy set; ClosePanel keeps it false.
            button.buy = buyButton == "BuyFull";
        }
        buy.AddComponent<C_ButtonBuyLocation>().panelBuy = panelBuy;
    }

    /// <summary>
    /// DestroyImmediate removes the component at once rather than at frame end, so later lookups on
    /// the object don't find it; it returns the same object so calls can be chained.
    /// </summary>
    static GameObject Without<T>(this GameObject go) where T : Component
    {
        Object.DestroyImmediate(go.GetComponent<T>());
        return go;
    }
}
