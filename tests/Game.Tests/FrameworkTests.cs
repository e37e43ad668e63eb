/*
 * Checks two engine services without booting the game: a pool set up by hand hands out distinct
 * objects and gives a returned one back, and a queued sound sequence plays its lines in order with
 * the given pause between them. Each test resets the engine inside an unbooted Play scope before
 * building its own scene.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
    [Fact]
    public void APooledObjectReturnedComesBackOnTheNextGet()
    {
        using (new Play(boot: false))
        {
            Engine.Reset();
            new GameObject("Pool").tag = "MainPool";
            var prefab = new GameObject("Spike");
            prefab.AddComponent<PoolObject>();
            Engine.Template(prefab);
            var setup = new GameObject("Setup");
            // The setup object stays inactive while PoolSetup is added, so its Awake is held back
            // until the private pools field has been filled below.
            setup.SetActive(false);
            // With a count of one, the second GetObject still yields a distinct object, so the
            // pool has to provide more than its initial count.
            var parts = new[] { new PoolManager.PoolPart { name = "Spike", prefab = prefab.GetComponent<PoolObject>(), count = 1 } };
            typeof(PoolSetup).GetField("pools", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(setup.AddComponent<PoolSetup>(), parts);
            setup.SetActive(true);

            var first = PoolManager.GetObject("Spike", new Vector3(2, 1, 0));
            Assert.True(first.activeSelf);
            Assert.Equal(new Vector3(2, 1, 0), first.transform.position);
            var second = PoolManager.GetObject("Spike", Vector3.zero);
            Assert.NotSame(first, second);
            first.GetComponent<PoolObject>().ReturnToPool();
            Assert.Same(first, PoolManager.GetObject("Spike", Vector3.zero));
        }
    }

    [Fact]
    public void ASoundSequencePlaysItsLinesOneAfterAnother()
    {
        using (var play = new Play(boot: false))
        {
            Engine.Reset();
            AudioController.PlaySound(new[] { "hp - 8", "hp - 9", "hp - 12" }, 0.7f);
            float first = LanguageAudio.GetSoundByName("hp - 8").length, second = LanguageAudio.GetSoundByName("hp - 9").length;
            // Runs up to the end of the second line; the 0.7 s pause before the third has only
            // just begun, so the third is not playing yet.
            Engine.Run(first + 0.7f + second);
            Assert.False(AudioController.IsSoundPlaying("hp - 12"));
            Assert.Equal("sound: hp - 8\nsound: hp - 9\n", play.Output);
            // 0.8 s is past that 0.7 s pause, so the third line has started by now.
            Engine.Run(0.8f);
            Assert.True(AudioController.IsSoundPlaying("hp - 12"));
        }
    }
}
