// The host: plays Unity's part for the game's scripts. It boots the game, builds each scene the game
// loads, ticks frames and turns typed commands (one a line on standard input) into touches and keys.
using System;

static class Program
{
    static void Main(string[] args)
    {
        var host = new GameHost(args.Length > 0 ? args[0] : "game.prefs");
        host.Boot();
        string line;
        while ((line = Console.ReadLine()) != null && host.Command(line)) { }
    }
}
