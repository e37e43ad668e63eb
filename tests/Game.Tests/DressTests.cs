/*
 * Plays the dress scenes through the host: from the intro into DressUp and on to the hero's level,
 * undressing in DressOff back to the Intro, which pieces each hero needs, and drops that miss. The
 * In helper starts a scene directly for a chosen hero, while the first test goes through the intro
 * as a player would. Shown reads a SpriteRenderer's enabled flag and Jumping reads the animator's
 * active list, so the assertions check what is drawn and played.
 */
using System.Linq;
using OBTAVEL_Prototype;
using UnityEngine;
using Xunit;

public class DressTests
{
    /// <summary>
    /// A name that Play.Find does not find makes this throw rather than return false.
    /// </summary>
    static bool Shown(string name) => Play.Find(name).GetComponent<SpriteRenderer>().enabled;
    /// <summary>
    /// True while Jump is among the active trigger, state or flags of Hippa's animator.
    /// </summary>
    static bool Jumping => Play.Find("Hippa").GetComponent<Animator>().Active.Contains("Jump");

    // Starts straight in a dress scene for that hero.
    static Play In(Scenes scene, Heroes hero)
    {
        var p = new Play();
        C_Game_Controller.Instance.currentHero = hero;
        SceneLoader.Instance.SwitchToScene(scene);
        Engine.Step();
        return p;
    }

    [Theory]
    [InlineData("bat", "Road")]
    [InlineData("super", "Sky")]
    public void DressUpFromTheStartLoadsTheHerosLevel(string suit, string level)
    {
        using (var p = new Play())
        {
            // Waits out the intro and chooses the suit there; DressUp must have loaded within the
            // 20 s that follow.
            p.Do("wait 40", "tap " + suit, "wait 20");
            Assert.Contains("scene: DressUp", p.Output);
            p.Do("tap " + suit, "wait 1.5");
            // The Super suit needs no mask; the others need their mask dropped on Head.
            if (suit != "super") p.Do("drag Mask" + suit + " Head");
            var worn = suit == "super" ? "SuperCostume" : "BatCostume";
            Assert.True(Shown(worn));
            if (suit != "super") Assert.True(Shown("BatMask"));
            Assert.True(Shown("HippaBody") && Shown("HippaHead"));
            Assert.True(Shown("Legs"));
            // HippaLegs is gone while Legs shows.
            Assert.Null(Play.Find("HippaLegs"));
            Assert.True(Jumping);
            Assert.True(C_Game_Controller.Instance.trainDressUp);
            p.Do("wait 1.5");
            Assert.Contains("scene: " + level, p.Output);
            Assert.DoesNotContain("exception", p.Output);
        }
    }

    [Theory]
    [InlineData(Heroes.HippaBetman)]
    [InlineData(Heroes.SuperHippa)]
    public void UndressLetsHippaWalkOffToTheIntro(Heroes hero)
    {
        using (var p = In(Scenes.DressOff, hero))
        {
            p.Do("wait 0.5");
            var suit = hero == Heroes.SuperHippa ? "SuperCostumeOff" : "BatCostumeOff";
            Assert.True(Shown(suit));
            Assert.False(Shown("HippaDress"));
            // Only the non-Super heroes have a mask object to tap off.
            Assert.Equal(hero != Heroes.SuperHippa, Play.Find("mask") != null);
            if (hero != Heroes.SuperHippa) { Assert.True(Shown("BatMaskOff")); p.Do("tap mask", "wait 1"); Assert.False(Shown("BatMaskOff")); }
            // Dropping the suit back on Hippa leaves it on; only BodyPlace takes it off.
            p.Do("drag body Hippa", "wait 1");
            Assert.True(Shown(suit));
            p.Do("drag body BodyPlace", "wait 0.5");
            Assert.False(Shown(suit));
            Assert.True(Shown("HippaDress") && Shown("HippaBody") && Shown("HippaHead"));
            Assert.True(Shown("BodyPlace"));
            Assert.Equal(hero != Heroes.SuperHippa, Shown("HeadPlace"));
            Assert.True(C_Game_Controller.Instance.trainDressOff);
            p.Do("wait 1.5");
            // Within 1.5 s Hippa has walked left past x -5.
            Assert.True(Play.Find("Hippa").transform.position.x < -5);
            p.Do("wait 2");
            // Searched only after the DressOff line, so an earlier Intro from the boot does not
            // count.
            Assert.Contains("scene: Intro", p.Output.Substring(p.Output.IndexOf("scene: DressOff")));
            Assert.DoesNotContain("exception", p.Output);
        }
    }

    // C_RacconDressControl: one piece dresses the Super hero, the others need the suit and the mask.
    [Theory]
    [InlineData(Heroes.SuperHippa, "super")]
    [InlineData(Heroes.SpiderHippa, "spider")]
    [InlineData(Heroes.HippaBetman, "bat")]
    [InlineData(Heroes.HippaHulk, "hulk")]
    [InlineData(Heroes.IronHippa, "iron")]
    public void PiecesNeededPerHero(Heroes hero, string suit)
    {
        using (var p = In(Scenes.DressUp, hero))
        {
            p.Do("wait 2", "tap " + suit, "wait 1.5");
            // Super jumps after the suit alone; the others first need the mask on Head.
            Assert.Equal(hero == Heroes.SuperHippa, Jumping);
            if (hero == Heroes.SuperHippa) return;
            Assert.Equal(hero == Heroes.HippaBetman, Shown("HippaBody"));
            p.Do("drag Mask" + suit + " Head");
            Assert.True(Jumping);
            // After the mask, the plain head stays shown only for Bat and Iron.
            Assert.Equal(hero == Heroes.HippaBetman || hero == Heroes.IronHippa, Shown("HippaHead"));
        }
    }

    // A mask dropped beside Hippa, or on her body, glides back and nothing is worn.
    [Fact]
    public void WrongDropGlidesBack()
    {
        using (var p = In(Scenes.DressUp, Heroes.HippaHulk))
        {
            // Each wrong drop is followed by 2.1 s for the glide back.
            p.Do("wait 2", "drag Maskhulk Legs", "wait 2.1", "drag Maskhulk Body", "wait 2.1");
            var mask = Play.Find("Maskhulk");
            Assert.Equal(new Vector3(6, 1.5f, 0), mask.transform.position);
            Assert.False(Shown("HulkMask"));
            Assert.True(Shown("HippaHead") && Shown("Head"));
            Assert.False(Jumping);
            p.Do("drag Maskhulk Head");
            Assert.True(Shown("HulkMask"));
            // The head is taken: a second mask dropped there glides back too.
            Engine.Objects.First(o => o.name == "Costume_HippaBetman").SetActive(true);
            Play.Find("Maskbat").GetComponent<BoxCollider2D>().enabled = true;
            p.Do("drag Maskbat Head");
            Assert.False(Shown("BatMask") || Jumping);
        }
    }
}
