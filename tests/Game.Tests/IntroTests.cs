/*
 * Drives the Intro scene through a booted Play: costume taps, the circle of threats and bosses,
 * the star earned by a won fight, the buy panel and the all-heroes path. Taps made before the
 * opening narration ends are ignored, so most tests wait 40 s first. Results are read from the
 * sound, scene and billing lines Play captures, together with the game's shared controller state.
 */
using OBTAVEL_Prototype;
using UnityEngine;
using Xunit;

public class IntroTests
{
    static C_Game_Controller Game => C_Game_Controller.Instance;

    // Goes back to Intro with the given stars and the last level's outcome.
    static void ReturnToIntro(int stars, bool won, Heroes hero = Heroes.HippaHulk)
    {
        // Clearing first makes the star count exactly the given number, whatever earlier steps
        // left.
        Game.ClearStarStatuses();
        Game.AddStarStatuses(stars);
        Game.levelIsDone = won;
        Game.currentHero = hero;
        SceneLoader.Instance.SwitchToScene(Scenes.Intro);
        // One step lets the freshly loaded Intro run its start-up before the caller checks
        // anything.
        Engine.Step();
    }

    [Fact]
    public void ChoosingACostumeSetsTheHeroThenTheThreatThenDressUp()
    {
        using (var play = new Play())
        {
            // A fresh boot starts with four stars, the baseline the other tests build on.
            Assert.Equal(4, Game.starsStatuses.Count);
            // Before the narration has ended, a costume tap shows no hero.
            Assert.DoesNotContain("show_hero", play.Do("tap bat"));
            play.Do("wait 40");
            var chosen = play.Do("tap bat", "wait 1");
            Assert.Contains("sound: show_hero\nsound: hp - 18", chosen);
            Assert.True(Play.Find("Hero_bat").activeSelf);
            Assert.Equal(Heroes.HippaBetman, Game.currentHero);
            Assert.Equal(GD.Powers.bat, BufferManager.GetVar(BufferManager.Vars.PersonageType));
            var message = play.Do("wait 6");
            Assert.Contains("sound: message\nsound: hp - 38", message);
            Assert.True(Play.Find("FlowerMess").activeSelf);
            Assert.Contains("sound: hp - 7", play.Do("wait 5"));
            Assert.Contains("scene: DressUp", play.Do("wait 5"));
        }
    }

    [Fact]
    public void EachVisitBringsTheNextThreatOfTheCircleWithItsBoss()
    {
        using (var play = new Play())
        {
            Assert.Equal(Bosses.FlowerMonster, Game.currentBoss);
            Assert.Equal(GD.Threat.flower, BufferManager.GetVar(BufferManager.Vars.ThreatType));
            string[] voice = { "hp - 4", "hp - 2", "hp - 3", "hp - 35", "hp - 36", "hp - 37", "hp - 38" };
            string[] banner = { "MeteorMess", "WaterMess", "SpiderMess", "TornadoMess", "CloudMess", "SlimeMess", "FlowerMess" };
            for (int i = 0; i < 7; i++)
            {
                SceneLoader.Instance.SwitchToScene(Scenes.Intro);
                Engine.Step();
                // Each visit moves threat and boss on by one and wraps around: boot shows the
                // flower, index 6, so the first revisit gives index 0 and the seventh comes back
                // to the flower.
                Assert.Equal((GD.Threat)i, BufferManager.GetVar(BufferManager.Vars.ThreatType));
                Assert.Equal((Bosses)i, Game.currentBoss);
                var heard = play.Do("wait 40", "tap iron", "wait 12");
                Assert.Contains("sound: message\nsound: " + voice[i] + "\nsound: hp - 7", heard);
                Assert.True(Play.Find(banner[i]).activeSelf);
            }
        }
    }

    [Fact]
    public void AWonFightsStarFliesToTheNextFreePlaceBeforeTheNarration()
    {
        using (var play = new Play())
        {
            // Two stars plus a win put the new star in the third place: the count becomes 3, Star3
            // is lit and Star4 is not.
            ReturnToIntro(2, true);
            Assert.True(Play.Find("HippaHulk").activeSelf);
            // The narration line is held back while the star is flying.
            Assert.DoesNotContain("hp - 8", play.Do("wait 0.9"));
            var landed = play.Do("wait 3");
            Assert.Null(Play.Find("HippaHulk"));
            Assert.Equal(3, Game.starsStatuses.Count);
            Assert.True(Play.Find("Star3").GetComponent<SpriteRenderer>().enabled);
            Assert.False(Play.Find("Star4").GetComponent<SpriteRenderer>().enabled);
            Assert.Contains("sound: hp - 8", landed);
            Assert.False(Game.levelActivated);
        }
    }

    [Fact]
    public void TheFifthStarUnlocksAllHeroes()
    {
        using (var play = new Play())
        {
            // Four stars plus a win make the fifth, which sets levelActivated, plays hp - 53
            // within 1.5 s and removes the buy button.
            ReturnToIntro(4, true);
            var heard = play.Do("wait 1.5");
            Assert.True(Game.levelActivated);
            Assert.Contains("sound: hp - 53", heard);
            Assert.Null(Play.Find("BuyButton"));
            play.Do("wait 3.5");
            Assert.Null(Play.Find("LightStar1"));
            // Once the star lights are gone, the scene light is back at 0.7.
            Assert.Equal(0.7f, Object.FindObjectOfType<Light>().intensity, 3);
            Assert.False(Game.activeStars);
        }
    }

    [Fact]
    public void TheBuyPanelHoldsTheCostumesAndTheRefusedPurchaseUnlocksNothing()
    {
        using (var play = new Play())
        {
            Assert.DoesNotContain("show_hero", play.Do("tap BuyButton", "tap ClosePanel", "tap bat")); // before the narration
            play.Do("wait 40", "tap BuyButton");
            Assert.True(Play.Find("BuyPanel").activeSelf);
            // While the buy panel is open, costume taps are blocked.
            Assert.DoesNotContain("show_hero", play.Do("tap bat"));
            // A refused purchase closes the panel and leaves levelBought false, so the AllHeroes
            // collider stays off and tapping it does nothing.
            Assert.Contains("billing: purchase refused", play.Do("tap BuyFull"));
            Assert.Null(Play.Find("BuyPanel"));
            Assert.False(Game.levelBought);
            Assert.False(Play.Find("AllHeroes").GetComponent<BoxCollider2D>().enabled);
            Assert.DoesNotContain("hp - 55", play.Do("tap AllHeroes"));
            Assert.Contains("sound: show_hero", play.Do("tap bat"));
        }
    }

    [Fact]
    public void AllHeroesLeadsToAllFightOnlyWhenUnlocked()
    {
        using (var play = new Play())
        {
            Assert.DoesNotContain("hp - 55", play.Do("wait 40", "tap AllHeroes"));
            // Unlocks the level directly, then reloads Intro so the AllHeroes button picks up the
            // new state.
            Game.levelActivated = true;
            SceneLoader.Instance.SwitchToScene(Scenes.Intro);
            Engine.Step();
            var chosen = play.Do("wait 10", "tap AllHeroes");
            Assert.Contains("sound: show_hero\nsound: hp - 55", chosen);
            Assert.True(Play.Find("AllHeroVSBoss").activeSelf);
            Assert.Contains("scene: AllFight", play.Do("wait 5"));
        }
    }

    [Fact]
    public void ASecondVisitWithoutAWinAddsNoStar()
    {
        using (var play = new Play())
        {
            // A loss keeps four stars and still plays the narration, but without a fifth star
            // nothing is unlocked.
            ReturnToIntro(4, false);
            Assert.Equal(4, Game.starsStatuses.Count);
            Assert.Contains("sound: hp - 8", play.Do("wait 3.5"));
            Assert.False(Game.levelActivated);
        }
    }
}
