// The seven playgrounds: the threats come at the running hero, taps burst them or make him shoot, a
// threat that reaches him knocks him down, and after 45 s (or GoFightButton at once) the boss fight loads.
using System;
using System.Collections.Generic;
using System.Linq;
using OBTAVEL_Prototype;
using UnityEngine;
using Xunit;

public class PlaygroundTests
{
    // Straight into a playground with the boss and the hero set.
    static Play Start(Scenes scene, Bosses boss)
    {
        var p = new Play();
        C_Game_Controller.Instance.currentBoss = boss;
        BufferManager.SetVar(BufferManager.Vars.PersonageType, GD.Powers.iron);
        SceneLoader.Instance.SwitchToScene(scene);
        Engine.Step();
        return p;
    }

    static PersonageHero Hero => PlaygroundController.Instance.CurrentHero.GetComponent<PersonageHero>();
    static float Speed => PlaygroundController.Instance.ParalaxBack.Movespeed;

    // The object a tap on that name touches (the first on screen), when it is clear of the buttons on the top edge.
    static GameObject Target(string name) => Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name &&
        Math.Abs(o.transform.position.x) < 8.9f && Math.Abs(o.transform.position.y) < 5);
    static bool OnScreen(string name) => Target(name) is GameObject go && Math.Abs(go.transform.position.x) < 8.5f && go.transform.position.y < 3.8f;

    static void Until(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds / Engine.FrameTime && !done(); i++) Engine.Step();
        Assert.True(done());
    }

    [Theory]
    [InlineData(Scenes.PlayGround_Meteor, Bosses.LavaMonster, "Meteor(Clone)", "mt_boom_", "Fight_Meteor")]
    [InlineData(Scenes.PlayGround_Spiders, Bosses.SpiderMonster, "Spider(Clone)", "sp_kill", "Fight_Spider")]
    [InlineData(Scenes.PlayGround_Tornado, Bosses.TornadoMonster, "box", "mt_boom_small", "Fight_Tornado")]
    [InlineData(Scenes.PlayGround_Cloud, Bosses.CloudMonster, "StrikeBall", "electric-impulse-remade", "Fight_Cloud")]
    [InlineData(Scenes.Playground_Slime, Bosses.SlimeMonster, "SlimeBall", "slime", "Fight_Slime")]
    [InlineData(Scenes.Playground_Flower, Bosses.FlowerMonster, "Spike", "kolyska", "Fight_Flower")]
    public void ThreatsComeTappedOnesBurstAndTheFightLoadsAfter45s(Scenes scene, Bosses boss, string threat, string burst, string fight)
    {
        using var p = Start(scene, boss);
        C_Game_Controller.Instance.trainPlaygroundDone = true;
        int bursts = 0;
        for (float end = Time.time + 42; Time.time < end;)
            if (OnScreen(threat) && p.Do("tap " + threat, "wait 1.5").Contains("sound: " + burst)) bursts++;
            else p.Do("wait 0.5");
        Assert.True(bursts > 0);
        Assert.True(PlaygroundController.Instance.Timer.fillAmount < 0.1f);
        Assert.Contains("scene: " + fight, p.Do("wait 4"));
        Assert.DoesNotContain("exception", p.Output);
    }

    [Fact]
    public void AThreatThatReachesTheHeroKnocksHimDownAndTheBackgroundStopsUntilHeIsUp()
    {
        using var p = Start(Scenes.Playground_Flower, Bosses.FlowerMonster);
        Until(() => p.Output.Contains("sound: padaet 1"), 20);
        Assert.Equal(PersonageHero.state.Falling, Hero.State);
        Assert.Contains("vibrate: 30", p.Output);
        Assert.Equal(0, Speed);
        p.Do("wait 2");
        Assert.Equal(PersonageHero.state.Running, Hero.State);
        Assert.Equal(4.5f, Speed);
    }

    [Fact]
    public void TheHeroStopsBeforeAnObstacleAndRunsOnOnceItIsCleared()
    {
        using var p = Start(Scenes.PlayGround_Spiders, Bosses.SpiderMonster);
        p.Do("wait 2.5");
        Until(() => Speed == 0, 10);
        Assert.Equal(PersonageHero.state.Standing, Hero.State);
        var o = p.Do("tap Spider(Clone)", "wait 3");
        Assert.Contains("sound: im_2", o);
        Assert.Contains("sound: sp_kill", o);
        Assert.Equal(PersonageHero.state.Running, Hero.State);
        Assert.Equal(4.5f, Speed);
    }

    [Fact]
    public void ASlimedLampTappedIsCleaned()
    {
        using var p = Start(Scenes.Playground_Slime, Bosses.SlimeMonster);
        Until(() => OnScreen("LampSlime"), 40);
        var lamp = Target("LampSlime").transform.parent.GetComponent<LampPostSlime>();
        p.Do("tap LampSlime");
        Assert.False(lamp.SlimeElements[0].activeSelf);
        Assert.True(lamp.LightElements[0].activeSelf);
        Assert.True(lamp.greenSplash.activeSelf);
        Until(() => !lamp.gameObject.activeSelf, 10); // back to the pool once it has left the screen
    }

    // A pooled slime ball that bursts again within two seconds: both of its splashes go back to the pool.
    [Fact]
    public void ABallReusedAndBurstAgainLeavesNoSplash()
    {
        using var p = Start(Scenes.Playground_Slime, Bosses.SlimeMonster);
        for (int i = 0; i < 2; i++)
        {
            PoolManager.GetObject("SlimeBall", new Vector3(0, 2, 0));
            p.Do("wait 0.1", "tap SlimeBall");
        }
        p.Do("wait 2.5");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "SlimeCloud" && o.activeInHierarchy);
    }

    // A tapped small tornado that comes back from the pool is not pooled by the 20-second timer of its first use.
    [Fact]
    public void ATappedTornadoReusedStays()
    {
        using var p = Start(Scenes.PlayGround_Tornado, Bosses.TornadoMonster);
        var tornado = PoolManager.GetObject("TornadoSmall", new Vector3(0, 2, 0));
        p.Do("wait 0.1", "tap TornadoSmall");
        Assert.False(tornado.activeSelf);
        Assert.Same(tornado, PoolManager.GetObject("TornadoSmall", new Vector3(30, 0, 0)));
        p.Do("wait 21");
        Assert.True(tornado.activeSelf);
    }

    [Theory]
    [InlineData(Scenes.PlayGround_Tornado, Bosses.TornadoMonster, "Fight_Tornado")]
    [InlineData(Scenes.Playground_Flower, Bosses.FlowerMonster, "TrainFight")]
    public void GoFightSkipsToTheBossAtOnce(Scenes scene, Bosses boss, string fight)
    {
        using var p = Start(scene, boss);
        Assert.Contains("scene: " + fight, p.Do("wait 1", "tap GoFight"));
    }

    [Fact]
    public void TheWaterPlaygroundHasTheHeroTheTimerAndTheBossSparks()
    {
        using var p = Start(Scenes.PlayGround_Water, Bosses.WaterMonster);
        var o = p.Do("wait 3", "tap WaterMonster", "wait 1");
        Assert.Contains("sound: im_2", o);
        Assert.Contains("sound: shot", o);
        Assert.NotNull(Play.Find("SparksExplosionBigger"));
        Assert.Contains("scene: Fight_Water", p.Do("wait 42"));
    }

    // PersonageHero.OnFingerDown: a far shot only right of the hero; a close-hit obstacle is hit only when he
    // is near it, otherwise he shoots at it and it stays.
    [Fact]
    public void HeroTapBranches()
    {
        using var p = Start(Scenes.PlayGround_Water, Bosses.WaterMonster);
        p.Do("wait 3");
        new GameObject("Behind").transform.position = new Vector3(-8.5f, 0, 0);
        new GameObject("Ahead").transform.position = new Vector3(3, 2, 0);
        Assert.DoesNotContain("im_2", p.Do("tap Behind", "wait 1"));
        Assert.Contains("sound: im_2", p.Do("tap Ahead", "wait 1"));

        var rock = new GameObject("Rock");
        rock.transform.position = new Vector3(0, -4, 0);
        rock.AddComponent<BoxCollider2D>();
        var obst = rock.AddComponent<Obsticle>();
        obst.CloseHit = true;
        Engine.Step();
        var far = p.Do("tap Rock", "wait 1");
        Assert.Contains("sound: im_2", far);
        Assert.True(rock.activeSelf);
        obst.SetNearMark();
        var close = p.Do("tap Rock", "wait 1");
        Assert.Contains("sound: im_1", close);
        Assert.DoesNotContain("im_2", close);
        Assert.False(rock.activeSelf);
    }

    // Playground_sity_cloud: 3 s after the start a lightning strike every 3 s, a strike ball every 10 s.
    [Fact]
    public void CloudSpawnerTiming()
    {
        using var p = Start(Scenes.PlayGround_Cloud, Bosses.CloudMonster);
        float t0 = Time.time;
        var strikes = new List<float>();
        var balls = new List<float>();
        for (int i = 0; i < 700; i++)
        {
            var n = Engine.Objects.Count(o => o.name == "StrikeBall" && o.activeInHierarchy);
            if (p.Do("wait 0.02").Contains("throu_electric-remade")) strikes.Add(Time.time - t0);
            if (Engine.Objects.Count(o => o.name == "StrikeBall" && o.activeInHierarchy) > n) balls.Add(Time.time - t0);
        }
        Assert.Equal(new[] { 3f, 6, 9, 12 }, strikes.Select(t => (float)Math.Round(t)).ToArray());
        Assert.Equal(new[] { 3f, 13 }, balls.Select(t => (float)Math.Round(t)).ToArray());
    }

    // The strike ball falls to its stop position, wherever that stands, before it is thrown.
    [Fact]
    public void TheStrikeBallStopsAtItsStopPosition()
    {
        using var p = Start(Scenes.PlayGround_Cloud, Bosses.CloudMonster);
        var stop = Play.Find("StrikeBallStop").transform;
        stop.position = new Vector3(2, 1, 0);
        p.Do("wait 5.9");
        Assert.Contains(Engine.Objects, o => o.name == "StrikeBall" && o.activeInHierarchy && Vector3.Distance(o.transform.position, stop.position) < 0.6f);
    }
}
