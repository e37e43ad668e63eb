// Fight scenes (placeholder until their issue builds them).
using UnityEngine;
using static Blank;

public static partial class SceneBuilder
{
    static void FightScene() { Camera(); }
}
