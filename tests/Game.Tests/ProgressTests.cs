/*
 * Checks that progress saved by one game controller survives an engine reset and is read back by a
 * fresh controller that uses the same prefs path and becomes the singleton.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void SavedProgressIsLoadedByANewController()
    {
        using (var play = new Play(boot: false))
        {
            Engine.Reset();
            Engine.PrefsPath = play.Prefs;
            var saved = new GameObject("first").AddComponent<C_Game_Controller>();
            saved.AddStarStatuses(3);
            saved.trainRoadDone = true;
            saved.trainDressUp = true;
            saved.levelActivated = true;
            saved.SavePlayerPrefs();

            // The second reset keeps the same prefs path, so only what SavePlayerPrefs wrote can
            // carry over; trainSkyDone was never set and must load as false.
            Engine.Reset();
            Engine.PrefsPath = play.Prefs;
            var loaded = new GameObject("second").AddComponent<C_Game_Controller>();
            // One step lets the new controller start up, register itself and load the saved
            // values.
            Engine.Step();

            Assert.Same(loaded, C_Game_Controller.Instance);
            Assert.Equal(3, loaded.starsStatuses.Count);
            Assert.True(loaded.trainRoadDone && loaded.trainDressUp && loaded.levelActivated);
            Assert.False(loaded.trainSkyDone);
        }
    }
}
