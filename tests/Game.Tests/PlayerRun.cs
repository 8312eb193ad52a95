using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the player as a user would: its options, a script of commands, and its output to read.
public class PlayerRun : IDisposable
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    public string PrefsPath { get { return Path.Combine(Folder, "PlayerPrefs.json"); } }
    private StringWriter Output;
    public GamePlayer Player;

    public PlayerRun()
    {
        Directory.CreateDirectory(Folder);
    }

    // Starts the player on a scene and runs the script's lines; returns what the run printed.
    public string Run(string scene, string script, string platform = "Android")
    {
        Output = new StringWriter();
        Player = new GamePlayer(PrefsPath, 7, 1f / 30f, platform, Output);
        Player.Start(scene);
        Then(script);
        return Output.ToString();
    }

    // Runs more lines in the same run; returns the whole output so far.
    public string Then(string script)
    {
        foreach (string line in script.Split('\n'))
        {
            Player.Execute(line);
        }
        return Output.ToString();
    }

    public void Dispose()
    {
        Directory.Delete(Folder, true);
    }
}
