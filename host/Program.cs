using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: builds the game's scenes, loads Splash and runs frames on the commands typed, one a
/// line, until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Run(line);
        }
    }

    /// <summary>Carries out one command; a mistyped one is answered with one line.</summary>
    public static void Run(string line)
    {
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault() ?? "", arg = words.Length > 1 ? words[1].Trim() : "";
        var target = GameObject.Find(arg);
        try
        {
            switch (command)
            {
                case "":
                    break;
                case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                    Engine.Run(seconds);
                    break;
                case "click" when target?.GetComponent<Button>() != null:
                    target.GetComponent<Button>().onClick.Invoke();
                    break;
                case "press" when target != null:
                    Array.ForEach(target.GetComponents<IPointerDownHandler>(), h => h.OnPointerDown(new PointerEventData()));
                    break;
                case "release" when target != null:
                    Array.ForEach(target.GetComponents<IPointerUpHandler>(), h => h.OnPointerUp(new PointerEventData()));
                    break;
                case "key" when Enum.TryParse<KeyCode>(arg, true, out var key):
                    Engine.PressKey(key);
                    Engine.Frame();
                    break;
                case "call" when Call(arg):
                    break;
                case "offline":
                case "online":
                    Application.internetReachability = command == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("? " + line.Trim() + ": no such command, or no active object of that name");
                    break;
            }
        }
        catch (Exception e)
        {
            Engine.Report(e is TargetInvocationException ? e.InnerException : e);
        }
    }

    /// <summary>Calls a public method without arguments of the active component of that type, as a button wired to it would.</summary>
    static bool Call(string typeAndMethod)
    {
        var parts = typeAndMethod.Split('.');
        var component = parts.Length == 2 ? Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == parts[0]) : null;
        var method = component?.GetType().GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
        method?.Invoke(component, null);
        return method != null;
    }

    static void Show()
    {
        Console.WriteLine("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (var text in Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine(text.name + ": " + text.text);
        }
        var player = Object.FindObjectOfType<Player>();
        Console.WriteLine("player: " + (player ? player.transform.position.ToString() : "none"));
        Console.WriteLine($"Energy: {PlayerPrefs.GetInt("Energy")}, Life: {PlayerPrefs.GetInt("Life")}, HighestScore: {PlayerPrefs.GetInt("HighestScore")}");
        Console.WriteLine("words: " + TextFile.Words.Count);
    }
}
