// Fight scenes: the seven boss fights and TrainFight (the flower fight with PlayTrain). Hero on the left
// (the five heroes, the current one shown), boss on the right, its bullets and effects as pools, the HUD
// (health bar, aura button), the end of the level (PlaygroundController, UI, balloons, win counter).
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Blank;
using FightDef = (Bosses boss, System.Type script, System.Type bullet, string shot, float mass, float gravity, string pools);

public static partial class SceneBuilder
{
    // Per scene: the boss, its script, its bullet's script and name, the bullet body (mass, gravity) and its other pools.
    static readonly Dictionary<string, FightDef> FightBosses = new Dictionary<string, FightDef>
    {
        { "Fight_Meteor", (Bosses.LavaMonster, typeof(LavaMonster_fight_controller), typeof(C_Meteor_fight), "Meteor", 3, 1, "meteor_blast_big meteor_blast_small FireStream") },
        { "Fight_Water", (Bosses.WaterMonster, typeof(WaterMonst_fight_controller), typeof(C_Sosulka_fight), "Icicle", 2, 1, "Smoke WaterStream") },
        { "Fight_Spider", (Bosses.SpiderMonster, typeof(SpiderMonster_fight_controller), typeof(C_Spider_bullet_fight), "SpiderBall", 3, 1, "Smoke_dark") },
        { "Fight_Tornado", (Bosses.TornadoMonster, typeof(TornadoMonster_fight_controller), typeof(C_Box_fight), "Box", 3, 1, "BoxCrash StandStormCollision") },
        { "Fight_Cloud", (Bosses.CloudMonster, typeof(CloudMonster_fight_controller), typeof(C_Strike_fight), "Strike", 2, 1, "Hit_Electric Lighting") },
        { "Fight_Slime", (Bosses.SlimeMonster, typeof(SlimeMonster_fight_controller), typeof(C_SlimeBall_fight), "SlimeBall", 3, 1, "SlimeCloud SlimeStream") },
        { "Fight_Flower", (Bosses.FlowerMonster, typeof(FlowerMonster_fight_controller), typeof(C_Spike_fight), "Spike", 3, 0.5f, "SlimeCloud SpikyExplosion") },
    };
    // In the order of HeroNames: each hero's script and its projectile (field name = object name, tag).
    static readonly Type[] FightHeroTypes = { typeof(SuperManHiroFight), typeof(SpiderManHiroFight), typeof(BatmanHiroFight), typeof(HulkHiroFight), typeof(IronManHiroFight) };
    static readonly string[] FightShots = { "liser", "web", "mouses", "scream", "fire" }, FightShotTags = { "Liser", "Web", "Mouses", "Scream", "Fire" };
    static bool fightHooked;

    static void FightScene()
    {
        string scene = SceneManager.GetActiveScene().name;
        var def = FightBosses[scene == "TrainFight" ? "Fight_Flower" : scene];
        var cam = Camera();
        cam.gameObject.AddComponent<C_CamMove>();
        FightCollider("Ground", 0, -5, 1000, 1).tag = "Ground";
        var pools = new List<PoolManager.PoolPart>();
        foreach (var name in ("SparksExplosionBigger " + def.pools).Split(' ')) FightPrefab(Obj(name), pools);

        var ui = Obj("UI").AddComponent<UIController>();
        var gui = Obj("PlaygroundGUI", 0, 0, ui.transform);
        ui.playgroundGUI = gui;
        ui.winScreen = Obj("WinScreen", 0, 0, ui.transform, false).AddComponent<Image>().gameObject;
        ui.fallScreen = Obj("FailScreen", 0, 0, ui.transform, false).AddComponent<Image>().gameObject;
        var aura = Sprite("AuraButton", 7.5f, -3.5f, gui.transform, 1.5f);
        aura.GetComponent<SpriteRenderer>().sortingOrder = 10;
        aura.AddComponent<AuraButton>();
        aura.AddComponent<FightAuraPress>();

        var fight = Obj("FightController").AddComponent<Fight_Controller>();
        fight.Health = Obj("Health", -4, 4.5f, gui.transform).AddComponent<Image>();
        fight.weather = Obj("Weather", 11.75f, 4.5f);
        if (def.boss == Bosses.CloudMonster) fight.weather.AddComponent<SpriteRenderer>();
        fight.BossesParent = Obj("Bosses");
        fight.HeroesParrent = Obj("Heroes");
        fight.Heroes = new GameObject[5];
        for (int i = 0; i < 5; i++) fight.Heroes[i] = FightHero(i, fight.HeroesParrent.transform);
        fight.Boss = FightBoss(def, fight.BossesParent.transform, pools);

        var setup = Obj("PoolSetup").AddComponent<PoolSetup>();
        typeof(PoolSetup).GetField("pools", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(setup, pools.ToArray());

        var level = Obj("PlaygroundController").AddComponent<PlaygroundController>();
        level.UIManager = ui;
        level.MainCam = cam;

        // Win: balloons rise from below the screen to the Finish line; the counter shows the pops.
        FightCollider("Finish", 0, 7, 60, 1).tag = "Finish";
        var balloons = Obj("Balloons").AddComponent<BalloonController>();
        balloons.Balloons = new Transform[0];
        var balloon = Sprite("Balloon", 0, -7);
        var body = balloon.AddComponent<Rigidbody2D>();
        body.gravityScale = -1;
        balloon.AddComponent<ParticleEmitter>();
        var center = balloon.AddComponent<BalloonCenter>();
        center._rigidbody = body;
        center.Center = balloon.transform;
        Engine.Template(balloon);
        balloons.BalloonPrefabs = new[] { balloon };
        var poof = Obj("Poof");
        poof.AddComponent<Renderer>();
        balloons.PoofParticles = new[] { poof.AddComponent<ParticleSystem>() };
        var counter = Obj("WinCounter", 0, 4, ui.transform, false).AddComponent<RectTransform>();
        balloons.poppedCountLabel = Obj("BalloonCount", 0, 0, counter).AddComponent<Text>();
        Obj("Counterfinal").AddComponent<Counterfinal>().Rct = counter;

        if (scene == "TrainFight") Obj("PlayTrain").AddComponent<PlayTrain>();
        if (!fightHooked) Engine.AnimatorTrigger += FightClipEvent;
        fightHooked = true;
    }

    static GameObject FightCollider(string name, float x, float y, float w, float h)
    {
        var go = Obj(name, x, y);
        go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return go;
    }

    static GameObject FightPrefab(GameObject go, List<PoolManager.PoolPart> pools)
    {
        pools.Add(new PoolManager.PoolPart { name = go.name, prefab = go.AddComponent<PoolObject>(), count = 2 });
        Engine.Template(go);
        return go;
    }

    // The hero stands on the ground at the left, 2 wide and 5 tall; its aura is a larger shield around it.
    static GameObject FightHero(int i, Transform parent)
    {
        var hero = Sprite(HeroNames[i], -6, -2, parent, active: false);
        hero.tag = "Personage";
        hero.GetComponent<BoxCollider2D>().size = new Vector2(2, 5);
        var h = (AHeroFight)hero.AddComponent(FightHeroTypes[i]);
        h.HeroAnim = hero.AddComponent<Animator>();
        h.aura = Sprite("Aura", 0, 0, hero.transform, active: false);
        h.aura.tag = "Aura";
        h.aura.GetComponent<BoxCollider2D>().size = new Vector2(3, 6);
        h.particleLighting = Obj("Lightning", 0, 0, hero.transform, false);
        h.HeroParticleWeapons = Obj("Weapon", 1, 1, hero.transform).AddComponent<ParticleWeapon>();
        h.HeroParticleWeapons.Particles = h.HeroParticleWeapons.gameObject.AddComponent<ParticleSystem>();
        var shot = Sprite(FightShots[i], 0, 0, hero.transform, 0.8f, false);
        shot.tag = FightShotTags[i];
        shot.AddComponent<Rigidbody2D>().gravityScale = 0;
        FightHeroTypes[i].GetField(FightShots[i]).SetValue(h, shot);
        Fill(h);
        return hero;
    }

    // The boss stands at the right (3 wide) and throws its bullets from just in front of it.
    static GameObject FightBoss(FightDef def, Transform parent, List<PoolManager.PoolPart> pools)
    {
        var go = Sprite(def.boss.ToString(), 5, 0, parent, 3, false);
        var boss = (ABossFight)go.AddComponent(def.script);
        boss.BossAnim = go.AddComponent<Animator>();
        boss.start_pos = Obj("StartPos", -2, 0, go.transform).transform;
        boss.PrefabBulletName1 = FightBullet(def, def.shot, 0.6f, pools);
        boss.PrefabBulletName2 = FightBullet(def, def.shot + "Big", 1, pools);
        if (boss is SpiderMonster_fight_controller spider)
        {
            // The web's clip carries it to the hero and calls ShotInHero at its end.
            spider.web = Obj("SpiderWeb", -10, -1, go.transform, false);
            spider.web.AddComponent<webMoved>();
            spider.web.AddComponent<Animator>();
            spider.web.AddComponent<FightClip>().Set(2, "ShotInHero");
        }
        if (boss is CloudMonster_fight_controller cloud)
        {
            cloud.cloud = Sprite("SmallCloud", 5, 0, size: 1.5f);
            cloud.cloud.AddComponent<C_SmallCloud>();
            Engine.Template(cloud.cloud);
            cloud.startCloudSmallPos = Obj("CloudStop", -5, 3.5f).transform;
            cloud.stopCloudSmallPos = Obj("CloudAway", -12, 3.5f).transform;
            cloud.startPosStream = Obj("LightningPos", -5, 1).transform;
        }
        if (boss is FlowerMonster_fight_controller flower)
        {
            // A strip creeps along the ground from the boss to beyond the hero in 5 s.
            flower.strip = Sprite("Strip", 3, -4.2f, size: 0.5f);
            flower.strip.AddComponent<Rigidbody2D>().gravityScale = 0;
            flower.strip.AddComponent<C_StripMove>().endPos = Obj("StripEnd", -12, -4.2f).transform;
            Engine.Template(flower.strip);
        }
        Fill(boss);
        return go;
    }

    static GameObject FightBullet(FightDef def, string name, float scale, List<PoolManager.PoolPart> pools)
    {
        var go = Sprite(name, 0, 0);
        go.transform.localScale = new Vector3(scale, scale, 1);
        var body = go.AddComponent<Rigidbody2D>();
        body.mass = def.mass;
        body.gravityScale = def.gravity;
        go.AddComponent(def.bullet);
        return FightPrefab(go, pools);
    }

    // The hero's "Web" clip ends (the hero is free again) 3 s after it starts.
    static void FightClipEvent(Animator a, string name)
    {
        if (name == "Web" && a.GetComponent<AHeroFight>() != null)
            DOVirtual.DelayedCall(3, () => { if (a) a.SendMessage("WebOff"); });
    }

    // Stands in for a placeholder clip that calls a method of its object a fixed time after the object shows.
    class FightClip : MonoBehaviour
    {
        public float after;
        public string call;
        public void Set(float t, string method) { after = t; call = method; }
        void OnEnable() { Invoke("End", after); }
        void OnDisable() { CancelInvoke(); }
        void End() { SendMessage(call); }
    }

    // Stands in for the aura button's pointer-down/up event triggers.
    class FightAuraPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public void OnPointerDown(PointerEventData e) { GetComponent<AuraButton>().AuraOnO(); }
        public void OnPointerUp(PointerEventData e) { GetComponent<AuraButton>().AuraOffO(); }
    }
}
