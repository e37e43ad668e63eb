// AllFight: the big boss on the right spawns monsters in three lanes; the five hero tokens wait on a shelf
// at the bottom left and are dragged onto the lane slots, where their hero (made on the first drop) fights.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using OBTAVEL_Prototype;
using static Blank;

public static partial class SceneBuilder
{
    // Token (named after the hero), the enemy it beats (its tag, the enemy's name) and the hero's script,
    // in the order of AllFightController.bosses and colours (the same index).
    static readonly (string token, string enemy, Type enemyType, Type hero)[] AllFightTeams =
    {
        ("Bat", "Lava", typeof(LavaController), typeof(BatmanHiroFight)),
        ("Hulk", "Slime", typeof(SlimeController), typeof(HulkHiroFight)),
        ("Iron", "Flower", typeof(FlowerController), typeof(IronManHiroFight)),
        ("Super", "Cloud", typeof(CloudController), typeof(SuperManHiroFight)),
        ("Spider", "Water", typeof(WaterControllerAllFight), typeof(SpiderManHiroFight)),
    };
    static readonly float[] AllFightLanes = { 7, 2, -3 };

    static void AllFightScene()
    {
        // A wide view: the tokens are dragged at x -20..-7 (DragablePersAllFight), the boss stands near x 20.
        var cam = Camera(12);
        cam.transform.position = new Vector3(6, 0, -10);
        cam.gameObject.AddComponent<C_CamMove>();

        var fight = Obj("AllFight").AddComponent<AllFightController>();
        var ui = Obj("UI").AddComponent<UIController>();
        ui.playgroundGUI = Obj("HUD", 0, 0, ui.transform, false);
        ui.winScreen = AllFightPicture("WinScreen", 0, 0, ui.transform, false);
        ui.fallScreen = AllFightPicture("FailScreen", 0, 0, ui.transform, false);
        fight.UI = ui;
        fight.Health = Obj("TeamBar", 0, 10.5f, ui.playgroundGUI.transform).AddComponent<Image>();
        fight.Health.fillAmount = 0.5f;
        fight.fireworks = AllFightPicture("Fireworks", 0, 5, null, false);
        fight.Hand = AllFightPicture("Hand", 0, 0, null, false).AddComponent<Hand>();

        var boss = AllFightPicture("Boss", 30, 5.47f);
        boss.AddComponent<Animator>();
        fight.BOSS = boss.AddComponent<C_MainBoss>();
        fight.BOSS.pointDestination = Obj("BossExit", 40, 5.47f).transform;
        boss.AddComponent<AllFightBossClip>();

        fight.poses = AllFightLanes.Select((y, i) => Obj("Spawn" + (i + 1), 16, y).transform).ToList();
        fight.heroPoses = AllFightLanes.Select((y, i) =>
        {
            var slot = Sprite("Slot" + (i + 1), -12, y, size: 3);
            slot.AddComponent<DropPesonResiverAllFight>().IDPos = i;
            return slot.transform;
        }).ToList();
        var wall = Obj("Wall", -21, 0);
        wall.tag = "Box";
        wall.AddComponent<BoxCollider2D>().size = new Vector2(1, 30);

        fight.bosses = AllFightTeams.Select((t, i) => AllFightEnemy(t.enemy, t.enemyType, i)).ToArray();
        fight.colours = AllFightTeams.Select((t, i) => AllFightToken(t.token, t.enemy, t.hero, i)).ToArray();
        fight.heroes = AllFightTeams.Select((t, i) => AllFightPicture("LineUp" + t.token, -10 + 3 * i, 0)).ToList();

        var pools = new[] { "SparksExplosionBigger", "meteor_blast_big", "SlimeCloud", "Hit_Electric", "Smoke" }.Select(n =>
        {
            var fx = AllFightPicture(n, 0, 0);
            Engine.Template(fx);
            return new PoolManager.PoolPart { name = n, prefab = fx.AddComponent<PoolObject>(), count = 2 };
        }).ToArray();
        typeof(PoolSetup).GetField("pools", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Obj("Pools").AddComponent<PoolSetup>(), pools);
        Fill(fight);
    }

    static GameObject AllFightPicture(string name, float x, float y, Transform parent = null, bool active = true)
    {
        var go = Obj(name, x, y, parent, active);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return go;
    }

    // A monster prefab: its body walks left (the Lava and Flower scripts walk "right" and "down", so their
    // prefabs are turned), with a health bar; the tag is what the heroes' rays and the tokens compare.
    static GameObject AllFightEnemy(string name, Type type, int index)
    {
        var go = Sprite(name, 0, 0, size: 2);
        go.tag = name;
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        if (type == typeof(LavaController)) go.AddComponent<Animator>();
        if (type == typeof(LavaController)) go.transform.rotation = Quaternion.Euler(0, 180, 0);
        if (type == typeof(FlowerController)) go.transform.rotation = Quaternion.Euler(0, 0, -90);
        var enemy = (AAllFightBossController)go.AddComponent(type);
        enemy.index = index;
        enemy.Health = Obj("Health", 0, 1.5f, go.transform).AddComponent<Image>();
        Engine.Template(go);
        return go;
    }

    // A token on its shelf place (collider off until the line-up shrinks), tagged with the enemy it beats.
    // Its Peppa prefab is the hero that stands on the slot: the first child, with the collider the monsters hit.
    static GameObject AllFightToken(string name, string enemy, Type heroType, int index)
    {
        var shelf = Obj("Shelf" + name, -19 + 2.5f * index, -10);
        var token = Sprite(name, 0, 0, shelf.transform);
        token.tag = enemy;
        token.transform.localScale = new Vector3(2, 2, 0);
        token.GetComponent<BoxCollider2D>().enabled = false;
        var colour = token.AddComponent<ColourController>();
        token.AddComponent<DragablePersAllFight>();

        var hero = Sprite("Hero" + name);
        hero.tag = "Personage";
        var fighter = (AHeroFight)hero.AddComponent(heroType);
        fighter.HeroAnim = hero.AddComponent<Animator>();
        fighter.HeroParticleWeapons = Obj("Weapon", 0, 0, hero.transform).AddComponent<ParticleWeapon>();
        fighter.HeroParticleWeapons.Particles = AllFightParticles(fighter.HeroParticleWeapons.transform);
        if (fighter is IronManHiroFight iron)
        {
            iron.weapoon = Obj("Weapoon", 0, 0, hero.transform).AddComponent<ParticleWeapoonAllFight>();
            iron.weapoon.Particles = AllFightParticles(iron.weapoon.transform);
        }
        Fill(fighter);
        Engine.Template(hero);
        colour.Peppa = hero;
        return token;
    }

    static ParticleSystem AllFightParticles(Transform weapon)
    {
        var go = Obj("Particles", 0, 0, weapon);
        go.AddComponent<AllParticleScrypt>();
        go.AddComponent<AllFightSpray>();
        return go.AddComponent<ParticleSystem>();
    }

    // Stand-in for the weapon's particles flying right: while they play, every 0.1 s they hit the first
    // monster on the line to the right (OnParticleCollision through the engine).
    class AllFightSpray : MonoBehaviour
    {
        float next;

        void Update()
        {
            var ps = GetComponent<ParticleSystem>();
            if (!ps.isPlaying || Time.time < next) return;
            next = Time.time + 0.1f;
            var hit = Physics2D.RaycastAll(transform.position, Vector2.right).FirstOrDefault(h => h.collider.GetComponent<AAllFightBossController>() != null);
            if (hit.collider != null) Engine.ParticleHit(ps, hit.collider.gameObject);
        }
    }

    // The boss's attack clips ("At", "At3") call the animation event CreateMonster 0.5 s in.
    class AllFightBossClip : MonoBehaviour
    {
        void OnEnable() { Engine.AnimatorTrigger += Clip; }
        void OnDisable() { Engine.AnimatorTrigger -= Clip; }
        void Clip(Animator a, string name)
        {
            if (a.gameObject == gameObject && (name == "At" || name == "At3")) Invoke("Spawn", 0.5f);
        }
        void Spawn() { GetComponent<C_MainBoss>().CreateMonster(); }
    }
}
