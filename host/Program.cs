using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the host's part of Unity. Opens the first scene (SceneLoader's), which loads the
/// Runner scene, runs frames on the simulated clock and turns typed commands into the player's input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int prefs = Array.IndexOf(args, "--prefs");
        if (prefs >= 0 && prefs + 1 < args.Length)
            PlayerPrefs.FilePath = args[prefs + 1];
        Commands.Start();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            if (!Commands.Execute(line))
                Console.WriteLine("unknown command: " + line);
        }
        if (!Host.QuitRequested)
            Application.Quit();
    }
}

/// <summary>
/// The player's commands, one a line; the tests drive the game through them too.
/// </summary>
public static class Commands
{
    public static void Start()
    {
        Host.Reset();
        RunnerScene.Register();
        Host.OpenScene("Loader");
        Host.Run(1f);
    }

    public static bool Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "tap":
                if (words.Length < 2 || !Tap(words[1], words.Length > 2 ? words[2] : null))
                    return false;
                Host.Frame();
                return true;
            case "swipe":
                return words.Length > 1 && Swipe(words[1]);
            case "tilt":
                Host.SetTilt(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), 0f, 0f));
                Host.Frame();
                return true;
            case "key":
                if (words.Length < 2 || words[1] != "escape")
                    return false;
                Host.PressKey(KeyCode.Escape);
                Host.Frame();
                return true;
            case "focus":
                Host.Focus(words.Length > 1 && words[1] == "on");
                Host.Frame();
                return true;
            case "wait":
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return true;
            case "show":
                Host.Screen();
                Console.WriteLine(State());
                return true;
            case "quit":
                Application.Quit();
                return true;
        }
        return false;
    }

    /// <summary>A button: the public handler on that scene script, as a 2D Toolkit button calls it.</summary>
    static bool Tap(string target, string argument)
    {
        string[] parts = target.Split('.');
        if (parts.Length != 2)
            return false;
        MonoBehaviour script = Host.FindAll<MonoBehaviour>().FirstOrDefault(s => s.GetType().Name == parts[0] && s.gameObject.activeInHierarchy)
            ?? Host.FindAll<MonoBehaviour>().FirstOrDefault(s => s.GetType().Name == parts[0]);
        if (script == null)
            return false;
        int count = argument == null ? 0 : 1;
        MethodInfo method = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == count);
        if (method == null)
            return false;
        object[] values = count == 0 ? null : new object[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        method.Invoke(script, values);
        return true;
    }

    /// <summary>A finger drag from the middle of the screen through SwipeController.</summary>
    static bool Swipe(string direction)
    {
        Vector3 step;
        switch (direction)
        {
            case "left": step = new Vector3(-0.15f, 0f); break;
            case "right": step = new Vector3(0.15f, 0f); break;
            case "up": step = new Vector3(0f, 0.15f); break;
            case "down": step = new Vector3(0f, -0.15f); break;
            default: return false;
        }
        Vector3 position = new Vector3(Screen.width / 2f, Screen.height / 2f);
        Host.SetMouse(position, true);
        Host.Frame();
        for (int i = 1; i <= 2; i++)
        {
            Host.SetMouse(position + step * Screen.height * i, true);
            Host.Frame();
        }
        Host.SetMouse(position + step * Screen.height * 2, false);
        Host.Frame();
        return true;
    }

    /// <summary>Distance, score, coins, total coins, multiplier and the player's movement.</summary>
    public static string State()
    {
        UIController ui = UIController.Instance;
        if (ui == null)
            return "state: loading";
        return "state: distance " + (int)ui.distanceRun + ", score " + ui.score + ", coins " + ui.coinsCollected + ", total coins " + ui.totalCoins
            + ", multiplier " + ObjectivesController.Instance.currentMultiplier + ", movement " + PlayerController.PLAYER_MOVEMENT_VAR;
    }
}
