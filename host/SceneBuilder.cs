// Builds each scene the game loads by name: the scripts of that scene and the objects their fields
// and look-ups need, as blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneBuilder
{
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
    {
        { "Intro", IntroScene },
        { "DressUp", DressUpScene }, { "DressOff", DressOffScene },
        { "Road", RoadScene }, { "Sky", SkyScene }, { "RoadMylt", RoadMyltScene },
        { "PlayGround_Meteor", PlaygroundScene }, { "PlayGround_Water", PlaygroundScene },
        { "PlayGround_Spiders", PlaygroundScene }, { "PlayGround_Tornado", PlaygroundScene },
        { "PlayGround_Cloud", PlaygroundScene }, { "Playground_Slime", PlaygroundScene },
        { "Playground_Flower", PlaygroundScene },
        { "Fight_Meteor", FightScene }, { "Fight_Water", FightScene }, { "Fight_Spider", FightScene },
        { "Fight_Tornado", FightScene }, { "Fight_Cloud", FightScene }, { "Fight_Slime", FightScene },
        { "Fight_Flower", FightScene }, { "TrainFight", FightScene },
        { "AllFight", AllFightScene },
    };

    public static void Build(string name)
    {
        if (scenes.TryGetValue(name, out var build)) build();
        Menus(name);
    }
}
