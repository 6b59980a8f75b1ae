using UnityEngine;

/// <summary>
/// The shared state of a run. PlayerController.ResetEverything puts most of it back to these
/// starting values before each run.
/// </summary>
public static class GameController {

    // Segments spawned per difficulty level.
    public const int DIFFICULTY_INCREMENTATOR = 10;

    //environment and spawning
    public static int CURRENT_ENVIRONMENT = 1;
    public static int SEGMENT_COUNTER = 0;
    public static int CURRENT_DIFFICULTY_COUNTER = 0;
    public static int GAME_DIFFICULTY = 0;
    public static int NEXT_DIFFICULTY = DIFFICULTY_INCREMENTATOR;
    public static PatternType CURRENT_PATTERN_TYPE = PatternType.CLASSIC;
    public static PlatformTheme CURRENT_PLATFORM_THEME = PlatformTheme.NORMAL;
    public static bool CHANGING_FORWARD = false;
    public static bool IS_ON_WOODEN = false;

    //player
    public static int CURRENT_PLAYER = 1;
    // The first skin's ability; UIController sets the chosen skin's one.
    public static PlayerAbility PLAYER_ABILITY = PlayerAbility.Idol;
    public static bool PLAYER_ABILITY_ACTIVE = false;
    public static int PLAYER_POSITION_ON_LINE = 0;
    public static Vector3 PLAYER_POSITION_OF_MIDDLE = Vector3.zero;
    // The revive window allows counts 1 to 5.
    public static int REVIVE_COUNT = 1;
    public static bool HEADSTART_AVAILABLE = false;

    //power ups, the starters are the distances at upgrade level 0
    public static float DISTANCE_WITH_INVULNERABILITY_STARTER = 100;
    public static float DISTANCE_WITH_INVULNERABILITY = DISTANCE_WITH_INVULNERABILITY_STARTER;
    public static float DISTANCE_WITH_MAGNET_STARTER = 150;
    public static float DISTANCE_WITH_MAGNET = DISTANCE_WITH_MAGNET_STARTER;
    public static bool MAGNET_ON = false, MAGNET_ON_PLAYER_ABILITY = false;
    public static bool INVULNERABILITY_ON = false, INVULNERABILITY_ON_PLAYER_ABILITY = false;

    //coin upgrades, off until bought; the distances are the first levels' ones
    public static bool CAN_SPAWN_DOUBLE = false, CAN_SPAWN_TRIPPLE = false;
    public static float DISTANCE_FOR_ADDING_DOUBLE = 1500;
    public static float DISTANCE_FOR_ADDING_TRIPPLE = 3000;
}
