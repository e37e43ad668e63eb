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

    // The running hero of the playgrounds, tapped obstacles' enemy.
    static GameObject PlaygroundHero(GD.Powers power)
    {
        var hero = Sprite("Hero_" + power);
        hero.tag = "Personage";
        hero.AddComponent<Animator>();
        hero.AddComponent<ShotInBossPlayground>();
        hero.With<PersonageHero>().Type = (PersonageHero.HeroType)(int)power;
        return hero;
    }

    static GameObject Template(GameObject go)
    {
        Engine.Template(go);
        return go;
    }
}
