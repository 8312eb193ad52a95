using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the player as a user would: its options, a script of commands, and its output to read.
public class PlayerRun : IDisposable
{
    /// <summary>
    /// Each instance gets its own folder, so tests never share a prefs file, while every run of the
    /// same instance does.
    /// </summary>
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    public string PrefsPath { get { return Path.Combine(Folder, "PlayerPrefs.json"); } }
    private StringWriter Output;
    public GamePlayer Player;

    public PlayerRun()
    {
        Directory.CreateDirectory(Folder);
    }

    // Starts the player on a scene and runs the script's lines; returns what the run printed.
    public string Run(string scene, string script, string platform = "Android", float dt = 1f / 30f)
    {
        // The previous run quits first, so a second run of the same instance starts on what the
        // first saved.
        Quit();
        Output = new StringWriter();
        // Every run uses seed 7, and dt is the time each frame advances.
        Player = new GamePlayer(PrefsPath, 7, dt, platform, Output);
        Player.Start(scene);
        Then(script);
        return Output.ToString();
    }

    // Runs more lines in the same run; returns the whole output so far.
    public string Then(string script)
    {
        // A script with no newline is one line. An empty script or a trailing newline hands an
        // empty line to Execute.
        foreach (string line in script.Split('\n'))
        {
            Player.Execute(line);
        }
        return Output.ToString();
    }

    // The run ends as the player's does (a quit destroys the scene), so that no listener of it outlives it.
    private void Quit()
    {
        if (Player != null)
        {
            Player.Quit();
        }
    }

    public void Dispose()
    {
        Quit();
        // This deletes the folder and everything in it, after the quit.
        Directory.Delete(Folder, true);
    }
}
