/*
 * Options come as flag and value pairs over the defaults. A GamePlayer writing to standard output
 * then starts the scene and runs each input line as a command. The exit code is 2 for bad options
 * and 0 otherwise.
 */
using System;
using System.Globalization;
using UnityEngine;

// The start: reads the options, starts the first scene and runs the commands from standard input.
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "PlayerPrefs.json";
        int seed = 1;
        float dt = 1f / 30f;
        string scene = GamePlayer.AppIntroScene;
        string platform = "Android";
        // The loop stops before a trailing flag that has no value: "--seed 5 --dt" reads the seed
        // and leaves "--dt" for the odd-length check below.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--prefs": prefs = args[i + 1]; break;
                case "--seed": seed = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                case "--dt": dt = float.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                case "--scene": scene = args[i + 1]; break;
                case "--platform": platform = args[i + 1]; break;
                default:
                    Console.Error.WriteLine("unknown option " + args[i]);
                    return 2;
            }
        }
        if (args.Length % 2 != 0)
        {
            Console.Error.WriteLine("usage: player [--prefs FILE] [--seed N] [--scene NAME] [--dt SECONDS] [--platform Android|IPhonePlayer|Editor]");
            return 2;
        }
        GamePlayer player = new GamePlayer(prefs, seed, dt, platform, Console.Out);
        player.Start(scene);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!player.Execute(line))
            {
                return 0;
            }
        }
        // Input ended without a quit command, so the app still gets its pause and quit. A quit
        // command has already done both inside Execute.
        player.Quit();
        return 0;
    }
}
