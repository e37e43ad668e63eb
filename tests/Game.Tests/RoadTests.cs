/*
 * Runs the road and sky levels through the Play harness with a fixed seed. Start boots, sets the
 * hero, boss and training flags on the controller singleton, and switches to the level. Most tests
 * then feed scripted "wait", "hold" and "tap" commands through Do and search the captured output
 * for sound, music and scene lines. Hit places one pooled obstacle ahead of the hero and steps the
 * engine to measure the fuel change and background speed. Other tests cover the time-out and
 * fuel-out endings, tutorial listener cleanup, pooled effects and a standalone decorated parallax
 * layer.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoadTests
{
    // Boots, then goes straight to the level as choosing a costume and dressing up would.
    static Play Start(Heroes hero, Scenes scene, bool trained, Bosses boss = Bosses.LavaMonster)
    {
        var p = new Play();
        // Seeding first keeps random choices the same on each run, which the exact sound, position
        // and count checks rely on.
        Engine.Seed(7);
        // Clears tweens and audio streams left by any earlier test so they cannot act in this one.
        DOTween.KillAll();
        AudioController.ReleaseStreams();
        var game = C_Game_Controller.Instance;
        game.currentHero = hero;
        game.currentBoss = boss;
        // Both flags take the same value: true skips the tutorial's wait for a touch, and false
        // keeps it, as TheFirstTimeTheLevelWaitsForATouch checks.
        game.trainRoadDone = game.trainSkyDone = trained;
        SceneLoader.Instance.SwitchToScene(scene);
        // The scene switch only takes effect after a step, so the returned play is already inside
        // the level.
        Engine.Step();
        return p;
    }

    /// <summary>
    /// First throws if no active object carries an AHeroRoadController, so a test using Hero fails
    /// loudly when the hero is absent.
    /// </summary>
    static GameObject Hero => Engine.Objects.First(g => g.activeInHierarchy && g.GetComponent<AHeroRoadController>() != null);
    /// <summary>
    /// The Fuel image's fill amount; it reads 1 while the tank is full, as the tutorial test
    /// asserts.
    /// </summary>
    static float Fuel => Play.Find("Fuel").GetComponent<Image>().fillAmount;
    static int Obstacles => Play.Find("Track").transform.childCount;

    // An obstacle from the level's pool just ahead of the hero on the moving track: the change of fuel at the
    // contact and the background's speed after it.
    static float Hit(string obstacle, out float speed)
    {
        // Placed 1.5 units ahead on x at the hero's height, so the moving track brings it into
        // contact within the 15 steps.
        var o = PoolManager.GetObject(obstacle, Hero.transform.position + new Vector3(1.5f, 0));
        // Parenting to Track makes the obstacle move with the track and counts it among Obstacles.
        o.transform.parent = Play.Find("Track").transform;
        float change = 0;
        // 10 is taken as the resting speed; speed keeps the last value that differs from it, so a
        // boost to 20 is reported even if the speed later returns to 10.
        speed = 10;
        for (int i = 0; i < 15; i++)
        {
            float before = Fuel;
            Engine.Step();
            // Keeps the signed change of the single largest step, e.g. a step from 0.9 to 0.8
            // gives -0.1 even if fuel also drifts slightly on other steps.
            if (Mathf.Abs(Fuel - before) > Mathf.Abs(change)) change = Fuel - before;
            if (ParalaxBackground.Instance.Movespeed != 10) speed = ParalaxBackground.Instance.Movespeed;
        }
        return change;
    }

    [Fact]
    public void DriveSteersThroughObstaclesToTheThreatsPlayground()
    {
        using (var p = Start(Heroes.HippaHulk, Scenes.Road, true, Bosses.WaterMonster))
        {
            // Holding Lane4 for three seconds moves the hero to the y range checked below.
            var o = p.Do("wait 5", "hold Lane4 3");
            Assert.Contains("sound: hp - 40", o);
            // hp - 51 plays only while an untrained level waits for a touch, so its absence shows
            // the trained start skipped the wait.
            Assert.DoesNotContain("hp - 51", o);
            Assert.InRange(Hero.transform.position.y, -2.6f, -2.4f);
            o += p.Do("wait 55");
            // The whole Output is searched because this music may start before the first Do.
            Assert.Contains("music: Mashina", p.Output);
            Assert.Contains("music: alarm", o);
            // The seeded stream decides which obstacles come, so at least three of the five
            // contact sounds are required.
            Assert.True(new[] { "Batareiki", "car-hole", "vzriv", "Puddle", "Strelka" }.Count(s => o.Contains("sound: " + s)) >= 3);
            Assert.Contains("sound: hp - 48", o);
            Assert.Contains("scene: PlayGround_Water", o);
            Assert.DoesNotContain("exception:", p.Output);
        }
    }

    [Fact]
    public void FlightEndsInRoadMyltAndThenThePlayground()
    {
        using (var p = Start(Heroes.SpiderHippa, Scenes.Sky, true, Bosses.SpiderMonster))
        {
            var o = p.Do("wait 5", "hold Lane1 3", "wait 60");
            Assert.Contains("sound: hp - 39", o);
            Assert.Contains("sound: Batareiki", o);
            Assert.Contains("sound: yletel", o);
            Assert.Contains("scene: RoadMylt", o);
            // IndexOf returns -1 for a missing line, so this also fails if hp - 48 never plays.
            Assert.True(o.IndexOf("sound: hp - 48") > o.IndexOf("scene: RoadMylt"));
            Assert.Contains("scene: PlayGround_Spiders", o);
            Assert.DoesNotContain("exception:", p.Output);
        }
    }

    [Fact]
    public void ArrivalAfterTheTimeRanOutPlacesTheBossAndAttacks()
    {
        using (var p = Start(Heroes.IronHippa, Scenes.Sky, true))
        {
            // A three-second level runs out during the first wait.
            Object.FindObjectOfType<SkyController>().levelTime = 3;
            var o = p.Do("wait 12.5");
            Assert.True(C_Game_Controller.Instance.timelEnd);
            // hp - 47 is heard when fuel runs out, so its absence shows the level ended on time.
            Assert.DoesNotContain("hp - 47", o);
            Assert.Contains("scene: RoadMylt", o);
            o = p.Do("wait 3");
            Assert.Equal(new Vector3(17.9f, -0.2f, 0), Play.Find("LavaMonster").transform.position);
            // The hero is absent at this point and returns two seconds later.
            Assert.True(Play.Find("ironHippa") == null);
            o += p.Do("wait 2");
            Assert.NotNull(Play.Find("ironHippa"));
            Assert.Contains("sound: hp - 48", o);
            Assert.Contains("scene: PlayGround_Meteor", o + p.Do("wait 3"));
        }
    }

    [Theory]
    [InlineData(Heroes.HippaBetman, Scenes.Road)]
    [InlineData(Heroes.SuperHippa, Scenes.Sky)]
    public void TheFirstTimeTheLevelWaitsForATouch(Heroes hero, Scenes scene)
    {
        using (var p = Start(hero, scene, false))
        {
            p.Do("wait 10");
            Assert.Contains("sound: hp - 51", p.Output);
            // No obstacles and a full tank show that nothing has started during ten seconds
            // without input.
            Assert.Equal(0, Obstacles);
            Assert.Equal(1, Fuel);
            // The short hold is the touch that ends the wait; afterwards the level's training flag
            // must be set.
            var o = p.Do("hold Lane2 0.5", "wait 8");
            Assert.True(scene == Scenes.Road ? C_Game_Controller.Instance.trainRoadDone : C_Game_Controller.Instance.trainSkyDone);
            // Road and sky each play their own sound once the level starts.
            Assert.Contains(scene == Scenes.Road ? "sound: hp - 40" : "sound: hp - 52", o);
            Assert.True(Obstacles > 0 && Fuel < 1);
        }
    }

    // AHeroRoadController's contact branches, in the tutorial's pause (no obstacle stream): after two losses,
    // each obstacle's change of fuel, its sound and the background's speed (boost, puddle, knock-back).
    [Theory]
    [InlineData(Heroes.HippaBetman, "Hole", -0.1f, "car-hole", 10f)]
    [InlineData(Heroes.HippaBetman, "Buckler", -0.1f, "vzriv", 20f)]
    [InlineData(Heroes.HippaHulk, "Wheel", -0.1f, "vzriv", 20f)]
    [InlineData(Heroes.HippaBetman, "Water", -0.1f, "Puddle", 11f)]
    [InlineData(Heroes.HippaHulk, "Meat", 0.2f, "Batareiki", 10f)]
    [InlineData(Heroes.HippaHulk, "Arow", 0f, "Strelka", 21f)]
    [InlineData(Heroes.SuperHippa, "Balloon", -0.1f, "vzriv", 10f)]
    [InlineData(Heroes.SpiderHippa, "Plane", -0.1f, "vzriv", 10f)]
    [InlineData(Heroes.IronHippa, "Crow", -0.1f, "VoronaCollision", 10f)]
    [InlineData(Heroes.SuperHippa, "Crystal", 0.2f, "Batareiki", 10f)]
    public void ContactsTakeOrGiveFuel(Heroes hero, string obstacle, float change, string sound, float speed)
    {
        // The two road heroes play the Road scene and the others play the Sky scene.
        bool road = hero == Heroes.HippaBetman || hero == Heroes.HippaHulk;
        using (var p = Start(hero, road ? Scenes.Road : Scenes.Sky, false))
        {
            int holes = 0;
            AHeroRoadController.CallBack hole = () => holes++;
            AHeroRoadController.GotInHole += hole;
            // Two hits of about -0.1 leave fuel near 0.8, so a gain of 0.2 from Meat or Crystal
            // brings it back to about 1.
            for (int i = 0; i < 2; i++) Assert.InRange(Hit(road ? "Hole" : "Balloon", out _), -0.11f, -0.09f);
            // The handler is removed before the hit under test, so only the two setup hits are
            // counted.
            AHeroRoadController.GotInHole -= hole;
            Assert.Equal(road ? 2 : 0, holes); // one GotInHole a hole
            p.Do("wait 3");
            // Marks the output length so only sounds from the next hit are searched.
            int from = p.Output.Length;
            Assert.InRange(Hit(obstacle, out float after), change - 0.01f, change + 0.01f);
            Assert.Contains("sound: " + sound, p.Output.Substring(from));
            // Exact values: 20 after Buckler or Wheel, 11 after Water, 21 after Arow, and 10 when
            // the speed never changed during Hit's steps.
            Assert.Equal(speed, after);
            p.Do("hold Lane2 0.1", "wait 3.5"); // the tutorial ends: its listener leaves AHeroRoadController.StartSwipe
        }
    }

    // Two bucklers and two puddles in quick succession: each explosion and splash goes back to its pool.
    [Fact]
    public void QuickHitsReturnEachEffect()
    {
        using (var p = Start(Heroes.HippaBetman, Scenes.Road, false))
        {
            // Every hit must lower the fuel, and none may wait for an earlier effect to finish.
            foreach (var o in new[] { "Buckler", "Buckler", "Water", "Water" }) Assert.True(Hit(o, out _) < 0);
            p.Do("wait 3");
            // Three seconds after the last hit, no explosion or splash may still be active.
            Assert.DoesNotContain(Engine.Objects, g => g.activeInHierarchy && (g.name.StartsWith("ComicExplosion") || g.name.StartsWith("WaterSplash")));
        }
    }

    // Home during the road's tutorial, then the sky's: its first touch starts the sky alone.
    [Fact]
    public void LeavingTheTutorialLeavesNoListener()
    {
        using (var p = Start(Heroes.HippaBetman, Scenes.Road, false))
        {
            // Leaves through the home button while the road tutorial still waits, then opens the
            // sky directly without Start.
            p.Do("wait 2", "tap HomeButton", "wait 1");
            C_Game_Controller.Instance.currentHero = Heroes.SuperHippa;
            SceneLoader.Instance.SwitchToScene(Scenes.Sky);
            var o = p.Do("wait 2", "hold Lane2 0.5", "wait 8");
            Assert.Contains("sound: hp - 52", o);
            // hp - 40 is the road's start sound, so its absence shows the road's listener did not
            // react to the sky's touch.
            Assert.DoesNotContain("hp - 40", o);
            // Road training stays unfinished because its tutorial never got a touch.
            Assert.False(C_Game_Controller.Instance.trainRoadDone);
        }
    }

    // A decorated layer placed at an offset: it moves by its share of the shift alone, each tile gets a
    // decoration from the layer's prefabs, and a tile past the left edge goes one step after the last.
    [Fact]
    public void DecoratedLayerScrollsAndWrapsInStep()
    {
        using (new Play(boot: false))
        {
            Engine.Reset();
            var plan = new GameObject("Plan").AddComponent<ParalaxPlanDecorated>();
            var tile = new Sprite { name = "Tile", bounds = new Bounds(Vector3.zero, new Vector3(10, 1, 0)) };
            plan.BackgroundGroup = plan.transform;
            plan.Offset = new Vector2(2, 0);
            plan.Decor = true;
            plan.Sprites = new[] { tile };
            // Three tiles, each 10 units wide, all parented to the layer.
            plan.BacksSR = Enumerable.Range(0, 3).Select(i => new GameObject("Tile" + i).AddComponent<SpriteRenderer>()).ToArray();
            plan.BacksT = plan.BacksSR.Select(r => { r.sprite = tile; r.transform.SetParent(plan.transform); return r.transform; }).ToArray();
            // One decoration position and one prefab, so a decorated tile gets exactly one child.
            plan.BackgroundDecPos = new List<ParalaxPlanDecorated.BackDecorPos> { new ParalaxPlanDecorated.BackDecorPos(new[] { Vector2.zero }) };
            plan.DecPrefab = new[] { new GameObject("Bush") };
            plan.DecPrefabFixed = new ParalaxPlanDecorated.BackDecorFixed[0];
            plan.Init(Vector2.zero, 10);
            // Thirteen moves of 2 to the right, with the layer placed at an offset of 2.
            for (int i = 0; i < 13; i++) plan.MoveBackground(Vector2.right, Vector2.zero, 2);
            Assert.Equal(-24, plan.transform.position.x);
            // Tile 0 is the one that wrapped: it ends at 99, after tile 2 at 66.
            Assert.Equal(new[] { 99f, 33, 66 }, plan.BacksT.Select(t => t.localPosition.x));
            Assert.Equal(1, plan.BacksT[1].childCount);
        }
    }

    [Fact]
    public void WhenTheTimeRunsOutTheHeroAttacksTheBoss()
    {
        using (var p = Start(Heroes.HippaBetman, Scenes.Road, true, Bosses.CloudMonster))
        {
            // A three-second level runs out during the first wait.
            Object.FindObjectOfType<RoadController>().levelTime = 3;
            p.Do("wait 8.5");
            Assert.True(C_Game_Controller.Instance.timelEnd);
            Assert.Null(Play.Find("Timer"));
            Assert.Null(Play.Find("Fuel"));
            // Once time is up, the timer and fuel gauge are gone and the hero's collider is off,
            // so nothing more can be hit.
            Assert.False(Hero.GetComponent<Collider2D>().enabled);
            var o = p.Do("wait 6.5");
            Assert.NotNull(Play.Find("CloudMonster"));
            // After 6.5 more seconds the boss is present and the hero's active animation is an
            // attack.
            Assert.Contains("Atack", Hero.GetComponent<Animator>().Active);
            Assert.Contains("sound: hp - 48", o);
            // hp - 47 is the fuel-out sound, so its absence shows the ending came from time alone.
            Assert.DoesNotContain("hp - 47", p.Output);
            Assert.Contains("scene: PlayGround_Cloud", p.Do("wait 3"));
        }
    }

    [Fact]
    public void WhenTheFuelRunsOutTheHeroGetsOutAndRuns()
    {
        using (var p = Start(Heroes.HippaHulk, Scenes.Road, true, Bosses.SlimeMonster))
        {
            p.Do("wait 1");
            Hero.transform.position = new Vector3(-5, 4.5f, 0); // above the lanes: nothing to hit or pick up
            var o = p.Do("wait 29");
            Assert.Contains("sound: hp - 47", o);
            // Running out of fuel sets fuelEnd and leaves timelEnd unset.
            Assert.True(C_Game_Controller.Instance.fuelEnd);
            Assert.False(C_Game_Controller.Instance.timelEnd);
            Assert.Null(Play.Find("Timer"));
            Assert.InRange(Object.FindObjectOfType<ParalaxBackground>().Movespeed, 0, 9.9f); // FuelEnd slows the track
            // Thirteen more seconds cover the run to the boss and its attack sound.
            o = p.Do("wait 13");
            Assert.NotNull(Play.Find("hulkHippa"));
            Assert.Null(Play.Find("hulkHippaOld"));
            Assert.NotNull(Play.Find("SlimeMonster"));
            Assert.Contains("sound: hp - 48", o);
            // Output from the next wait is appended because the scene change may land after the
            // thirteen seconds.
            Assert.Contains("scene: Playground_Slime", o + p.Do("wait 3"));
        }
    }
}
