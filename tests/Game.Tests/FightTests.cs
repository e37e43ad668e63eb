// The boss fights: a win and a loss played through the host, then the health rules and end branches.
using System.Linq;
using System.Text.RegularExpressions;
using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests
{
    // Boots the game, then starts the fight as the playground would, with that hero and boss.
    static Play Fight(Scenes scene, Heroes hero, Bosses boss)
    {
        var p = new Play();
        Engine.Seed(1);
        var game = C_Game_Controller.Instance;
        // The controller is reloaded before hero and boss are set, so the reload cannot replace
        // those two choices; the countWin check in AtOneTheHeroWinsAndAtZeroTheBossWins relies on
        // this reload.
        game.ReloadGameController();
        game.currentHero = hero;
        game.currentBoss = boss;
        // The hero reaches GD.Powers through its number, so the two enums must keep matching
        // values.
        BufferManager.SetVar(BufferManager.Vars.PersonageType, (GD.Powers)(int)hero);
        SceneLoader.Instance.SwitchToScene(scene);
        Engine.Step();
        // Kept in a static field that each Fight call replaces; Health and the tests read it.
        bar = Play.Find("Health").GetComponent<Image>();
        return p;
    }

    static Image bar;
    static float Health => bar.fillAmount;
    static C_Game_Controller Game => C_Game_Controller.Instance;

    // A player's fight: burst the bullets that come close, shield from streams and webs, tap the small
    // cloud, tap the tied hero free, otherwise shoot at the boss once a second.
    static void Beat(Play p, string boss, string hero, string bullet)
    {
        // -9 lets the first shot go at once, since Time.time minus -9 is at least 1.05.
        float last = -9;
        // At most 3000 commands, stopping as soon as either side has won.
        for (int i = 0; i < 3000 && !Game.hero_is_win && !Game.boss_is_win; i++)
        {
            // A bullet counts as close while its x lies between -4 and 2.5.
            var b = Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name.StartsWith(bullet) && o.transform.position.x < 2.5f && o.transform.position.x > -4);
            // Order of choice: burst a close bullet, tap the small cloud, shield from a web, meet
            // a stream (the flower's by tapping the tied hero), shoot once 1.05 s have passed,
            // otherwise wait 0.2 s.
            string c = b != null ? "tap " + b.name
                : Play.Find("SmallCloud(Clone)") != null ? "tap SmallCloud(Clone)"
                : Play.Find("SpiderWeb") != null ? "hold AuraButton 0.5"
                : Fight_Controller.isStreamActive ? (boss == "FlowerMonster" ? "tap " + hero : "hold AuraButton 0.5")
                : Time.time - last >= 1.05f ? "tap " + boss : "wait 0.2";
            // Every tap resets last, bullet and cloud taps too, so a shot comes only 1.05 s or
            // more after any tap.
            if (c.StartsWith("tap")) last = Time.time;
            p.Do(c);
        }
    }

    [Fact]
    public void BeatingTheSpiderWinsBalloonsAndAStarThenDressOff()
    {
        using (var p = Fight(Scenes.Fight_Spider, Heroes.SpiderHippa, Bosses.SpiderMonster))
        {
            Beat(p, "SpiderMonster", "SpiderHippa", "SpiderBall");
            Assert.True(Game.hero_is_win);
            Assert.True(Game.levelIsDone);
            // A win leaves the bar full at 1.
            Assert.Equal(1, Health);
            Assert.Contains("sound: sp_2", p.Output);
            Assert.Contains("log: Web", p.Output);
            Assert.Contains("sound: pautina", p.Output);

            var end = p.Do("wait 13");
            Assert.Contains("sound: b-1", p.Output);
            Assert.Contains("sound: b-3", end);
            // Any one of five sounds in that range may play.
            Assert.Matches("sound: hp - 2[1-5]", end);
            Assert.NotNull(Play.Find("WinScreen"));
            Assert.NotNull(Play.Find("WinHero_spider(Clone)"));
            Assert.Contains(Engine.Objects, o => o.activeInHierarchy && o.name.StartsWith("Family_"));
            Assert.Null(Play.Find("SpiderMonster"));
            // At least 15 balloons are active on the win screen.
            Assert.True(Engine.Objects.Count(o => o.activeInHierarchy && o.name == "Balloon(Clone)") >= 15);
            // Each balloon's centre of mass on its body.
            Assert.All(Engine.Objects.Where(o => o.activeInHierarchy && o.name == "Balloon(Clone)"), b => Assert.Equal(0, b.GetComponent<Rigidbody2D>().centerOfMass.magnitude, 3));

            var pops = p.Do("tap Balloon(Clone)", "wait 0.3", "tap Balloon(Clone)", "wait 0.3", "tap Balloon(Clone)", "wait 0.3");
            // Counts the pop sounds from three taps; the balloon counter text must show that same
            // number.
            int popped = pops.Split('\n').Count(l => l.StartsWith("sound: BalloonPop"));
            Assert.True(popped >= 3);
            Assert.Equal(popped.ToString(), Play.Find("BalloonCount").GetComponent<Text>().text);
            Assert.Contains("scene: DressOff", p.Do("wait 8"));
            SceneLoader.Instance.SwitchToScene(Scenes.Fight_Spider); // the won fight once more
            Assert.DoesNotContain("exception", p.Do("wait 1"));
        }
    }

    [Fact]
    public void StandingStillLosesToTheLavaBossThenDressOffWithoutAStar()
    {
        using (var p = Fight(Scenes.Fight_Meteor, Heroes.HippaBetman, Bosses.LavaMonster))
        {
            // Standing still: up to 120 one-second waits for the boss to win.
            for (int i = 0; i < 120 && !Game.boss_is_win; i++) p.Do("wait 1");
            Assert.True(Game.boss_is_win);
            Assert.Equal(0, Health);
            Assert.Contains("sound: padaet 1", p.Output);
            p.Do("wait 5");
            Assert.Contains("sound: b-4", p.Output);
            Assert.NotNull(Play.Find("FailScreen"));
            // The hero object is gone and the level is not marked done.
            Assert.Null(Play.Find("HippaBetman"));
            Assert.False(Game.levelIsDone);
            Assert.Contains("scene: DressOff", p.Do("wait 10"));
        }
    }

    [Theory]
    [InlineData(Heroes.SuperHippa, "su_2", "Liser")]
    [InlineData(Heroes.SpiderHippa, "sp_2", "Web")]
    [InlineData(Heroes.HippaBetman, "bt_2", "Mouses")]
    [InlineData(Heroes.HippaHulk, "hk_2", "Scream")]
    [InlineData(Heroes.IronHippa, "im_2", "Fire")]
    public void EachHerosOwnShotHitsTheBossForAHundredth(Heroes hero, string sound, string tag)
    {
        using (var p = Fight(Scenes.Fight_Meteor, hero, Bosses.LavaMonster))
        {
            // Each fight starts the bar at 0.5, and one shot of the hero's own kind adds 0.01
            // within 0.9 s.
            Assert.Equal(0.5f, Health);
            var shot = p.Do("tap LavaMonster", "wait 0.9");
            Assert.Contains("sound: " + sound, shot);
            Assert.Contains("log: " + tag, shot);
            Assert.Equal(0.51f, Health, 3);
        }
    }

    [Fact]
    public void ABulletThatReachesTheHeroCostsFiveHundredthsAndHeFalls()
    {
        using (var p = Fight(Scenes.Fight_Meteor, Heroes.HippaHulk, Bosses.LavaMonster))
        {
            // A meteor put right on the hero hits at once: 0.5 - 0.05 = 0.45, and he falls.
            PoolManager.GetObject("Meteor", Play.Find("HippaHulk").transform.position);
            Assert.Contains("sound: padaet 1", p.Do("wait 0.1"));
            Assert.Equal(0.45f, Health, 3);
            Assert.Contains("Fall", Play.Find("HippaHulk").GetComponent<Animator>().Active);
        }
    }

    [Fact]
    public void TheWaterStreamDrainsTheBarUnlessTheAuraIsHeld()
    {
        using (var p = Fight(Scenes.Fight_Water, Heroes.IronHippa, Bosses.WaterMonster))
        {
            var boss = Play.Find("WaterMonster").GetComponent<WaterMonst_fight_controller>();
            // The stream is started directly; 3 s of held aura keep the bar above 0.49, then 2 s
            // without it drop the bar below 0.45.
            boss.GoStream();
            Assert.Contains("music: aura", p.Do("hold AuraButton 3"));
            Assert.True(Health > 0.49f);
            p.Do("wait 2");
            Assert.True(Health < 0.45f);
        }
    }

    [Fact]
    public void TheCloudFightMovesItsOwnBar()
    {
        using (var p = Fight(Scenes.Fight_Cloud, Heroes.SuperHippa, Bosses.CloudMonster))
        {
            var bar = Play.Find("Weather").transform;
            // This fight moves the Weather bar instead of Health: a shot takes it from 11.75 to
            // 12.25 and a strike from 12.25 to 11.25, while Health stays at 0.5.
            Assert.Equal(11.75f, bar.position.x);
            p.Do("tap CloudMonster", "wait 0.8");
            Assert.Equal(12.25f, bar.position.x);
            PoolManager.GetObject("Strike", Play.Find("SuperHippa").transform.position);
            p.Do("wait 0.1");
            Assert.Equal(11.25f, bar.position.x);
            Assert.Equal(0.5f, Health);
            // Moved to x 0.5 so the two strikes below end the fight with the boss winning; from
            // marks the output so far, so only b-4 lines after it are counted.
            bar.position = new Vector3(0.5f, bar.position.y);
            int from = p.Output.Length;
            for (int i = 0; i < 2; i++)
            {
                PoolManager.GetObject("Strike", Play.Find("SuperHippa").transform.position);
                p.Do("wait 0.1");
            }
            Assert.True(Game.boss_is_win);
            p.Do("wait 5");
            Assert.Single(Regex.Matches(p.Output.Substring(from), "sound: b-4")); // the boss wins once
        }
    }

    [Fact]
    public void AtOneTheHeroWinsAndAtZeroTheBossWins()
    {
        using (var p = Fight(Scenes.Fight_Slime, Heroes.HippaBetman, Bosses.SlimeMonster))
        {
            // 0.995 plus one 0.01 shot reaches 1, a hero win; countWin is 1 because Fight reloaded
            // the controller.
            bar.fillAmount = 0.995f;
            p.Do("tap SlimeMonster", "wait 0.9");
            Assert.True(Game.hero_is_win && Game.levelIsDone && !Game.boss_is_win);
            Assert.Equal(1, Game.countWin);
        }
        using (var p = Fight(Scenes.Fight_Tornado, Heroes.HippaHulk, Bosses.TornadoMonster))
        {
            // 0.04 is below the 0.05 a bullet costs, so one box on the hero leaves 0 and the boss
            // wins.
            bar.fillAmount = 0.04f;
            PoolManager.GetObject("Box", Play.Find("HippaHulk").transform.position);
            p.Do("wait 0.1");
            Assert.True(Game.boss_is_win && !Game.hero_is_win && !Game.levelIsDone);
        }
    }
    [Fact]
    public void InTrainFightATappedTiedHeroBreaksFree()
    {
        using (var p = Fight(Scenes.TrainFight, Heroes.IronHippa, Bosses.FlowerMonster))
        {
            // Making the flower's strip directly starts the tie; the loop waits up to 6 s for the
            // stream flag.
            Object.Instantiate(Play.Find("FlowerMonster").GetComponent<FlowerMonster_fight_controller>().strip);
            for (int i = 0; i < 30 && !Fight_Controller.isStreamActive; i++) p.Do("wait 0.2");
            Assert.Contains("Tied", Play.Find("IronHippa").GetComponent<Animator>().Active);
            p.Do("wait 1");
            // While tied, a running tween on the bar drains it; tapping the hero ends the stream,
            // sets Free on his animator and stops that tween.
            Assert.True(Health < 0.49f && DG.Tweening.DOTween.IsTweening(bar));
            p.Do("tap IronHippa");
            Assert.False(Fight_Controller.isStreamActive);
            Assert.True(Play.Find("IronHippa").GetComponent<Animator>().GetBool("Free"));
            Assert.False(DG.Tweening.DOTween.IsTweening(bar));
            Assert.DoesNotContain("exception", p.Output);
        }
    }

    [Fact]
    public void TappingTheSmallCloudStopsItsLightning()
    {
        using (var p = Fight(Scenes.Fight_Cloud, Heroes.HippaBetman, Bosses.CloudMonster))
        {
            // Waits up to 60 s for the small cloud to appear.
            for (int i = 0; i < 120 && Play.Find("SmallCloud(Clone)") == null; i++) p.Do("wait 0.5");
            var cloud = Play.Find("SmallCloud(Clone)");
            var o = p.Do("tap SmallCloud(Clone)", "wait 5");
            // The tap destroys the cloud, and no electric hit sound plays in the next 5 s.
            Assert.True(cloud == null);
            Assert.DoesNotContain("hit-electric-remade", o);
            Assert.False(Fight_Controller.isStreamActive);
            // Tapped while its lightning runs: the lightning the pool hands out next is not stopped.
            for (int i = 0; i < 120 && !Fight_Controller.isStreamActive; i++) p.Do("wait 0.5");
            p.Do("tap SmallCloud(Clone)");
            var lighting = PoolManager.GetObject("Lighting", Vector3.zero);
            p.Do("wait 3");
            Assert.True(lighting.activeSelf);
        }
    }
}
