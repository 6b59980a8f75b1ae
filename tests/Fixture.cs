using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts share static state (singletons, GameController, PlayerPrefs): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the game as the host does, each test with its own PlayerPrefs file, and drives it
/// through the host's commands and clock.
/// </summary>
static class Game
{
    // The scripts' static fields as a fresh process has them; a start restores them, as a new
    // process would.
    static readonly List<(FieldInfo field, object value)> Initial = typeof(UIController).Assembly.GetTypes()
        .Where(t => t.Namespace == null && !t.Name.StartsWith("<") && !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, Copy(f.GetValue(null)))).ToList();

    static TextConfigData _texts;
    public static string PrefsFile;
    public static StringWriter Output;

    static object Copy(object value) => value is Array array ? array.Clone() : value;

    public static UIController UI => UIController.Instance;
    public static PlayerController Player => UIController.Instance.playerController;
    public static ObjectivesController Goals => ObjectivesController.Instance;
    public static PLAYER_MOVEMENT Movement => PlayerController.PLAYER_MOVEMENT_VAR;

    /// <summary>A first start with a new PlayerPrefs file holding these key/value pairs (tutorial off and English unless given).</summary>
    public static void Start(params object[] prefs)
    {
        PrefsFile = Path.Combine(Path.GetTempPath(), "runner-tests-" + Guid.NewGuid().ToString("N") + ".json");
        Open(new object[] { "Tutorial", 0, "Language", "English" }.Concat(prefs).ToArray());
    }

    /// <summary>Quits the game and starts it again on the same PlayerPrefs file.</summary>
    public static void Restart()
    {
        Do("quit");
        Assert.True(Host.QuitRequested);
        Open(new object[0]);
    }

    static void Open(object[] prefs)
    {
        foreach (var (field, value) in Initial)
            field.SetValue(null, Copy(value));
        AutoTurn = AutoDodge = true;
        Console.SetOut(Output = new StringWriter());
        PlayerPrefs.FilePath = PrefsFile;
        for (int i = 0; i < prefs.Length; i += 2)
        {
            string key = (string)prefs[i];
            switch (prefs[i + 1])
            {
                case int n: PlayerPrefs.SetInt(key, n); break;
                case float f: PlayerPrefs.SetFloat(key, f); break;
                default: PlayerPrefs.SetString(key, (string)prefs[i + 1]); break;
            }
        }
        PlayerPrefs.Save();
        // The world is random: one seed, so a test repeats.
        UnityEngine.Random.InitState(2);
        Commands.Start();
        Assert.NotNull(UIController.Instance);
    }

    /// <summary>PlayerPrefs as saved in the file (read again from disk).</summary>
    public static void ReloadPrefs() => PlayerPrefs.FilePath = PrefsFile;

    public static void Do(string line) => Assert.True(Commands.Execute(line), line);

    public static void Tap(string handler) => Do("tap " + handler);

    /// <summary>Whether Until swipes toward each corner the player runs into, and over each hole and over or under each obstacle ahead, as a player would.</summary>
    public static bool AutoTurn = true, AutoDodge = true;

    /// <summary>Runs frames until the condition holds or the time is over; tells whether it holds.</summary>
    public static bool Until(Func<bool> condition, float seconds = 10f)
    {
        for (float t = 0; t < seconds && !condition(); t += Host.FRAME_TIME)
        {
            string swipe = UI != null && Time.timeScale > 0 && (Movement == PLAYER_MOVEMENT.RUNNING
                || Movement == PLAYER_MOVEMENT.SLOW_RUN || Movement == PLAYER_MOVEMENT.TRIPPED) ? Steer() : null;
            if (swipe != null)
            {
                Do(swipe);
                t += 3 * Host.FRAME_TIME;
            }
            else
                Host.Frame();
        }
        return condition();
    }

    static string Steer()
    {
        if (AutoTurn && Player.isInRotatePos && !Player.rotatePlayerOnColliderLeave)
            return Player.rotateleftOnRevive ? "swipe left" : "swipe right";
        if (!AutoDodge || Player.playerState != PLAYER_STATE.NONE || Player.isInRotatePos)
            return null;
        Transform player = Player.transform;
        RaycastHit hit;
        if (Physics.Raycast(player.position + player.forward * 2f + Vector3.up, Vector3.down, out hit, 200f, 1 << LayerMask.NameToLayer("Walkable"))
            && player.position.y - hit.point.y > 1.5f)
            return "swipe up";
        foreach (Collider c in Host.FindAll<Collider>())
        {
            string tag = c.gameObject.tag;
            if (c.isTrigger && c.gameObject.activeInHierarchy && (tag == "Jump" || tag == "Slide" || tag == "Flames" || tag == "JumpOrSlide"))
            {
                Vector3 d = c.transform.position - player.position;
                float ahead = Vector3.Dot(d, player.forward);
                if (ahead > 0.5f && ahead < 3.5f && Mathf.Abs(Vector3.Dot(d, player.right)) < 2f)
                    return tag == "Slide" ? "swipe down" : "swipe up";
            }
        }
        return null;
    }

    public static void Wait(float seconds) => Until(() => false, seconds);

    public static bool Running => Movement == PLAYER_MOVEMENT.RUNNING || Movement == PLAYER_MOVEMENT.TRIPPED
        || Movement == PLAYER_MOVEMENT.SLOW_RUN || Movement == PLAYER_MOVEMENT.SPRINTING;

    /// <summary>Play from the menu until the player runs.</summary>
    public static void Play()
    {
        Tap("UIController.PlayGame");
        Assert.True(Until(() => Running, 5f), "the player does not run");
    }

    /// <summary>Play and wait out the stumble every run starts with, so the ape is gone.</summary>
    public static void PlayAndRecover()
    {
        Play();
        Assert.True(Until(() => Movement == PLAYER_MOVEMENT.RUNNING && !Player.kingKong.activeSelf, 8f), "no recovery from the first stumble");
    }

    /// <summary>A piece of the game's pools (taken active) moved so its trigger with that tag is on the player.</summary>
    public static GameObject PutOnPlayer(GameObject piece, string tag)
    {
        piece.SetActive(true);
        Collider trigger = piece.GetComponentsInChildren<Collider>(true).First(c => c.gameObject.tag == tag);
        trigger.gameObject.SetActive(true);
        // The middle of the player's capsule onto the middle of the trigger.
        PlayerTriggerScript body = Player.GetComponentInChildren<PlayerTriggerScript>();
        Vector3 target = body.transform.position + body.col.center;
        Vector3 middle = trigger.transform.position + (trigger is BoxCollider box ? box.center : Vector3.zero);
        piece.transform.position += target - middle;
        return piece;
    }

    /// <summary>A free piece of a pool with a trigger of that tag.</summary>
    public static GameObject Piece(List<GameObject> pool, string tag) =>
        pool.First(o => !o.activeSelf && o.GetComponentsInChildren<Collider>(true).Any(c => c.gameObject.tag == tag));

    /// <summary>A jump obstacle on a player who is not jumping (once no longer invulnerable): he dies.</summary>
    public static void Kill()
    {
        Assert.True(Until(() => Movement != PLAYER_MOVEMENT.SPRINTING, 40f), "the player stays invulnerable");
        bool dodge = AutoDodge;
        AutoDodge = false;
        Assert.True(Until(() => Player.playerState == PLAYER_STATE.NONE, 2f));
        GameObject obstacle = PutOnPlayer(Piece(SpawningController.Instance.poolOfSimpleJumpObstacles, "Jump"), "Jump");
        Assert.True(Until(() => Movement == PLAYER_MOVEMENT.DEAD, 1f), "the player does not die");
        obstacle.SetActive(false);
        AutoDodge = dodge;
    }

    /// <summary>Waits for the revive window after a death.</summary>
    public static void ReviveWindow()
    {
        Assert.True(Until(() => UI.reviveScreen.activeSelf, 2f), "no revive window");
        Wait(0.1f);
    }

    /// <summary>Pays for the revive the window offers, and waits out the countdown.</summary>
    public static void Revive()
    {
        ReviveWindow();
        Tap("UIController.RevivePlayerCoins");
        Assert.True(Until(() => !UI.countDownAfterResuming.gameObject.activeSelf && Time.timeScale == 1f && Running, 6f), "no revive");
    }

    /// <summary>Declines the revive and waits for the results' tally.</summary>
    public static void Results()
    {
        ReviveWindow();
        Tap("UIController.ReviveScreenOff");
        Assert.True(UI.scoreMenu.activeSelf);
        Wait(6.5f);
    }

    /// <summary>A coin of the game's pool on the player, with the tag of its tier.</summary>
    public static void Coin(string tag)
    {
        GameObject coin = SpawningController.Instance.GetFreeCoin();
        coin.tag = tag;
        PutOnPlayer(coin, tag);
        Host.Frame();
    }

    /// <summary>A text of the game's data, in a language (0 EN, 1 DE, 2 FR, 3 PT, 4 ES, 5 IT).</summary>
    public static string Text(int row, int language)
    {
        _texts ??= (TextConfigData)Resources.Load("Configs/_configTexts", typeof(TextConfigData));
        return _texts.allTexts[row].texts[language].Replace("/n", "\n");
    }

    /// <summary>A private field of a script (the screen index, the upgrade levels...).</summary>
    public static T Field<T>(object script, string name) =>
        (T)script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(script);
}
