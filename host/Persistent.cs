// The objects the first scene would hold across scenes: the game's content table (GD.Instance) with the
// playground hero, the win-pose hero of each power and the cheering families, as templates.
using System;
using UnityEngine;
using static Blank;

public static class Persistent
{
    public static void AddHeroes(GameObject game)
    {
        var gd = Obj("GD").AddComponent<GD.Instance>();
        gd.heroes = new GD.Hero[5];
        gd.winHeroes = new GD.Hero[5];
        for (int i = 0; i < 5; i++)
        {
            var power = (GD.Powers)i;
            gd.heroes[i] = new GD.Hero { type = power, Object = Template(PlaygroundHero(power)) };
            gd.winHeroes[i] = new GD.Hero { type = power, Object = Template(Sprite("WinHero_" + power).With<Animator>().gameObject) };
        }
        var animals = Enum.GetNames(typeof(GD.Animal));
        gd.families = new GameObject[animals.Length];
        for (int i = 0; i < animals.Length; i++)
            gd.families[i] = Template(Sprite("Family_" + animals[i]).With<Animator>().gameObject);
    }

    // The running hero of the playgrounds: out of the reach of his own rays (layer 2), a trigger that
    // marks obstacles near ahead, and his shot with the tag of his power.
    static GameObject PlaygroundHero(GD.Powers power)
    {
        var hero = Sprite("Hero_" + power);
        hero.tag = "Personage";
        hero.layer = 2;
        hero.AddComponent<Animator>();
        hero.AddComponent<Rigidbody2D>().isKinematic = true;
        var near = Obj("Reach", 3.75f, 3.3f, hero.transform);
        near.layer = 2;
        var reach = near.AddComponent<BoxCollider2D>();
        reach.size = new Vector2(7.5f, 6.7f);
        reach.isTrigger = true;
        var fire = Sprite("fire", 0.5f, 0.5f, hero.transform, 0.5f, false);
        fire.layer = 2;
        fire.tag = new[] { "Liser", "Web", "Mouses", "Scream", "Fire" }[(int)power];
        fire.AddComponent<Rigidbody2D>().isKinematic = true;
        hero.AddComponent<ShotInBossPlayground>().fire = fire;
        var p = hero.With<PersonageHero>();
        p.Type = (PersonageHero.HeroType)power;
        p.LayerMask = ~(1 << 2 | 1 << 18);
        p.HeroParticleWeapons.Particles = p.HeroParticleWeapons.gameObject.AddComponent<ParticleSystem>();
        return hero;
    }

    static GameObject Template(GameObject go)
    {
        Engine.Template(go);
        return go;
    }
}
