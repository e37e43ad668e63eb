// Road, Sky and RoadMylt: the drive or flight to the city (the hero on a scrolling track, pooled obstacles
// that start off screen on the right, the time and fuel bars) and the arrival cutscene.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Blank;

public static partial class SceneBuilder
{
    /// <summary>
    /// Shared by SkyScene, as its heroes, and RoadMyltScene: each pair gives the controller type to
    /// add and the object's name.
    /// </summary>
    static readonly (Type type, string name)[] SkyHeroes =
        { (typeof(SuperManPlaneController), "SuperHippa"), (typeof(SpiderPlaneController), "SpiderHippa"), (typeof(IronPlaneController), "IronHippa") };

    static void RoadScene()
    {
        // The four lane heights run from top to bottom. Fuel and Meat share the Battary tag and
        // BattaryController; the last three entries have no type, so they become drawn-only
        // effects in the pools.
        var road = RoadLevel<RoadController>(new[] { 2f, 0.5f, -1f, -2.5f }, new[] { "Fuel", "Meat" },
            new[] { (typeof(BatmobileController), "HippaBetman"), (typeof(HulkMobileController), "HippaHulk") },
            ("Arow", "Arrow", typeof(ArrowController)), ("Fuel", "Battary", typeof(BattaryController)),
            ("Meat", "Battary", typeof(BattaryController)), ("Hole", "Hole", typeof(StaticObstacleController)),
            ("Buckler", "Buckler", typeof(BucklerController)), ("Water", "Water", typeof(WaterController)),
            ("Wheel", "Wheel", typeof(BucklerController)), ("Stouns", "Untagged", typeof(StaticObstacleController)),
            ("ComicExplosion", "Untagged", null), ("ExplosionText", "Untagged", null), ("WaterSplash", "Untagged", null));
        road.Bosses = RoadBosses();
        road.bossParent = Obj("BossParent");
        // Fill runs only after Bosses and bossParent have been set on the controller.
        Fill(road);
    }

    static void SkyScene()
    {
        // Sky uses higher lanes, 2.8 down to -3.1, and Crystal/Battary indicators; Eagle is
        // untagged, unlike the other obstacles.
        Fill(RoadLevel<SkyController>(new[] { 2.8f, 0.9f, -1.1f, -3.1f }, new[] { "Crystal", "Battary" }, SkyHeroes,
            ("Balloon", "Balloon", typeof(BallonController)), ("Crow", "Crow", typeof(CrowController)),
            ("Eagle", "Untagged", typeof(EagleController)), ("Plane", "Plane", typeof(PlaneController)),
            ("Crystal", "Battary", typeof(BattaryController)), ("Battary", "Battary", typeof(BattaryController)),
            ("Arow", "Arrow", typeof(ArrowController)), ("ComicExplosion", "Untagged", null)));
    }

    /// <summary>
    /// RoadLevel is not called here, so this scene has no HUD, lanes or pools; it only has the
    /// camera, the track and the three flying heroes at y 0.
    /// </summary>
    static void RoadMyltScene()
    {
        var cam = Camera();
        cam.gameObject.AddComponent<C_CamMove>();
        RoadTrack(cam);
        var mylt = Obj("RoadMylt").AddComponent<C_RoadMyltController>();
        mylt.Heroes = SkyHeroes.Select(h => RoadHero(h.type, h.name, 0)).ToArray();
        mylt.Bosses = RoadBosses();
        mylt.bossParent = Obj("BossParent");
    }

    // The level's controller (RoadController or SkyController) with its HUD, lanes and heroes (the caller fills
    // the rest); the camera, the scrolling track and the pools beside it.
    static T RoadLevel<T>(float[] lanes, string[] indicators, (Type type, string name)[] heroes, params (string name, string tag, Type type)[] things) where T : MonoBehaviour
    {
        var cam = Camera();
        cam.gameObject.AddComponent<C_CamMove>();
        var comp = Obj(typeof(T).Name).AddComponent<T>();
        // T is only known to be a MonoBehaviour, so the fields below are set through dynamic and
        // resolved by name at run time; a T missing any of them throws when that line runs.
        dynamic c = comp;
        c.parent = RoadTrack(cam).gameObject;
        RoadPools(things);
        // HUD row at y 4.5, left to right: hero icon -3, timer 0, boss icon 3, fuel indicator 4.5,
        // fuel 5.5, and the light at 7.5.
        Image timer = RoadImage("Timer", 0, 4.5f), fuel = RoadImage("Fuel", 5.5f, 4.5f), indicator = RoadImage("FuelIndicator", 4.5f, 4.5f),
            heroImage = RoadImage("HeroImage", -3, 4.5f), bossImage = RoadImage("BossImage", 3, 4.5f);
        var light = Obj("Light", 7.5f, 4.5f);
        light.AddComponent<Animator>().enabled = false;
        c.Timer = timer;
        c.Fuel = fuel;
        c.fuelIndicator = indicator;
        c.HeroImage = heroImage.gameObject;
        c.BossImage = bossImage.gameObject;
        c.Light = light;
        c.panelBurn = RoadImage("Burn", 0, 0);
        // Every HUD item built above is listed here except the burn panel.
        c.objectsToHide = new[] { timer.gameObject, fuel.gameObject, indicator.gameObject, heroImage.gameObject, bossImage.gameObject, light };
        c.fuelColours = new[] { "FuelOrange", "FuelRed", "FuelGreen" }.Select(n => new Sprite { name = n }).ToList();
        c.indicators = indicators.Select(n => new Sprite { name = n }).ToList();
        c.heroesImage = HeroNames.Select(n => new Sprite { name = n }).ToArray();
        // One boss icon for each name in Bosses, in the same order as the objects RoadBosses
        // makes.
        c.bossesImage = Enum.GetNames(typeof(Bosses)).Select(n => new Sprite { name = n }).ToArray();
        // Each lane becomes a marker at x 10 and the lane's height, for example Road's first lane
        // at (10, 2).
        c.box_poses = lanes.Select((y, i) => Obj("Lane" + (i + 1), 10, y).transform).ToArray();
        // Heroes start at the second lane's height, 0.5 on the road and 0.9 in the sky.
        c.Heroes = heroes.Select(h => RoadHero(h.type, h.name, lanes[1])).ToArray();
        return comp;
    }

    static Image RoadImage(string name, float x, float y) => Obj(name, x, y).AddComponent<Image>();

    // The background that PlaygroundController speeds up, slows and stops; its one plan is the track that
    // carries the obstacles towards the hero (half the background's speed, to the left).
    static Transform RoadTrack(Camera cam)
    {
        var back = Obj("Background").AddComponent<ParalaxBackground>();
        back.Cam = cam;
        back.ActionCamT = cam.transform;
        // With Movespeed 10 and secondPlanParalax 0.5, the track plan gets half the background's
        // speed.
        back.Movespeed = 10;
        var plan = Obj("Track", 0, 0, back.transform).AddComponent<ParalaxPlan>();
        // The plan moves its own transform and has empty sprite arrays, so it draws nothing
        // itself; only the objects parented to the track move with it.
        plan.BackgroundGroup = plan.transform;
        plan.Sprites = new Sprite[0];
        plan.BacksT = new Transform[0];
        plan.BacksSR = new SpriteRenderer[0];
        plan.secondPlanParalax = 0.5f;
        back.Paralaxers = new[] { plan };
        // A PlaygroundController is created here for every track, holding the background and the
        // camera.
        var playground = Obj("Playground").AddComponent<PlaygroundController>();
        playground.ParalaxBack = back;
        playground.MainCam = cam;
        return plan.transform;
    }

    // Prefabs for the pools: obstacles (a sprite, a collider, a body without gravity and their script, tagged
    // for AHeroRoadController's contact branches) and effects.
    static void RoadPools(params (string name, string tag, Type type)[] things)
    {
        var parts = things.Select(t =>
        {
            var go = Obj(t.name);
            go.tag = t.tag;
            go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = t.name };
            // Entries without a script type only draw; they get no collider and no body.
            if (t.type != null)
            {
                go.AddComponent<PolygonCollider2D>();
                go.AddComponent<Rigidbody2D>().gravityScale = 0;
                go.AddComponent(t.type);
                if (t.type == typeof(CrowController)) go.AddComponent<Animator>();
            }
            var prefab = go.AddComponent<PoolObject>();
            // Template runs only after every component has been added, so each prefab carries the
            // full setup.
            Engine.Template(go);
            // Every pool holds four objects under the thing's name.
            return new PoolManager.PoolPart { name = t.name, prefab = prefab, count = 4 };
        }).ToArray();
        var setup = Obj("Pools").AddComponent<PoolSetup>();
        // The pool list is written into PoolSetup's private field "pools" by name; if that field
        // is renamed, GetField returns null and SetValue throws.
        typeof(PoolSetup).GetField("pools", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(setup, parts);
    }

    // A vehicle or flying hero (inactive until its level picks it), its on-foot figures hidden until it gets out.
    static GameObject RoadHero(Type type, string name, float y)
    {
        // Heroes begin at x -5 and inactive.
        var go = Obj(name, -5, y, active: false);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        go.AddComponent<PolygonCollider2D>();
        var body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        body.freezeRotation = true;
        go.AddComponent<Animator>();
        var hero = Fill(go.AddComponent(type));
        // All public fields of the controller are scanned after Fill: any field whose name ends in
        // "Hippa" and holds a GameObject gets an Animator and is hidden; null fields fail the
        // pattern and are skipped.
        foreach (var f in type.GetFields())
            if (f.GetValue(hero) is GameObject figure && f.Name.EndsWith("Hippa"))
            {
                figure.AddComponent<Animator>();
                figure.SetActive(false);
            }
        // The Hulk vehicle gets a one-element hulkHippaOld array holding a child at its origin.
        if (hero is HulkMobileController hulk) hulk.hulkHippaOld = new[] { Obj("hulkHippaOld", 0, 0, go.transform) };
        return go;
    }

    /// <summary>
    /// One hidden object for each Bosses name, placed at (6, -0.5).
    /// </summary>
    static GameObject[] RoadBosses() => Enum.GetNames(typeof(Bosses)).Select(n =>
    {
        var boss = Obj(n, 6, -0.5f, active: false);
        boss.AddComponent<SpriteRenderer>().sprite = new Sprite { name = n };
        return boss;
    }).ToArray();
}
