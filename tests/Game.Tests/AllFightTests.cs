// AllFight: the five hero tokens against the big boss's monsters, played through the host; then the rules
// of the lane slots (DropPesonResiverAllFight) and the team bar.
using System;
using System.IO;
using System.Linq;
using OBTAVEL_Prototype;
using UnityEngine;
using Xunit;

public class AllFightTests
{
    /// <summary>
    /// The order is relied on: AfterAKillTheHeroStillWaitsBeforeGoingBack expects the token at
    /// index i to kill Fight.bosses[i].
    /// </summary>
    static readonly string[] Tokens = { "Bat", "Hulk", "Iron", "Super", "Spider" };

    // Straight into AllFight, unlocked, with the tutorial done unless asked.
    static Play Start(bool trained = true)
    {
        // The Play, which boots the game unless told not to, is made first; then the flags are set
        // and the scene is switched, so the loaded AllFight scene sees them. The single
        // Engine.Step lets the host advance once before the caller reads Fight.
        var p = new Play();
        C_Game_Controller.Instance.levelActivated = true;
        C_Game_Controller.Instance.trainAllFightDone = trained;
        SceneLoader.Instance.SwitchToScene(Scenes.AllFight);
        Engine.Step();
        return p;
    }

    static AllFightController Fight => AllFightController.Instance;
    static float Bar => Fight.Health.fillAmount;
    /// <summary>
    /// Active monsters sorted by x, smallest first, so Monsters[0] is the leftmost; Defend and the
    /// tests take that one as the nearest to the heroes.
    /// </summary>
    static AAllFightBossController[] Monsters => Engine.Objects.Where(o => o.activeInHierarchy)
        .Select(o => o.GetComponent<AAllFightBossController>()).Where(m => m != null).OrderBy(m => m.transform.position.x).ToArray();
    /// <summary>
    /// Picks the slot whose y is nearest the component's. With slots at y 2, 0 and -2 and a monster
    /// at y -1.6, the distances are 3.6, 1.6 and 0.4, so the result is lane 3; OrderBy is stable,
    /// so a tie goes to the lower lane.
    /// </summary>
    static int Lane(Component c) => Enumerable.Range(1, 3).OrderBy(i => Math.Abs(Play.Find("Slot" + i).transform.position.y - c.transform.position.y)).First();
    /// <summary>
    /// The token whose tag equals the enemy's tag; First throws if no token matches.
    /// </summary>
    static string Beats(string enemy) => Tokens.First(t => Play.Find(t).tag == enemy);
    /// <summary>
    /// Name of the slot's first child, or null when nothing sits there.
    /// </summary>
    static string OnSlot(int lane) { var s = Play.Find("Slot" + lane).transform; return s.childCount > 0 ? s.GetChild(0).name : null; }
    static bool Free(string token) => Play.Find(token).GetComponent<DragablePersAllFight>().candrug;
    static bool OnShelf(string token) => Play.Find(token).transform.parent.name == "Shelf" + token;

    // A player watching the lanes: the monster nearest the heroes gets the token that beats it (right), or a
    // fresh token that does not (wrong); every half second until 'until' holds or the time is up.
    static void Defend(Play p, bool right, Func<bool> until, float seconds = 200)
    {
        // until is checked before each round and each round waits 0.5 s of game time, so the
        // default 200 s allows 400 rounds.
        for (float t = 0; t < seconds && !until(); t += 0.5f)
        {
            foreach (var m in Monsters)
            {
                int lane = Lane(m);
                string beats = Beats(m.tag), on = OnSlot(lane);
                string pick = right ? beats : Tokens.FirstOrDefault(x => x != beats && Free(x) && OnShelf(x));
                // Skips a monster when no pick is left, when its lane already holds the right
                // token (right mode) or any token (wrong mode), or when the pick cannot be
                // dragged.
                if (pick == null || (right ? on == beats : on != null) || !Free(pick)) continue;
                p.Do($"drag {pick} Slot{lane}");
                // At most one drag per round, to the first monster in x order that needed one.
                break;
            }
            p.Do("wait 0.5");
        }
    }

    [Fact]
    public void FromIntroTheRightHeroKillsAndAWrongOneIsReachedAndSits()
    {
        using (var p = new Play(boot: false))
        {
            // The prefs file is written before Boot so the booted game starts with these saved
            // values.
            File.WriteAllText(p.Prefs, "s levelActivated True\ns trainAllFight True\n");
            p.Host.Boot();
            Assert.Contains("scene: AllFight", p.Do("wait 40", "tap AllHeroes", "wait 4"));
            Assert.Contains("sound: hp - 56", p.Do("wait 8"));
            int kills = 0, falls = 0;
            // HeroFall and BossDeath are static events, so the handlers are removed in finally to
            // keep these counts from reaching later tests.
            AAllFightBossController.CallBack kill = () => kills++;
            AHeroFight.Callback fall = () => falls++;
            AAllFightBossController.BossDeath += kill;
            AHeroFight.HeroFall += fall;
            try
            {
                p.Do("wait 13");
                var first = Monsters[0];
                string right = Beats(first.tag);
                p.Do($"drag {right} Slot{Lane(first)}", "wait 3");
                Assert.True(kills > 0 && falls == 0);
                // The bar starts at 0.5 and gains 0.02 per kill: two kills give 0.54.
                Assert.Equal(0.5f + 0.02f * kills, Bar, 3);

                // The next monster in a free lane meets a fresh hero that does not beat it.
                AAllFightBossController next = null;
                // Up to 40 half-second waits for a monster whose lane slot is empty; the wait sits
                // in the for's step, so it runs only while none has been found.
                for (int i = 0; i < 40 && next == null; i++, p.Do("wait 0.5"))
                    next = Monsters.FirstOrDefault(m => OnSlot(Lane(m)) == null);
                // Neither the token just used nor the one that beats next, so a fresh, wrong hero.
                string wrong = Tokens.First(t => t != right && t != Beats(next.tag));
                p.Do($"drag {wrong} Slot{Lane(next)}");
                for (int i = 0; i < 60 && falls == 0; i++) p.Do("wait 0.5");
                Assert.Equal(1, falls);
                // A fall takes 0.3 off: after two kills, 0.54 becomes 0.24.
                Assert.Equal(0.5f + 0.02f * kills - 0.3f, Bar, 3);
                // While sitting, the token cannot be dragged and its hero clone's animator shows
                // Sit; 10.1 s later the token is free again.
                Assert.False(Free(wrong));
                Assert.Contains("Sit", Play.Find("Hero" + wrong + "(Clone)").GetComponent<Animator>().Active);
                p.Do("wait 10.1");
                Assert.True(Free(wrong));
            }
            finally
            {
                AAllFightBossController.BossDeath -= kill;
                AHeroFight.HeroFall -= fall;
            }
        }
    }

    [Fact]
    public void AFullBarWinsAndLeadsBackToIntro()
    {
        using (var p = Start())
        {
            // Right defence until the fireworks show; the win screen, the family objects and a
            // cleared levelActivated are then checked at once.
            Defend(p, true, () => Fight.fireworks.activeSelf);
            Assert.True(Fight.UI.winScreen.activeSelf);
            Assert.Contains(Engine.Objects, o => o.name.StartsWith("Family_") && o.activeInHierarchy);
            Assert.False(C_Game_Controller.Instance.levelActivated);
            // The boss's death line and animation come within 7.5 s, and the Intro within 3 s
            // more.
            var o = p.Do("wait 7.5");
            Assert.Contains("sound: hp - 59", o);
            Assert.Contains("Death", Play.Find("Boss").GetComponent<Animator>().Active);
            Assert.Contains("scene: Intro", p.Do("wait 3"));
            Assert.True(C_Game_Controller.Instance.allFightWin);
            Assert.DoesNotContain("exception:", p.Output);
        }
    }

    [Fact]
    public void AnEmptyBarLosesAndLeadsBackToIntroAfterTenSeconds()
    {
        using (var p = Start())
        {
            // Wrong heroes only, until the fall screen appears.
            Defend(p, false, () => Fight.UI.fallScreen.activeSelf);
            Assert.Equal(0, Bar);
            Assert.Contains("sound: hp - 60", p.Output);
            Assert.False(C_Game_Controller.Instance.levelActivated || C_Game_Controller.Instance.allFightWin);
            // The return to the Intro comes between 9.5 and 10.5 s after the loop ends.
            Assert.DoesNotContain("scene: Intro", p.Do("wait 9.5"));
            Assert.Contains("scene: Intro", p.Do("wait 1"));
        }
    }

    [Fact]
    public void FirstTimeTheHandShowsTheDragUntilTheFirstDrop()
    {
        using (var p = Start(trained: false))
        {
            // With the tutorial not done, its hint sound plays within 20.5 s and the hand shows
            // the drag.
            Assert.Contains("sound: hp - 57", p.Do("wait 20.5"));
            Assert.True(Fight.Hand.gameObject.activeSelf);
            var first = Monsters[0];
            string wrong = Tokens.First(t => t != Beats(first.tag));
            // Even a wrong first drop plays the wrong-hero line, hides the hand and marks the
            // tutorial done.
            Assert.Contains("sound: hp - 58", p.Do($"drag {wrong} Slot{Lane(first)}"));
            Assert.False(Fight.Hand.gameObject.activeSelf);
            Assert.True(C_Game_Controller.Instance.trainAllFightDone);
        }
        using (var p = Start(trained: false))
        {
            // Left before the first drop, then back: the right hero's drop gets no "wrong hero" line.
            p.Do("wait 20.5", "tap HomeButton", "wait 1");
            SceneLoader.Instance.SwitchToScene(Scenes.AllFight);
            p.Do("wait 20.5");
            var first = Monsters[0];
            Assert.DoesNotContain("hp - 58", p.Do($"drag {Beats(first.tag)} Slot{Lane(first)}"));
        }
    }

    [Fact]
    public void EveryMonsterTypeIsBeatenByItsOwnHero()
    {
        using (var p = Start())
        {
            // With the Boss switched off, the bar check expects exactly one kill in each 4 s wait,
            // that of the monster the loop makes.
            Play.Find("Boss").SetActive(false);
            p.Do("wait 20.5");
            foreach (var enemy in Fight.bosses)
            {
                // Slot1 is reused; a fresh token dropped on a filled slot sends the old one back
                // to its shelf, as the slot test shows.
                p.Do($"drag {Beats(enemy.tag)} Slot1");
                var m = UnityEngine.Object.Instantiate(enemy);
                // Placed 12 units right of Slot1 at the same height, which keeps it in lane 1.
                m.transform.position = Play.Find("Slot1").transform.position + new Vector3(12, 0);
                float bar = Bar;
                p.Do("wait 4");
                // m == null holds once the monster has been destroyed.
                Assert.True(m == null, enemy.name);
                Assert.Equal(bar + 0.02f, Bar, 3);
            }
            Assert.DoesNotContain("exception:", p.Output);
        }
    }

    // A countdown run out before the hero's first kill does not send him back at once after it.
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void AfterAKillTheHeroStillWaitsBeforeGoingBack(int team)
    {
        using (var p = Start())
        {
            Play.Find("Boss").SetActive(false);
            p.Do("wait 20.5", $"drag {Tokens[team]} Slot1");
            var at = Play.Find("Slot1").transform.position;
            // A monster this token does not beat goes farther out, at 16 units; two seconds later
            // the target goes in at 12.
            UnityEngine.Object.Instantiate(Fight.bosses[(team + 1) % 5]).transform.position = at + new Vector3(16, 0);
            p.Do("wait 2");
            var target = UnityEngine.Object.Instantiate(Fight.bosses[team]);
            target.transform.position = at + new Vector3(12, 0);
            // Waits in 0.1 s steps, up to 6 s, until the target is destroyed.
            for (int i = 0; i < 60 && target != null; i++) p.Do("wait 0.1");
            // 0.5 s after the kill the token is still off its shelf; 2 s after the kill it is
            // back.
            p.Do("wait 0.5");
            Assert.False(OnShelf(Tokens[team]));
            p.Do("wait 1.5");
            Assert.True(OnShelf(Tokens[team]));
        }
    }

    [Fact]
    public void ASlotTakesATokenSwapsTwoPlacedOnesAndSendsTheOldOneBackForAFreshOne()
    {
        using (var p = Start())
        {
            p.Do("wait 20.5", "drag Bat Slot1", "drag Hulk Slot2");
            var bat = Play.Find("Bat").GetComponent<ColourController>();
            var hulk = Play.Find("Hulk").GetComponent<ColourController>();
            Assert.Equal("Slot1", bat.transform.parent.name);
            // IDpos is the lane index counted from zero: Slot1 gives 0, Slot2 gives 1.
            Assert.True(bat.isStandOnPos && !bat.isFirstDrag && bat.IDpos == 0 && hulk.IDpos == 1);
            Assert.Equal("HeroBat(Clone)", bat.transform.GetChild(0).name);

            // Dropping a placed token on another placed token's slot swaps the two.
            p.Do("drag Bat Slot2");
            Assert.Equal("Slot2", bat.transform.parent.name);
            Assert.Equal("Slot1", hulk.transform.parent.name);
            Assert.True(bat.IDpos == 1 && hulk.IDpos == 0);

            // A fresh token on a filled slot sends the old one back: Hulk returns to its shelf,
            // needs a first drag again, and its hero clone is gone.
            p.Do("drag Iron Slot1", "wait 0.1");
            Assert.Equal("Slot1", Play.Find("Iron").transform.parent.name);
            Assert.True(OnShelf("Hulk") && hulk.isFirstDrag);
            Assert.Null(Play.Find("HeroHulk(Clone)"));
        }
    }

    [Fact]
    public void TheTeamBarGainsAKillLosesASitAndEndsTheFightAtItsEdges()
    {
        using (var p = Start())
        {
            // Kills through DestroyFromHero directly, with no hero on the field.
            Action kill = () => UnityEngine.Object.Instantiate(Fight.bosses[0]).GetComponent<AAllFightBossController>().DestroyFromHero();
            kill();
            Assert.Equal(0.52f, Bar, 3);
            // After 25 s the bar is set straight to full; the next kill brings the fireworks sound
            // between 0.9 and 1.1 s later.
            p.Do("wait 25");
            Fight.Health.fillAmount = 1;
            kill();
            Assert.DoesNotContain("sound: fireworks", p.Do("wait 0.9"));
            Assert.Contains("sound: fireworks", p.Do("wait 0.2"));
            p.Do("wait 7"); // the boss's round stopped with the fight: no token starts to pulse again
            Assert.DoesNotContain(Fight.colours, c => c.GetComponent<ColourController>().startTimerScale);
        }
        using (var p = Start())
        {
            p.Do("wait 20.5", "drag Bat Slot1");
            // From 0.5, one fall gives 0.2 and a second gives 0 rather than -0.1; the loss sound
            // follows within 1.1 s.
            Fight.Health.fillAmount = 0.5f;
            Play.Find("HeroBat(Clone)").GetComponent<AHeroFight>().FallAndSit();
            Assert.Equal(0.2f, Bar, 3);
            Play.Find("HeroBat(Clone)").GetComponent<AHeroFight>().FallAndSit();
            Assert.Equal(0, Bar);
            Assert.Contains("sound: hp - 60", p.Do("wait 1.1"));
        }
    }
}
