// Pause and save, settings, language, home, more games, weather, the transition debug button,
// the input helpers; rules of GetTimePeriod and RecoverWeatherID.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// World position of the named object found through Play.
    /// </summary>
    static Vector3 At(string name) => Play.Find(name).transform.position;
    /// <summary>
    /// localEulerAngles gives z in degrees from 0 to 360, which the range check on the MoreGames
    /// button relies on.
    /// </summary>
    static float Turn(string name) => Play.Find(name).transform.localEulerAngles.z;
    static AudioSource Music => Play.Find("AudioController").GetComponent<AudioSource>();

    [Fact]
    public void EscapeClosesAnOpenPanelElseSavesPausesAndResumes()
    {
        using (var p = new Play())
        {
            p.Do("wait 1", "key escape", "wait 1");
            Assert.Equal(-12.5f, At("GamesPanel").x, 2);
            // With the settings drawer open, Escape closes it (back to y -6.5, the closed height
            // seen in the settings test) and does not pause: the pause slider stays at 14.
            p.Do("tap SettingsButton", "tap SettingsArrow", "wait 1", "key escape", "wait 1");
            Assert.Equal(-6.5f, At("SettingsDrawer").y, 2);
            Assert.Equal(14, At("PauseSlider").x, 2);
            // No prefs file yet, so an Escape that only closed a panel saved nothing.
            Assert.False(File.Exists(p.Prefs));
            // The flag is set just before the pausing Escape, so the save can be seen to record
            // it.
            C_Game_Controller.Instance.trainRoadDone = true;
            var paused = p.Do("key escape", "wait 10");
            // Pause stops time and music, and no voice line is heard during the 10 s.
            Assert.Equal(0, Time.timeScale);
            Assert.False(Music.isPlaying);
            Assert.DoesNotContain("sound: hp - 9", paused);
            Assert.Equal(5.5f, At("PauseSlider").x, 2);
            // Each saved value is written as a line holding s, the name and the value.
            Assert.Contains("s trainRoadDone True", File.ReadAllText(p.Prefs));
            // The flag is cleared after saving; the file still says True after resuming, so
            // resuming did not write the cleared value back.
            C_Game_Controller.Instance.trainRoadDone = false;
            var resumed = p.Do("key escape", "wait 5");
            Assert.Equal(1, Time.timeScale);
            Assert.True(Music.isPlaying);
            Assert.Contains("sound: hp - 9", resumed);
            Assert.Equal(14, At("PauseSlider").x, 2);
            Assert.Contains("s trainRoadDone True", File.ReadAllText(p.Prefs));

            // A new host over the same prefs file boots with the saved flags restored,
            // firstIntroPlayed among them.
            p.Host = new GameHost(p.Prefs);
            p.Host.Boot();
            Assert.True(C_Game_Controller.Instance.trainRoadDone && C_Game_Controller.Instance.firstIntroPlayed);
        }
    }

    [Fact]
    public void SettingsToggleAndDrawerSlides()
    {
        using (var p = new Play())
        {
            p.Do("tap SettingsButton");
            Assert.True(Play.Find("SettingsFade") != null && Play.Find("SettingsPanel") != null);
            p.Do("tap SettingsArrow", "wait 1");
            // Open drawer: y -4 and the arrow turned to 180; closing returns them to -6.5 and 0.
            Assert.Equal(-4, At("SettingsDrawer").y, 2);
            Assert.Equal(180, Turn("SettingsArrow"), 1);
            var drawer = Play.Find("SettingsPanel").GetComponent<SettingsSlider>();
            // OnEsc answers true when it closed the drawer and false when there was nothing left
            // to close.
            Assert.True(drawer.OnEsc());
            p.Do("wait 1");
            Assert.Equal(-6.5f, At("SettingsDrawer").y, 2);
            Assert.Equal(0, Turn("SettingsArrow"), 1);
            Assert.False(drawer.OnEsc());
            // A second tap on the settings button removes the panel entirely.
            p.Do("tap SettingsButton");
            Assert.Null(Play.Find("SettingsPanel"));
        }
    }

    [Fact]
    public void LanguageListScrollsToCurrentAndChoiceChangesVoices()
    {
        // The finally block restores English, because the language is static and the tests run one
        // after another, so a leftover Russian would change the voices heard in later tests.
        using (var p = new Play())
            try
            {
                p.Do("tap SettingsButton", "tap LangArrow", "wait 1");
                var scroll = Play.Find("LangScroll").GetComponent<ScrollRect>();
                Assert.Equal(2.5f, At("LangPanel").y, 2);
                // A ScrollRect's vertical position of 1 is the top; once Russian is chosen,
                // reopening scrolls to 0, the bottom, so the list follows the current language.
                Assert.Equal(1, scroll.verticalNormalizedPosition);
                var english = LanguageAudio.GetSoundByName("hp - 8");
                p.Do("tap Russian");
                Assert.Equal(Languages.Language.Russian, Languages.GetLanguage());
                // The same sound name now yields a different clip, so choosing a language swaps
                // the voice set.
                Assert.NotSame(english, LanguageAudio.GetSoundByName("hp - 8"));
                p.Do("tap LangArrow", "wait 1", "tap LangArrow", "wait 1");
                Assert.Equal(0, scroll.verticalNormalizedPosition);
            }
            finally { Languages.SetLanguage(Languages.Language.English); }
    }

    [Fact]
    public void HomeFromAFightDropsItsQueuedEnd()
    {
        using (var p = new Play())
        {
            C_Game_Controller.Instance.currentHero = Heroes.HippaBetman;
            C_Game_Controller.Instance.currentBoss = Bosses.LavaMonster;
            SceneLoader.Instance.SwitchToScene(Scenes.Fight_Meteor);
            p.Do("wait 2");
            // Queues the fight's delayed end by reflection; if Home did not drop it, a DressOff
            // scene line would appear within the 10 s that follow.
            typeof(PlaygroundController).GetMethod("DelayedLoadIntro", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(PlaygroundController.Instance, new object[] { 3f });
            var home = p.Do("tap HomeButton", "wait 10");
            Assert.Contains("scene: Intro", home);
            Assert.Contains("music: Loop 4 song", home);
            Assert.DoesNotContain("scene: DressOff", home);
        }
    }

    [Fact]
    public void MoreGamesSlidesAndOpensTheStore()
    {
        using (var p = new Play())
        {
            p.Do("tap MoreGamesButton", "wait 1");
            Assert.Equal(-12.5f, At("GamesPanel").x, 2);
            p.Do("tap MoreGamesButton", "wait 0.25");
            // 0.25 s after the second tap the button's angle lies between 10 and 350 degrees, so
            // it is still turning.
            Assert.InRange(Turn("MoreGamesButton"), 10, 350);
            p.Do("wait 1");
            Assert.Equal(-6.5f, At("GamesPanel").x, 2);
            var o = p.Do("tap GameTile");
            // Tapping a tile opens the store page and logs an analytics line naming the game and
            // the MoreGames source.
            Assert.Contains("url: market://details?id=com.example.kidsgame", o);
            Assert.Contains("analytics: OpenURL: com.example.kidsgame/MoreGames//0", o);
        }
    }

    [Fact]
    public void TransitionDebugButtonPrintsItsLine()
    {
        using (var p = new Play())
            Assert.Contains("log: Simulating transition: on screen obscured invoke", p.Do("tap TestTransition", "wait 1"));
    }

    static WeatherController Weather => Play.Find("WeatherSky").GetComponent<WeatherController>();
    static bool On(string name) => Play.Find(name) != null;

    [Fact]
    public void WeatherWithoutAFixIsRandomAndShownForTheClock()
    {
        using (var p = new Play())
        {
            // Without a location fix, the weather button picks random weather and logs that.
            Assert.Contains("log: Weather randomised", p.Do("tap WeatherButton"));
            float cloud = At("Cloud1").x;
            p.Do("wait 10");
            // The clouds drift during the 10 s, so their x changes.
            Assert.NotEqual(cloud, At("Cloud1").x, 2);
            var w = Weather.Weather;
            // Each visual must match the drawn weather: sun and moon come from
            // WeatherConditionsData; light rain shows only for Rain, heavy rain for RainShower and
            // Thunderstorm, and thunder only for Thunderstorm.
            Assert.Equal(WeatherConditionsData.IsSunVisible(), On("Sun"));
            Assert.Equal(WeatherConditionsData.IsMoonVisible(), On("Moon") && On("SkyStars"));
            Assert.Equal(w == WeatherController.WeatherConditions.Rain, On("LightRain"));
            Assert.Equal(w == WeatherController.WeatherConditions.RainShower || w == WeatherController.WeatherConditions.Thunderstorm, On("HeavyRain"));
            Assert.Equal(w == WeatherController.WeatherConditions.Thunderstorm, On("Thunder"));
            // Forcing Fog and refreshing shows fog alone, with every rain, snow and thunder layer
            // switched off.
            Weather.Weather = WeatherController.WeatherConditions.Fog;
            Weather.UpdateWeatherConditions();
            Assert.True(On("Fog") && !On("LightRain") && !On("HeavyRain") && !On("Snow") && !On("Thunder"));
        }
    }

    [Fact]
    public void WeatherWithAFixKeepsTheWeatherWhenTheServiceFails()
    {
        using (var p = new Play())
        {
            // With Actual_data set, a failed weather request does not fall back to random weather,
            // and the Snow set beforehand is kept.
            LocationManager.Instance.Actual_data = true;
            Weather.Weather = WeatherController.WeatherConditions.Snow;
            Weather.UpdateWeather();
            Assert.DoesNotContain("Weather randomised", p.Do("wait 0.1"));
            Assert.Equal(WeatherController.WeatherConditions.Snow, Weather.Weather);
        }
    }

    [Fact]
    public void SkyFollowsTheHourAskedAndTheTimelapse()
    {
        using (var p = new Play())
        {
            var w = Weather;
            Transform sun = w.Sun_obj, moon = w.Moon_obj;
            // Between 8:00 and 14:00, sun and moon move to the right; each is checked only when it
            // is visible.
            w.UpdateWeatherConditions(8, 0);
            float sun8 = sun.localPosition.x, moon8 = moon.localPosition.x;
            w.UpdateWeatherConditions(14, 0);
            if (WeatherConditionsData.IsSunVisible()) Assert.True(sun.localPosition.x > sun8);
            if (WeatherConditionsData.IsMoonVisible()) Assert.True(moon.localPosition.x > moon8);

            var hour = typeof(WeatherController).GetField("_hour", BindingFlags.Instance | BindingFlags.NonPublic);
            float cloud = At("Cloud1").x;
            // Without the timelapse, Process leaves _hour at 0; with it, ten calls bring it to 2,
            // and the clouds move left meanwhile.
            w.Process();
            Assert.Equal(0f, hour.GetValue(w));
            w.DemoTimelapse = true;
            for (int i = 0; i < 10; i++) w.Process();
            Assert.Equal(2f, hour.GetValue(w));
            Assert.True(At("Cloud1").x < cloud);
        }
    }

    /// <summary>
    /// The pairs 4.49/4.5 and 17.99/18 pin the night-to-early-morning and day-to-evening bounds
    /// exactly; the other rows only sample a single hour inside a period.
    /// </summary>
    [Theory]
    [InlineData(0, WeatherController.TimePeriod.Night)]
    [InlineData(4.49f, WeatherController.TimePeriod.Night)]
    [InlineData(4.5f, WeatherController.TimePeriod.EarlyInTheMorning)]
    [InlineData(5, WeatherController.TimePeriod.Morning)]
    [InlineData(7, WeatherController.TimePeriod.Day)]
    [InlineData(17.99f, WeatherController.TimePeriod.Day)]
    [InlineData(18, WeatherController.TimePeriod.Evening)]
    [InlineData(20, WeatherController.TimePeriod.Twilight)]
    [InlineData(21.5f, WeatherController.TimePeriod.Night)]
    public void TimePeriodBounds(float hour, WeatherController.TimePeriod period)
    {
        using (new Play())
            Assert.Equal(period, Weather.GetTimePeriod(hour, 0));
    }

    [Theory]
    [InlineData("01d", WeatherController.WeatherConditions.Clear)]
    [InlineData("02n", WeatherController.WeatherConditions.Clouds)]
    [InlineData("04d", WeatherController.WeatherConditions.Clouds)]
    [InlineData("10d", WeatherController.WeatherConditions.Rain)]
    [InlineData("09n", WeatherController.WeatherConditions.RainShower)]
    [InlineData("11d", WeatherController.WeatherConditions.Thunderstorm)]
    [InlineData("13d", WeatherController.WeatherConditions.Snow)]
    [InlineData("50n", WeatherController.WeatherConditions.Fog)]
    public void WeatherIconGroups(string icon, WeatherController.WeatherConditions expected)
    {
        using (new Play())
        {
            // Every row sends id 500, so the differing results come from the icon alone: the two
            // digits choose the group, and the d or n suffix does not change it (02n and 04d are
            // both Clouds).
            var reply = "{\"weather\":[{\"id\":500,\"icon\":\"" + icon + "\"}],\"name\":\"Town\"}";
            var read = typeof(WeatherController).GetMethod("RecoverWeatherID", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.Equal(expected, read.Invoke(Weather, new object[] { reply }));
        }
    }

    [Fact]
    public void InputHelpersRaiseTheirEvents()
    {
        // Unbooted: an empty scene with just a camera, so only the input helpers respond.
        using (var p = new Play(boot: false))
        {
            Engine.Reset();
            Blank.Camera();
            int up = 0, down = 0, press = 0, unpress = 0;
            SwipeDetector.CallBack u = () => up++, d = () => down++;
            UpButtonMove.Callback pr = () => press++;
            DownButtonMove.Callback un = () => unpress++;
            // The events are static and outlive the test, so the finally block below removes these
            // handlers again.
            SwipeDetector.Up += u; SwipeDetector.Down += d;
            UpButtonMove.Press += pr; DownButtonMove.Unpress += un;
            try
            {
                new GameObject("Swipe").AddComponent<SwipeDetector>();
                Blank.Sprite("Box", -4, -2).AddComponent<DragDetector>();
                Blank.Obj("Target", 2, 1);
                Engine.Step();
                // Left raises neither event, so one up and two downs give (1, 2).
                p.Do("swipe up", "swipe down", "swipe down", "swipe left");
                Assert.Equal((1, 2), (up, down));
                p.Do("drag Box Target");
                // The box starts at (-4, -2) and has moved toward the target at (2, 1).
                Assert.True(At("Box").x > -2 && At("Box").y > -1.5f);
                // Pressed raises Press, and Up raises Unpress, once each.
                new GameObject("Up").AddComponent<UpButtonMove>().Pressed();
                new GameObject("Down").AddComponent<DownButtonMove>().Up();
                Assert.Equal((1, 1), (press, unpress));
            }
            finally
            {
                SwipeDetector.Up -= u; SwipeDetector.Down -= d;
                UpButtonMove.Press -= pr; DownButtonMove.Unpress -= un;
            }
        }
    }
}
