// The seven playgrounds: the hero runs (the ground scrolls under him) while the scene's threat comes at him for
// 45 s (PlaygroundController, the hero from GD, ShotInBossPlayground, ParticleWeapon, a one-plan parallax with the
// scrolling "Ground", the threat's spawner, pools and boss), then the fight. The boss sits on the right, on
// layer 18 (the layer the monsters' hit check asks for). Masses and gravity scales stand for the prefabs' bodies.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Blank;

public static partial class SceneBuilder
{
    static void PlaygroundScene()
    {
        var cam = Camera();
        PlaygroundHeroClips();
        var ground = Obj("Ground", 0, -5.5f);
        ground.tag = "Ground";
        ground.layer = 2;
        ground.AddComponent<BoxCollider2D>().size = new Vector2(10000, 1);
        var plan = Fill(Obj("GroundPlan").AddComponent<ParalaxPlan>());
        plan.BackgroundGroup = ground.transform;
        plan.Offset = new Vector2(0, -5.5f);
        plan.secondPlanParalax = 1;
        var back = Obj("Background").AddComponent<ParalaxBackground>();
        back.Cam = cam;
        back.ActionCamT = cam.transform;
        back.Paralaxers = new[] { plan };

        var pc = Obj("PlaygroundController").AddComponent<PlaygroundController>();
        pc.ParalaxBack = back;
        pc.MainCam = cam;
        pc.Timer = Obj("Timer", 0, 4.5f).AddComponent<Image>();
        MenusTap("GoFight", 8.3f, 4.4f, Obj("GoFightButton").AddComponent<GoFightButton>().Action);

        var g = ground.transform;
        switch (SceneManager.GetActiveScene().name)
        {
            case "PlayGround_Meteor":
                var mc = Obj("MeteorSpawner").AddComponent<MetorController>();
                mc.ParentMeteor = g;
                mc.GroundPos = Obj("GroundPos", 0, -4.3f).transform;
                mc.MeteorSpawnPosition = Obj("MeteorSpawn", 8, 6).transform;
                mc.ExplosionPool = PlaygroundFx("Explosion", 3);
                mc.MeteorPrefab = PlaygroundThing("Meteor", "Meteor", 1, 0, 1, true);
                mc.MeteorPrefab.AddComponent<Metor>();
                mc.MeteorPrefab.AddComponent<Obsticle>();
                mc.CraterPrefab = PlaygroundThing("Krater", "Krater", 1, 0, 1, true);
                mc.CraterPrefab.AddComponent<Self.Krater>();
                mc.CraterPrefab.AddComponent<Obsticle>();
                mc.LavaBoss = PlaygroundBoss("lava_monster").AddComponent<Self.Boss>();
                break;
            case "PlayGround_Water":
                PlaygroundBoss("WaterMonster").AddComponent<Flower_monster_controller>();
                PlaygroundPools();
                break;
            case "PlayGround_Spiders":
                var sc = Obj("SpiderSpawner").AddComponent<SpiderController>();
                sc.Parent = g;
                sc.SpawnPosition = Obj("SpiderSpawn", 10, -2).transform;
                sc.ExplosionPool = PlaygroundFx("Explosion", 3);
                Engine.Template(sc.WebPrefab = PlaygroundFx("Web")[0]);
                var spider = sc.SpiderPrefab = PlaygroundThing("Spider", "Spider", 20, 1, 1, true);
                spider.GetComponent<Rigidbody2D>().isKinematic = true;
                spider.GetComponent<Rigidbody2D>().drag = 2;
                spider.AddComponent<Animator>();
                var ss = spider.AddComponent<SpiderScr>();
                ss.ColliderSit = spider.GetComponent<BoxCollider2D>();
                ss.ColliderFall = spider.AddComponent<BoxCollider2D>();
                ss.ColliderFall.size = new Vector2(1, 4);
                ss.ColliderFall.offset = new Vector2(0, 2);
                ss.Rope = Obj("Rope", 0, 2, spider.transform);
                ss.Farhit = Obj("Farhit", 0, 0, spider.transform);
                ss.ten = Obj("ten", 0, -0.5f, spider.transform, false);
                ss.RBSpider = spider.GetComponent<Rigidbody2D>();
                spider.AddComponent<Obsticle>();
                break;
            case "PlayGround_Tornado":
                var tc = Obj("TornadoSpawner").AddComponent<Playground_tornado_controller>();
                tc.box_poses = new[] { 10f, 11, 12 }.Select(x => Obj("BoxPos", x, -4.4f).transform).ToArray();
                tc.tornadoSmallPos = Obj("TornadoSmallPos", 10, -4.23f).transform;
                tc.boxes_from_the_sky_pos = Obj("SkyBoxPos", 0, 6).transform;
                tc.parent = g;
                var tornado = PlaygroundBoss("tornado_monster");
                tornado.tag = "Tornado";
                tornado.AddComponent<Flower_monster_controller>();
                tc.bigTornadoColl = tornado.GetComponent<Collider2D>();
                var box = PlaygroundThing("box", "Box", 5, 1);
                box.AddComponent<BoxId>();
                box.AddComponent<BoxController>();
                var small = Obj("TornadoSmall");
                small.AddComponent<TornadoSmallController>();
                PlaygroundThing("TornadoBody", "TornadoSmall", 1, 0).transform.SetParent(small.transform, false);
                PlaygroundPools(box, small, PlaygroundFx("BoxCrash")[0], PlaygroundFx("TornadoCrash")[0]);
                break;
            case "PlayGround_Cloud":
                var cc = Obj("CloudSpawner").AddComponent<Playground_sity_cloud>();
                cc.strikePoses = new[] { -7f, -4, -1, 9 }.Select(x => Obj("StrikePos", x, x > 0 ? -2 : 5).transform).ToArray();
                cc.strikeBallStopPos = Obj("StrikeBallStop", -0.06f, -0.03f).transform;
                PlaygroundBoss("cloud_monster").AddComponent<CloudMonster_controller>();
                var strike = PlaygroundThing("Strike", "Strike", 2.5f, 0);
                var ball = PlaygroundThing("StrikeBall", "StrikeBall", 10, 1);
                ball.GetComponent<Rigidbody2D>().drag = 1;
                foreach (var s in new[] { strike, ball })
                {
                    s.AddComponent<Animator>();
                    s.AddComponent<StrikeBallController>();
                }
                PlaygroundPools(strike, ball, PlaygroundFx("Hit_Electric")[0], PlaygroundFx("Hit_Electric_Ground")[0]);
                break;
            case "Playground_Slime":
                var sl = Obj("SlimeSpawner").AddComponent<Playground_sity_slime>();
                sl.posLamp = Obj("LampPos", 10, -3.5f).transform;
                sl.parent = g;
                sl.posSky = Obj("SlimeSkyPos", -4, 6).transform;
                sl.posMonster = Obj("SlimeMonsterPos", 4, 0).transform;
                var monster = PlaygroundBoss("slime_monster");
                monster.AddComponent<Flower_monster_controller>();
                monster.AddComponent<Slime_monster_controller>().startPosBall = sl.posMonster;
                var balls = new[] { ("SlimeBall", "SlimeSmall"), ("SlimeBallBig", "SlimeBig") }.Select(b =>
                {
                    var o = PlaygroundThing(b.Item1, b.Item2, 3, 0.7f);
                    o.AddComponent<SlimeBall_controller>();
                    return o;
                });
                PlaygroundPools(balls.Concat(new[] { PlaygroundLamp("LampPostFree"), PlaygroundLamp("LampPostSlime"),
                    PlaygroundFx("SlimeCloud")[0], PlaygroundFx("SlimeSplashBlob")[0] }).ToArray());
                break;
            case "Playground_Flower":
                var fc = Obj("FlowerSpawner").AddComponent<Playground_sity_flower>();
                fc.spikePosSky = Obj("SpikeSkyPos", -3, 6).transform;
                fc.spikePosMonster = Obj("SpikeMonsterPos", 4, 0).transform;
                fc.polePosStart = Obj("PoleStart", 10, -4.3f).transform;
                fc.polePosEnd = Obj("PoleEnd", -14, -4.3f).transform;
                var flower = PlaygroundBoss("flower_monster_sity");
                flower.AddComponent<Flower_monster_controller>();
                fc.monsterAnim = flower.AddComponent<Animator>();
                var spikes = new[] { ("Spike", 1), ("SpikeBall", 1), ("Perecotipole", 0) }.Select(p =>
                {
                    var o = PlaygroundThing(p.Item1, "SpikeBall", 1.15f, p.Item2);
                    o.AddComponent<Spike_controller>();
                    return o;
                });
                PlaygroundPools(spikes.Concat(new[] { PlaygroundFx("SlimeCloud")[0], PlaygroundFx("BrownCloud")[0] }).ToArray());
                break;
        }
    }

    // A tappable threat: sprite, 2-D box and a body (dynamic, so it meets the hero's kinematic body; gravity
    // scale 0 for what DOTween or the ground moves).
    static GameObject PlaygroundThing(string name, string tag, float mass, float gravity, float size = 1, bool prefab = false)
    {
        var go = Sprite(name, 0, 0, null, size);
        go.tag = tag;
        var rb = go.AddComponent<Rigidbody2D>();
        rb.mass = mass;
        rb.gravityScale = gravity;
        if (prefab) Engine.Template(go);
        return go;
    }

    // The boss of the playground on the right; taps on it go through to a shot (the hero's mask leaves out layer 18).
    static GameObject PlaygroundBoss(string name)
    {
        var boss = PlaygroundThing(name, "Untagged", 1, 0, 3);
        boss.transform.position = new Vector3(6, -3, 0);
        boss.layer = 18;
        return boss;
    }

    // Effects: drawn, not hit. As many inactive objects as asked (explosion slots), or one prefab.
    static GameObject[] PlaygroundFx(string name, int n = 1)
    {
        return Enumerable.Range(0, n).Select(i =>
        {
            var go = Obj(name, 0, 0, null, false);
            go.AddComponent<SpriteRenderer>();
            return go;
        }).ToArray();
    }

    // A lamp post: the post (trigger for the slime monster) and its head ("Lamp", slimed by small balls); the
    // slimed one also has the slime to tap, the light and the green splash, and draws, so that it is pooled
    // once it has left the view.
    static GameObject PlaygroundLamp(string name)
    {
        var lamp = Obj(name);
        lamp.tag = "LampPost";
        var box = lamp.AddComponent<BoxCollider2D>();
        box.size = new Vector2(0.5f, 3);
        box.isTrigger = true;
        Sprite("Lamp", 0, 1.6f, lamp.transform).tag = "Lamp";
        if (name == "LampPostFree") { lamp.AddComponent<LampPostFree>(); return lamp; }
        lamp.AddComponent<SpriteRenderer>();
        var post = lamp.AddComponent<LampPostSlime>();
        var slime = Sprite("LampSlime", 0, 1, lamp.transform, 1.2f);
        slime.AddComponent<SlimeLamp_controller>();
        slime.GetComponent<SpriteRenderer>().sortingOrder = 1;
        post.SlimeElements = new[] { slime };
        post.LightElements = new[] { PlaygroundFx("LampLight")[0] };
        post.greenSplash = PlaygroundFx("GreenSplash")[0];
        foreach (var o in post.LightElements.Append(post.greenSplash)) o.transform.SetParent(lamp.transform, false);
        return lamp;
    }

    // The scene's pools (PoolSetup's private list), each prefab a template; the monsters' sparks in every one.
    static void PlaygroundPools(params GameObject[] prefabs)
    {
        var parts = prefabs.Append(PlaygroundFx("SparksExplosionBigger")[0]).Select(p =>
        {
            Engine.Template(p);
            return new PoolManager.PoolPart { prefab = p.AddComponent<PoolObject>(), count = 2 };
        }).ToArray();
        typeof(PoolSetup).GetField("pools", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Obj("PoolSetup").AddComponent<PoolSetup>(), parts);
    }

    // What the playgrounds need of the GD heroes: a kinematic body;
    // hero and its colliders on Ignore Raycast (his own taps and look-ahead pass them); a trigger reaching
    // 4.5 ahead and 4 up (IsObsticleAhead's reach, at scale 0.6); the weapon's particles; the shot ("fire",
    // tagged as the hero's projectile in the fights); a tap mask without the monsters' layer.
    // The hero's placeholder clips: standing (isStanding on while running) calls Stand, running calls
    // SetMoovingState; after a fall (1.5 s), a tornado ride (2 s), a shock or a close hit (0.3 s) he gets up
    // (SetIdleState) and looks ahead again.
    static bool playgroundClips;
    static void PlaygroundHeroClips()
    {
        if (playgroundClips) return;
        playgroundClips = true;
        Engine.AnimatorTrigger += (a, name) =>
        {
            var h = a.GetComponent<PersonageHero>();
            if (h == null) return;
            bool stand = a.GetBool("isStanding");
            if (name == "isStanding" && stand == (h.State == PersonageHero.state.Running))
                h.Invoke(stand ? "Stand" : "SetMoovingState", 0.1f);
            float up = name == "Fall" ? 1.5f : name == "FlyTorn" ? 2 : name == "StopShut" || name == "Hit" ? 0.3f : 0;
            if (up == 0) return;
            h.Invoke("SetIdleState", up);
            h.Invoke("Check4ObjectsAhead", up);
        };
    }
}
