// The menu objects the scenes use: the pause menu everywhere, the home button in the levels; in the Intro the
// settings with the language list, more games, the transition debug button and the weather sky with its
// debug button. Buttons sit on the screen's edges, drawn above the scene (sorting order 100).
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Blank;

public static partial class SceneBuilder
{
    static void Menus(string scene)
    {
        MenusPause();
        if (scene == "Road" || scene == "RoadMylt" || scene.StartsWith("Play") || scene.StartsWith("Fight") || scene == "TrainFight" || scene == "AllFight")
            MenusTap("HomeButton", -7, 4.4f).AddComponent<GoToSceneButton>();
        if (scene != "Intro") return;
        MenusSettings();
        MenusGames();
        MenusTap("TestTransition", 8.3f, -4.3f).AddComponent<TestTransitionSimulation>();
        MenusWeather();
    }

    // The pause button and the slider (closed off screen on the right, open at x 5.5) with its resume button.
    static void MenusPause()
    {
        var pause = Obj("PauseMenu").AddComponent<PauseSlider>();
        Obj("Pause").AddComponent<PauseManager>();
        var fade = Obj("PauseFade");
        pause.Fade = fade.AddComponent<Image>();
        pause.Fade.enabled = false;
        pause.FadeColl = fade.AddComponent<BoxCollider>();
        pause.FadeColl.enabled = false;
        pause.Slider = MenusRect("PauseSlider", 0, 0, Obj("PauseRoot", 14, 0).transform, 4, 6);
        MenusTap("PauseButton", -8.3f, 4.4f, pause.ShowMenu);
        MenusTap("Resume", 0, 0, pause.ShowMenu, pause.Slider);
    }

    // Settings: the button toggles the fade and the panel; in the panel the drawer's arrow, and the language
    // list's arrow with the list (closed above the screen, open at y 2.5 on the right).
    static void MenusSettings()
    {
        var settings = Obj("Settings").AddComponent<SettingButton>();
        settings.Fade = Obj("SettingsFade", 0, 0, null, false);
        settings.Fade.AddComponent<Image>();
        settings.Panel = Obj("SettingsPanel", 0, 0, null, false);
        MenusTap("SettingsButton", -8.3f, 3.2f, settings.ShowSettings);
        var panel = settings.Panel.transform;

        var drawer = settings.Panel.AddComponent<SettingsSlider>();
        drawer.Slider = MenusRect("SettingsDrawer", 0, 0, Obj("DrawerRoot", -3, -6.5f, panel).transform, 4, 2.5f);
        drawer.Rotator = MenusTap("SettingsArrow", -3, -3.8f, drawer.ShowMenu, panel).AddComponent<RectTransform>();

        var lang = MenusRect("LangPanel", 0, 0, Obj("LangRoot", 4, 6.5f, panel).transform, 3, 4).gameObject.AddComponent<SlidingPanel>();
        lang.slide_direction = new Vector2(0, -1);
        lang.Rotator = MenusTap("LangArrow", 4, -3.8f, lang.ShowMenu, panel).AddComponent<RectTransform>();
        var scroll = Obj("LangScroll", 0, 0, lang.transform).AddComponent<ScrollRect>();
        scroll.content = MenusRect("LangList", 0, 0, scroll.transform, 3, 4);
        foreach (var l in (Languages.Language[])Enum.GetValues(typeof(Languages.Language)))
            MenusTap(l.ToString(), 0, 0.7f - 1.4f * (int)l, null, scroll.content).AddComponent<LangToggle>().lang = l;
    }

    // More games: shown at start one panel width right of its root (x -6.5, with a game's tile); the turning
    // icon slides it out to the left and back.
    static void MenusGames()
    {
        var games = Obj("MoreGames").AddComponent<GoToGameScript>();
        games.Slider = MenusRect("GamesPanel", 0, 0, Obj("GamesRoot", -12.5f, -4.3f).transform, 6, 1.2f);
        games.Rotator = MenusTap("MoreGamesButton", -8.3f, -4.3f, games.ShowMenu).AddComponent<RectTransform>();
        var tile = MenusTap("GameTile", 1, 0, null, games.Slider).AddComponent<ButtonGoToGame>();
        tile.BundleID = "com.example.kidsgame";
        tile.gameObject.AddComponent<MenusClick>().click = tile.ContinueButton;
    }

    // The sky behind the Intro: sun, moon, stars, clouds, the weather effects, thunder and the location; ticked
    // every frame with Process as its owner would; its debug button asks for the weather and applies it
    // (UpdateWeather, then Init).
    static void MenusWeather()
    {
        Obj("Location").AddComponent<LocationManager>();
        var sky = MenusDraw("WeatherSky", null);
        var w = sky.AddComponent<WeatherController>();
        sky.AddComponent<MenusTick>().tick = w.Process;
        w.Cam = UnityEngine.Camera.main;
        w.Sky = sky.GetComponent<SpriteRenderer>();
        w.Sun_obj = MenusDraw("Sun", sky.transform, false).transform;
        w.Moon_obj = MenusDraw("Moon", sky.transform, false).transform;
        w.Stars_particle = MenusDraw("SkyStars", sky.transform, false).AddComponent<ParticleSystem>();
        var fx = new ParticleSystem[4];
        for (int i = 0; i < 4; i++) fx[i] = MenusDraw(((WeatherConditionsData.WeatherEffectsNames)i).ToString(), sky.transform, false).AddComponent<ParticleSystem>();
        w.LightRainParticle = fx[0]; w.HeavyRainParticle = fx[1]; w.FogParticle = fx[2]; w.SnowParticle = fx[3];
        w.ThunderCtr = Obj("Thunder", 0, 0, sky.transform, false).AddComponent<ThunderController>();
        w.ThunderCtr.Lightning = MenusDraw("Lightning", w.ThunderCtr.transform, false);
        w.ThunderCtr.Thunder = w.ThunderCtr.gameObject.AddComponent<AudioSource>();
        w.ThunderCtr.Thunder.clip = AudioClip.Create("thunder", 2);
        w.CloudsCtr = Obj("Clouds", 0, 3.5f, sky.transform).AddComponent<CloudsControler>();
        w.CloudsCtr.Clouds = new Transform[3];
        for (int i = 0; i < 3; i++) w.CloudsCtr.Clouds[i] = MenusDraw("Cloud" + (i + 1), w.CloudsCtr.transform, true, 6 * i - 6).transform;
        w.GeneralLight = sky.AddComponent<Light>();
        w.ForegroundLight = Obj("ForegroundLight", 0, 0, sky.transform).AddComponent<Light>();
        w.max_height = 4;
        w.Timelapse_speed = 0.25f;
        w.WeatherChangePeriod = 3;
        MenusTap("WeatherButton", 8.3f, -3.2f, () => { w.UpdateWeather(); w.Init(); });
    }

    // A button on screen; click stands in for the UI Button's onClick set in the Inspector.
    static GameObject MenusTap(string name, float x, float y, Action click = null, Transform parent = null)
    {
        var go = Sprite(name, x, y, parent);
        go.GetComponent<SpriteRenderer>().sortingOrder = 100;
        if (click != null) go.AddComponent<MenusClick>().click = click;
        return go;
    }

    static RectTransform MenusRect(string name, float x, float y, Transform parent, float w, float h)
    {
        var rt = Obj(name, x, y, parent).AddComponent<RectTransform>();
        rt.sizeDelta = new Vector2(w, h);
        rt.gameObject.AddComponent<Image>();
        return rt;
    }

    static GameObject MenusDraw(string name, Transform parent, bool active = true, float x = 0)
    {
        var go = Obj(name, x, 0, parent, active);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return go;
    }

    class MenusClick : MonoBehaviour, IPointerClickHandler
    {
        public Action click;
        public void OnPointerClick(PointerEventData e) { click(); }
    }

    class MenusTick : MonoBehaviour
    {
        public Action tick;
        void Update() { tick(); }
    }
}
