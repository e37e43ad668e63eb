// Drives the game through the host as a player would, with a fresh prefs file, and keeps what it printed.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
    public readonly string Prefs = Path.GetTempFileName();
    readonly StringWriter output = new StringWriter();
    public GameHost Host;

    public Play(bool boot = true)
    {
        File.Delete(Prefs);
        Engine.Seed(1);
        Engine.Out = output;
        Host = new GameHost(Prefs);
        if (boot) Host.Boot();
    }

    public string Output => output.ToString();

    // Runs the commands, one a line, and answers what they printed.
    public string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (var c in commands) Host.Command(c);
        return output.ToString().Substring(from);
    }

    public static GameObject Find(string name) => Engine.Find(name);

    public void Dispose()
    {
        Engine.Reset();
        Engine.Out = Console.Out;
        File.Delete(Prefs);
    }
}
