using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the scenes the way the example does, on a fresh data folder for each test.
public abstract class Play : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "runner-test-" + Guid.NewGuid());

    protected Play()
    {
        Host.RegisterScene(0, Scenes.BuildMenu);
        Host.RegisterScene(1, Scenes.BuildGame);
        Host.SetDataFolder(folder);
        // A test that ended on the death screen leaves the game paused.
        if (GameController.IsPaused)
            GameController.Instance.Reset(2);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    protected static void OpenMenu()
    {
        Host.LoadScene(0);
        Host.Frame();
    }

    // A run as mode select starts it, with the saved tutorial choice.
    protected static void StartRun(bool tutorial = false)
    {
        PlayerPrefs.SetInt("Tutorial", tutorial ? 1 : 0);
        OpenMenu();
        Press("Play");
        Press("Runner");
        Assert.NotNull(GameController.Instance);
    }

    // Runs into the first tutorial obstacle, on part 20 in the middle lane, and waits for the
    // death screen.
    protected static void Crash()
    {
        StartRun(tutorial: true);
        PersonController.Instance.speed = 50;
        WaitUntil(() => Shows("button: PlayAgain"), 30);
    }

    protected static void Press(string caption, int nth = 1)
    {
        Assert.True(Host.Press(caption, nth), "no button " + caption);
    }

    protected static bool Shows(string line)
    {
        return Host.Listing().Contains(line);
    }

    protected static int Logged(string start)
    {
        return Host.Lines.Count(line => line.StartsWith(start));
    }

    protected static void WaitUntil(Func<bool> condition, float seconds)
    {
        for (var waited = 0f; !condition() && waited < seconds; waited += 0.1f)
            Host.Wait(0.1f);
        Assert.True(condition());
    }
}
