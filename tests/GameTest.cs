using System;
using System.IO;
using System.Linq;
using System.Net;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh, as the host does, with empty PlayerPrefs in a file of its
/// own, and drives it with the host's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(log);
        PlayerPrefs.FilePath = Path.GetTempFileName();
        UnityEngine.Random.InitState(7);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Scenes.Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(PlayerPrefs.FilePath);
    }

    protected string Log => log.ToString();
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static Player Player => Object.FindObjectOfType<Player>();
    protected static Manager Manager => Manager.Instance;

    protected static void Run(params string[] commands) => Array.ForEach(commands, Program.Run);

    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected static void ToMain() => Run("wait 3", "click StartButton", "wait 1");

    /// <summary>Stops the flying words, for tests of movement that a hit would cut short.</summary>
    protected static void NoWords()
    {
        Object.Destroy(Object.FindObjectOfType<TextGenerator>());
        Array.ForEach(Object.FindObjectsOfType<MoveText>(), w => Object.Destroy(w.gameObject));
    }

    /// <summary>Runs until the player stands on a brick.</summary>
    protected static void Land()
    {
        for (int i = 0; i < 500; i++)
        {
            Engine.Frame();
            if (Player.GetComponent<Controller2D>().collisions.below)
            {
                break;
            }
        }
        Assert.True(Player.GetComponent<Controller2D>().collisions.below);
    }

    /// <summary>Runs until a flying word kills the player; returns the word nearest the tombstone.</summary>
    protected static TextMesh WaitForDeath()
    {
        for (int i = 0; i < 20000 && Manager.gameState == Manager.GameState.Running; i++)
        {
            Engine.Frame();
        }
        Assert.NotEqual(Manager.GameState.Running, Manager.gameState);
        var rip = GameObject.Find("Rip").transform.position;
        return Object.FindObjectsOfType<TextMesh>().OrderBy(t => Math.Abs(t.transform.position.x - rip.x) + Math.Abs(t.transform.position.y - rip.y)).First();
    }

    /// <summary>Serves the words as the comments of 191751243 on this machine, and points the game at it.</summary>
    protected static HttpListener Serve(params string[] words)
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(folder, "191751243.xml"), "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<i>\n" +
            string.Concat(words.Select(w => "<d p=\"0,1\">" + w + "</d>\n")) + "</i>\n");
        Environment.SetEnvironmentVariable("DANMU_SERVER", "http://127.0.0.1:18642/");
        return CommentServer.Start(18642, folder);
    }

    protected static string Fresh() => "词" + Guid.NewGuid().ToString("N").Substring(0, 4);

    protected static bool Shown(params GameObject[] objects) => objects.All(o => o.activeSelf);
}
