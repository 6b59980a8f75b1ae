/*
 * Sets up the host's scenes, then reads commands from standard input, one a line, until the input
 * ends or Host.QuitRequested is set. Each command is echoed, and anything Execute rejects is
 * reported as unknown. Commands.Start must run first: it resets the host, registers the scenes,
 * opens the loader and gives it a second of simulated clock. Execute splits a line into words and
 * dispatches on the first. Most verbs set input on the host and then advance one or more frames,
 * so the game reads that input before the next command. "show" prints Track, which is built from
 * the scene's colliders and from raycasts, and State, which is built from the UI controllers.
 */
using System;
using System.Collections.Generic;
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
        // "--prefs path" chooses the PlayerPrefs file; a trailing "--prefs" with no path after it
        // is skipped by the bounds check.
        int prefs = Array.IndexOf(args, "--prefs");
        if (prefs >= 0 && prefs + 1 < args.Length)
            PlayerPrefs.FilePath = args[prefs + 1];
        // The scene has to exist before the first command, or Tap, Drag and show would find
        // nothing.
        Commands.Start();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Lines are trimmed, so a non-empty line always starts with a non-space character, and
            // Execute always gets at least one word.
            line = line.Trim();
            // Blank lines and lines starting with # let a command script carry comments; they are
            // neither echoed nor run.
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            // The echo pairs each command with the output it causes in a transcript.
            Console.WriteLine("> " + line);
            if (!Commands.Execute(line))
                Console.WriteLine("unknown command: " + line);
        }
        // At the end of the input the game is quit, unless the host already recorded a quit
        // request.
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
        // Reset comes before the scenes are registered. The Loader scene is opened by name, and
        // one simulated second gives its SceneLoader time to bring in the Runner scene.
        Host.Reset();
        RunnerScene.Register();
        Host.OpenScene("Loader");
        Host.Run(1f);
    }

    public static bool Execute(string line)
    {
        // Splitting on single spaces with RemoveEmptyEntries makes "tap  A.B" the same as "tap
        // A.B".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "tap":
                // "tap Script.Method [argument]" fails as an unknown command when the target is
                // missing or Tap finds no matching handler. The frame after the call lets the
                // handler's effects run.
                if (words.Length < 2 || !Tap(words[1], words.Length > 2 ? words[2] : null))
                    return false;
                Host.Frame();
                return true;
            case "swipe":
                // Swipe advances its own frames, so no frame is added here.
                return words.Length > 1 && Swipe(words[1]);
            case "tilt":
                // Only the x axis of tilt is set. The invariant culture makes "0.5" parse the same
                // in any locale.
                Host.SetTilt(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), 0f, 0f));
                Host.Frame();
                return true;
            case "key":
                // Escape is the only key this command accepts.
                if (words.Length < 2 || words[1] != "escape")
                    return false;
                Host.PressKey(KeyCode.Escape);
                Host.Frame();
                return true;
            case "focus":
                // "focus on" gives the application focus; any other word, or no word at all, takes
                // it away.
                Host.Focus(words.Length > 1 && words[1] == "on");
                Host.Frame();
                return true;
            case "wait":
                // "wait 2.5" runs two and a half seconds of the simulated clock.
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return true;
            case "drag":
                // "drag music 0.75" moves the knob of the first slider whose name starts with
                // "music" to three quarters of its track.
                return words.Length > 2 && Drag(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
            case "show":
                Host.Screen();
                // Track reads the player through UIController.Instance, so it is skipped while the
                // loader is still on.
                if (UIController.Instance != null)
                    Console.WriteLine(Track());
                Console.WriteLine(State());
                return true;
            case "quit":
                Application.Quit();
                return true;
        }
        // Verbs not listed here return false, and Main prints them as unknown commands.
        return false;
    }

    /// <summary>A button: the public handler on that scene script, as a 2D Toolkit button calls it.</summary>
    static bool Tap(string target, string argument)
    {
        // "UIController.PlayGame" splits into the script type and the method; a name with more or
        // fewer dots fails.
        string[] parts = target.Split('.');
        if (parts.Length != 2)
            return false;
        // A script on an active object comes first, and the first script of that type name on any
        // object is the fallback.
        MonoBehaviour script = Host.FindAll<MonoBehaviour>().FirstOrDefault(s => s.GetType().Name == parts[0] && s.gameObject.activeInHierarchy)
            ?? Host.FindAll<MonoBehaviour>().FirstOrDefault(s => s.GetType().Name == parts[0]);
        if (script == null)
            return false;
        // The argument count selects among overloads: a public instance method with that name and
        // with 0 or 1 parameters.
        int count = argument == null ? 0 : 1;
        MethodInfo method = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == count);
        if (method == null)
            return false;
        // The text is converted to the parameter's type with the invariant culture, so "3" becomes
        // the int 3 for an int parameter.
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
            // Each step is 0.15 screen heights. On a screen 1080 pixels high, the finger moves 162
            // pixels a frame.
            case "left": step = new Vector3(-0.15f, 0f); break;
            case "right": step = new Vector3(0.15f, 0f); break;
            case "up": step = new Vector3(0f, 0.15f); break;
            case "down": step = new Vector3(0f, -0.15f); break;
            default: return false;
        }
        // The press starts at the centre of the screen and gets a frame of its own, so it is seen
        // as a touch beginning.
        Vector3 position = new Vector3(Screen.width / 2f, Screen.height / 2f);
        Host.SetMouse(position, true);
        Host.Frame();
        // Two held moves follow, each a frame long, so the finger travels 0.3 screen heights in
        // all.
        for (int i = 1; i <= 2; i++)
        {
            Host.SetMouse(position + step * Screen.height * i, true);
            Host.Frame();
        }
        // Release happens at the last point, which makes four frames for the whole swipe.
        Host.SetMouse(position + step * Screen.height * 2, false);
        Host.Frame();
        return true;
    }

    /// <summary>
    /// A finger on a slider's knob (SliderDown) that moves it to a point of its track, from 0 (left
    /// end) to 1 (right end), over frames, and lets go (SliderUp). SliderScript's track runs from
    /// local x -1.5 to 1.5.
    /// </summary>
    static bool Drag(string name, float point)
    {
        // The name matches by prefix, ignoring case, so "sound" finds "Sound slider". The first
        // match wins.
        SliderScript slider = Host.FindAll<SliderScript>().FirstOrDefault(s => s.name.StartsWith(name, StringComparison.OrdinalIgnoreCase));
        if (slider == null)
            return false;
        // The knob is child 0, the child SliderScript moves.
        Transform knob = slider.transform.GetChild(0);
        Vector3 from = slider.uiCamera.WorldToScreenPoint(knob.position);
        // The target's local x is -1.5 + 3 × point: 0 gives -1.5, 0.5 gives 0 and 1 gives 1.5. The
        // knob's own y and z are kept, and the point is taken to screen space through the slider's
        // UI camera.
        Vector3 to = slider.uiCamera.WorldToScreenPoint(slider.transform.TransformPoint(new Vector3(-1.5f + 3f * point, knob.localPosition.y, knob.localPosition.z)));
        Host.SetMouse(from, true);
        // SliderDown is called directly, alongside the pressed mouse at the knob.
        slider.SliderDown();
        Host.Frame();
        // Five held frames move the finger 20 % of the way each, reaching the target on the fifth.
        for (int i = 1; i <= 5; i++)
        {
            Host.SetMouse(Vector3.Lerp(from, to, i / 5f), true);
            Host.Frame();
        }
        // SliderUp comes before the mouse is released, and one last frame follows.
        slider.SliderUp();
        Host.SetMouse(to, false);
        Host.Frame();
        return true;
    }

    // What a player sees of each tagged trigger.
    static readonly Dictionary<string, string> Kinds = new Dictionary<string, string> {
        { "Jump", "jump" }, { "Slide", "slide" }, { "JumpOrSlide", "jump or slide" }, { "Flames", "flames" },
        { "Stumble", "stumbling block" }, { "Explosion", "bomb" }, { "Idol", "idol" }, { "Magnet", "magnet" }, { "Invulnerability", "invulnerability" } };

    /// <summary>
    /// What the player sees ahead on the road he runs: the next corner (left, right or T) and the
    /// nearest obstacles, holes and power-ups before it, each with its lane and distance.
    /// </summary>
    public static string Track()
    {
        // Distances are projections on the player's forward axis, and sides are projections on the
        // player's right axis.
        Transform player = UIController.Instance.playerController.transform;
        Vector3 at = player.position, forward = player.forward, right = player.right;
        // Reach starts at 40 and shrinks to the nearest corner found, so obstacles and holes
        // beyond that corner are left out.
        float reach = 40f;
        string corner = "no corner in sight";
        foreach (PlatformScript platform in Host.FindAll<PlatformScript>())
        {
            GameObject turn = platform.rotatePosCollider;
            // Inactive platforms and platforms without an active turn zone cannot be turned on.
            if (!platform.gameObject.activeInHierarchy || turn == null || !turn.activeInHierarchy)
                continue;
            // Its turn zone: a swipe inside it turns.
            Vector3 d = turn.transform.position - at;
            // Ahead is the zone centre's distance along forward; half is half the zone's depth
            // along its local z.
            float ahead = Vector3.Dot(d, forward), half = turn.GetComponent<BoxCollider>().size.z / 2f;
            // A zone counts while its far edge is still ahead and it lies within 3 sideways.
            // Because reach shrinks, the nearest zone replaces any farther one.
            if (ahead + half > 0f && ahead < reach && Mathf.Abs(Vector3.Dot(d, right)) < 3f)
            {
                reach = ahead;
                // TEMPLE_T reads as a T. A mirrored x scale reads as left, otherwise right. With
                // ahead 5 and half 2 the text is "in 3.0 m"; with ahead 1 and half 2 the player is
                // inside the zone, so it is "turn now".
                corner = "corner " + (platform.platformType == PlatformState.TEMPLE_T ? "T" : platform.transform.localScale.x < 0f ? "left" : "right")
                    + (ahead - half > 0f ? " in " + Metres(ahead - half) : ", turn now");
            }
        }

        // Lanes across the middle line: left, middle, right.
        float middle = Vector3.Dot(GameController.PLAYER_POSITION_OF_MIDDLE, right);
        var seen = new List<(float ahead, string what)>();
        foreach (BoxCollider box in Host.FindAll<BoxCollider>())
        {
            string kind;
            // Only the tags in Kinds are reported, and only from enabled colliders on active
            // objects.
            if (!Kinds.TryGetValue(box.gameObject.tag, out kind) || !box.enabled || !box.gameObject.activeInHierarchy)
                continue;
            Vector3 center = box.transform.TransformPoint(box.center);
            // Side is the box centre's offset across the road from the middle lane, which Lane
            // turns into a lane name.
            float ahead = Vector3.Dot(center - at, forward), side = Vector3.Dot(center, right) - middle;
            // Boxes behind the player, beyond reach, or more than 3 off to the side of the player
            // are skipped.
            if (ahead <= 0f || ahead > reach || Mathf.Abs(Vector3.Dot(center - at, right)) > 3f)
                continue;
            Transform t = box.transform;
            // Across is the box's width along the player's right axis, whatever its own rotation.
            // For example, a box 4 wide set square to the road gives 4, which is over 1.5 and so
            // covers all lanes.
            float across = Mathf.Abs(Vector3.Dot(t.right, right)) * box.size.x + Mathf.Abs(Vector3.Dot(t.forward, right)) * box.size.z;
            seen.Add((ahead, kind + " (" + (across > 1.5f ? "all lanes" : Lane(side)) + ") " + Metres(ahead)));
        }

        // A hole: ground that ends (or drops more than 1) and comes back further on, in a lane.
        var holes = new List<(float ahead, float side)>();
        // Each lane's centre is -0.6, 0 or 0.6 from the middle lane.
        foreach (float side in new[] { -0.6f, 0f, 0.6f })
        {
            // The player's own sideways offset is removed, so each ray runs down the lane's centre
            // line whichever lane the player is in.
            Vector3 lane = at + right * (side - (Vector3.Dot(at, right) - middle));
            float ground = float.NaN, start = -1f;
            // Rays go down from 3 above every 0.5 m and reach 10, hitting only the Walkable layer.
            for (float ahead = 0.5f; ahead < reach; ahead += 0.5f)
            {
                RaycastHit hit;
                bool found = Physics.Raycast(lane + forward * ahead + Vector3.up * 3f, Vector3.down, out hit, 10f, 1 << LayerMask.NameToLayer("Walkable"));
                // Ground starts as NaN and every comparison with NaN is false, so the first sample
                // opens a hole only if it finds no ground.
                if (start < 0f && (!found || hit.point.y < ground - 1f))
                    start = ahead;
                else if (start >= 0f && found)
                {
                    holes.Add((start, side));
                    break;
                }
                // Ground follows every hit, so a slope that falls less than 1 per 0.5 m never
                // opens a hole.
                if (found)
                    ground = hit.point.y;
            }
        }
        foreach (var hole in holes)
        {
            // When all three lanes open at the same distance, one "all lanes" entry is added,
            // taken from the middle lane, instead of three.
            if (holes.Count(h => h.ahead == hole.ahead) == 3)
            {
                if (hole.side == 0f)
                    seen.Add((hole.ahead, "hole (all lanes) " + Metres(hole.ahead)));
            }
            else
                seen.Add((hole.ahead, "hole (" + Lane(hole.side) + ") " + Metres(hole.ahead)));
        }
        // The five nearest items are joined in order of distance. An example is "track: corner
        // left in 12.0 m; bomb (middle) 4.5 m, hole (all lanes) 8.0 m".
        return "track: " + corner + (seen.Count == 0 ? "" : "; " + string.Join(", ", seen.OrderBy(s => s.ahead).Take(5).Select(s => s.what)));
    }

    static string Lane(float side)
    {
        // With lanes at ±0.6 and a cut at ±0.3, each lane centre falls clearly inside its own
        // band.
        return side < -0.3f ? "left" : side > 0.3f ? "right" : "middle";
    }

    static string Metres(float distance)
    {
        // One decimal in the invariant culture, so 12.345 gives "12.3 m".
        return distance.ToString("0.0", CultureInfo.InvariantCulture) + " m";
    }

    /// <summary>Distance, score, coins, total coins, multiplier and the player's movement.</summary>
    public static string State()
    {
        UIController ui = UIController.Instance;
        if (ui == null)
            return "state: loading";
        // Distance is truncated to whole metres, so 15.9 shows as 15.
        return "state: distance " + (int)ui.distanceRun + ", score " + ui.score + ", coins " + ui.coinsCollected + ", total coins " + ui.totalCoins
            + ", multiplier " + ObjectivesController.Instance.currentMultiplier + ", movement " + PlayerController.PLAYER_MOVEMENT_VAR;
    }
}
