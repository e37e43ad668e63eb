// The menu objects (pause, settings, language, more games) that the scenes use (placeholder until its issue).
using UnityEngine;
using static Blank;

public static partial class SceneBuilder
{
    static void Menus(string scene) { }
}
