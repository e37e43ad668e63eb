// Boots the game as its first scene would, and runs the typed commands of the README.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using OBTAVEL_Prototype;

/// <summary>
/// Holds only the prefs path, and all game state goes through the static Engine, so one host drives
/// one game at a time.
/// </summary>
public class GameHost
{
    readonly string prefsPath;

    public GameHost(string prefsPath) { this.prefsPath = prefsPath; }

    // The persistent objects of the first scene, then Intro.
    public void Boot()
    {
        // The engine is reset before anything is created, then told where prefs live and how to
        // build a scene from its name.
        Engine.Reset();
        Engine.PrefsPath = prefsPath;
        Engine.SceneBuilder = SceneBuilder.Build;
        var game = new GameObject("Game");
        game.AddComponent<C_Game_Controller>();
        game.AddComponent<SceneLoader>();
        game.AddComponent<KeyListener>();
        Persistent.AddHeroes(game);
        // One frame runs before SceneLoader.Instance is read, and another after the switch so
        // Intro is built before the first command arrives.
        Engine.Step();
        SceneLoader.Instance.SwitchToScene(Scenes.Intro);
        Engine.Step();
    }

    // Runs one command; false on quit.
    public bool Command(string line)
    {
        // Empty entries are dropped, so "tap   Hero" splits into two words; a first word starting
        // with # marks the line as a comment.
        var a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#")) return true;
        switch (a[0])
        {
            case "wait": Engine.Run(Num(a[1])); break;
            // A tap is a hold of zero seconds: press, one frame, then release.
            case "tap": Hold(a[1], 0); break;
            case "hold": Hold(a[1], Num(a[2])); break;
            case "drag": Drag(a[1], a[2]); break;
            case "swipe": Swipe(a[1]); break;
            // Key names other than "escape" are parsed without regard to case, so "space" gives
            // KeyCode.Space; one frame runs after the key.
            case "key": Engine.Key(a[1] == "escape" ? KeyCode.Escape : (KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); Engine.Step(); break;
            case "show": Show(); break;
            case "quit": return false;
            default: Engine.Print("unknown command: " + a[0]); break;
        }
        return true;
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same under any system locale.
    /// </summary>
    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>
    /// Returns the screen point of the object's transform position; if no object is found, pos is
    /// zero, a message is printed and callers do nothing.
    /// </summary>
    static bool Screen(string name, out Vector3 pos)
    {
        // The first active object of that name that stands on screen, else the first one.
        var named = Engine.Objects.Where(o => o.activeInHierarchy && o.name == name).ToList();
        var go = named.FirstOrDefault(o => OnScreen(o)) ?? named.FirstOrDefault();
        pos = go == null ? Vector3.zero : Camera.main.WorldToScreenPoint(go.transform.position);
        if (go == null) Engine.Print("no such object: " + name);
        return go != null;
    }

    static bool OnScreen(GameObject go)
    {
        var p = Camera.main.WorldToScreenPoint(go.transform.position);
        // Edges count as on screen.
        return p.x >= 0 && p.y >= 0 && p.x <= UnityEngine.Screen.width && p.y <= UnityEngine.Screen.height;
    }

    void Hold(string name, float seconds)
    {
        if (!Screen(name, out var p)) return;
        Engine.Pointer(p, true);
        Engine.Step();
        Engine.Run(seconds);
        Engine.Pointer(p, false);
        Engine.Step();
    }

    void Drag(string name, string target)
    {
        // Because of short-circuiting, the target is not looked up when the source is missing, and
        // no pointer is pressed.
        if (!Screen(name, out var from) || !Screen(target, out var to)) return;
        Move(from, to);
    }

    void Swipe(string dir)
    {
        var c = new Vector3(640, 360);
        // Any word other than up, down or left swipes right, 300 pixels from the fixed start
        // point.
        var d = dir == "up" ? Vector3.up : dir == "down" ? Vector3.down : dir == "left" ? Vector3.left : Vector3.right;
        Move(c, c + d * 300);
    }

    static void Move(Vector3 from, Vector3 to)
    {
        Engine.Pointer(from, true);
        Engine.Step();
        // The pointer stays pressed for ten stepped moves of one tenth each, so i = 10 reaches the
        // target; release follows on a frame of its own, twelve frames in all.
        for (int i = 1; i <= 10; i++)
        {
            Engine.Pointer(Vector3.Lerp(from, to, i / 10f), true);
            Engine.Step();
        }
        Engine.Pointer(to, false);
        Engine.Step();
    }

    // Active objects that draw something, with the state that stands for their look.
    static void Show()
    {
        foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var sr = go.GetComponent<SpriteRenderer>();
            var img = go.GetComponent<Image>();
            var txt = go.GetComponent<Text>();
            var anim = go.GetComponent<Animator>();
            // Objects that carry none of the four drawing components are not listed.
            if (sr == null && img == null && txt == null && anim == null) continue;
            var p = go.transform.position;
            string s = string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##})", go.name, p.x, p.y);
            // A disabled renderer adds no sprite part, so hidden parts list only position and any
            // animator states.
            if (sr != null && sr.enabled) s += " sprite " + (sr.sprite != null ? sr.sprite.name : "-") + " colour " + sr.color;
            if (img != null) s += string.Format(CultureInfo.InvariantCulture, " fill {0:0.###}", img.fillAmount);
            if (txt != null) s += " text \"" + txt.text + "\"";
            if (anim != null && anim.Active.Any()) s += " anim " + string.Join(",", anim.Active);
            Engine.Print("show: " + s);
        }
    }
}
