using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One launch of the start per test, with its own saved-data file and the static state a new
/// process starts with; what the game writes is kept in Output.
/// </summary>
public abstract class Session : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    protected readonly string prefs = Path.GetTempFileName();

    protected Session()
    {
        GlobalData.Coin = 100;
        GlobalData.OpenCharaters = new[] { 1, 0, 0, 0 };
        GlobalData.IsFirstStart = GlobalData.MusicOn = true;
        GlobalData.BestDistance = GlobalData.ShowVideoCount = GlobalData.CurrentPlayer = 0;
        Application.targetFrameRate = 60;
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    protected string Output { get { return output.ToString(); } }
    protected int Count(string line) { return Output.Split('\n').Count(l => l.Trim() == line); }

    protected void Launch(params string[] icons) { Host.Launch(prefs, icons); }

    protected void StartGame()
    {
        Launch();
        Do("wait 5.5", "tap Play", "wait 0.6");
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Do(line);
    }

    protected static T Find<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }
    protected static GameObject Named(string name) { return Engine.Objects.First(o => o.name == name); }
    protected static string TextOf(string name) { return Named(name).GetComponent<Text>().text; }
    protected static string Scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
    protected static PlayerController Player { get { return Find<PlayerController>(); } }

    /// <summary>Runs frames until the condition holds (at most the given seconds).</summary>
    protected static void WaitFor(Func<bool> condition, float seconds = 20)
    {
        for (int frame = 0; frame < seconds * Application.targetFrameRate && !condition(); frame++) Engine.Frame();
        Assert.True(condition());
    }

    /// <summary>Like WaitFor, tapping Jump once as the player comes within 1.5 of a platform's end.</summary>
    protected static void RunJumping(Func<bool> condition, float seconds = 60)
    {
        GameManager game = Find<GameManager>();
        float last = game.Player.transform.position.x;
        WaitFor(() =>
        {
            float x = game.Player.transform.position.x;
            foreach (GameObject platform in game.Platforms)
            {
                float edge = platform.transform.position.x + platform.GetComponent<SpriteRenderer>().sprite.bounds.size.x - 1.5f;
                if (last < edge && x >= edge) Do("tap Jump");
            }
            last = x;
            return condition();
        }, seconds);
    }

    /// <summary>Removes the random items from every platform: only those a test places are met.</summary>
    protected static void ClearTrack()
    {
        foreach (GameObject platform in Engine.Objects.Where(o => o.GetComponent<PlatformManager>() != null))
            platform.GetComponent<PlatformManager>().ClearObject();
    }

    /// <summary>Places a copy of the prefab on the player's way, dx ahead.</summary>
    protected static GameObject Ahead(GameObject prefab, float dx)
    {
        Vector3 at = Player.transform.position;
        return UnityEngine.Object.Instantiate(prefab, new Vector3(at.x + dx, at.y, 0), Quaternion.identity);
    }
}
