/// <summary>
/// Declares the game's shared enumerations for decor sizes, obstacles, objectives, player movement
/// and state, quality, abilities, level patterns, platforms and swipes. Each member takes its
/// integer value from declaration order unless one is set explicitly.
/// </summary>
public enum DecorType {
    BIG,
    MIDDLE,
    SMALL
}

/// <summary>
/// RANDOM and the _SMALL entries come after the four base kinds, so SPIKE is 3 and JUMP_SMALL is 7.
/// </summary>
public enum OBSTACLE_TYPE {
    SLIDE,
    JUMP,
    TRIP,
    SPIKE,
    RANDOM,
    RANDOM_SMALL,
    SLIDE_SMALL,
    JUMP_SMALL,
}

public enum ObjectiveType {
    RUN,
    COLLECT_COIN,
    COLLECT_POWER_UP,
    COLLECT_MAGNET,
    COLLECT_IDOL,
    USE_ABILITY,
    USE_HEADSTART,
    PLAY_GAME,
    FALL_INTO_THE_WATER,
    CLOSE_UPS,
    HIT_BOMB,
    FULLY_UPGRADED_POWERUP,
    MISSED_POWERUP,
    DIE_WITH_MAGNET,
    SCORE,
    USE_REVIVE,
    RUN_WITHOUT_TRIPPING,
    RUN_WITHOUT_POWERUP,
    UNLOCK_OUTFIT,
    UNLOCK_TWO_OUTFITS,
    RUN_WITHOUT_COIN,
    COLLECT_SILVER_COIN,
    COLLECT_GOLDEN_COIN,
    COLLECT_INVULNERABILITY,
    RUN_WITHOUT_REVIVE,
    FULLY_UPGRADED_ALL_POWERUPS
}

public enum PLAYER_ORIENTATION {
    FORWARD,
    BACKWARD,
    LEFT,
    RIGHT
}

public enum PLAYER_MOVEMENT {
    IDLE,
    RUNNING,
    SPRINTING,
    TRIPPED,
    SLOW_RUN,
    DEAD,
    BURNED,
    FALLING,
    /// <summary>
    /// NONE is last here, with value 8, so the default value 0 is IDLE rather than NONE.
    /// </summary>
    NONE
}

public enum PLAYER_STATE {
    NONE,
    JUMPING,
    SLIDING
}

public enum QualityMode {
    /// <summary>
    /// HIGH is set to 1, so LOW is 2 and the default value 0 names no member.
    /// </summary>
    HIGH = 1,
    LOW
}

public enum PlayerAbility {
    Magnet = 0,
    CoinUpgrade,
    Invulnerability,
    Idol,
    Immortality
}

public enum PatternShape {
    STAIRS_UP,
    STAIRS_DOWN,
    STRAIGHT,
    CORNER,
    T,
    ZIGURAT
}

public enum PatternType {
    NONE = 0,
    CLASSIC,
    JUNGLE,
    JUNGLE_STARTER,
    STAIRS_UP,
    STAIRS_DOWN,
    TUNEL,
    TUNEL_STARTER,
    ISLANDS
}

public enum PlatformState {
    TEMPLE_FOWARD,
    TEMPLE_SIDEHOLE,
    TEMPLE_HOLE,
    TEMPLE_RIGHT,
    TEMPLE_T,
    TEMPLE_CROSS,
    TEMPLE_WATERFALL,
    STAIRS_UP,
    STAIRS_DOWN,
    ZIGURAT,
    ZIG_ZAG
}

public enum PlatformTheme {
    NORMAL = 0,
    RUINED,
    ROCK,
    WOODEN,
    STAIRS_UP,
    STAIRS_DOWN,
    ZIGURAT_NORMAL,
    ZIGURAT_RUINED,
    ROCK_TO_TEMPLE
}

public enum SWIPE {
    LEFT = 0,
    RIGHT,
    UP,
    DOWN
}
