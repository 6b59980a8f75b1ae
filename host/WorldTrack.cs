using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The track of the world half: every prefab SpawningController pools, the temple starter and the
/// ten tutorial patterns (scene objects, which the code uses in place).
/// Geometry, in a piece's own frame: a road runs along +z from its origin; its ground is Walkable
/// boxes with the top at y 0; endOfPlatformPosition[0] stands at its far end (a corner's and a T's
/// right exit, turned 90 degrees; [1] at a T's left exit); SPAWN_BEFORE_END before that end a
/// SpawnForward trigger (SpawnStairs on stairs, SpawnLeft toward [1]); DESPAWN_AFTER_END past it,
/// over the next piece, a Despawn trigger; a corner's RotationPlace ends just before the middle of
/// the turn, so the player turns on the crossing. Lanes: PlayerController puts the player
/// 0.3 x PLAYER_POSITION_ON_LINE from the middle line (±0.6 by tilt or a stumble, ±1.2 on wood), so
/// side-lane things stand at x ±0.6 and obstacles span the widest road. Every trigger is at least
/// 0.5 deep along the run: the player moves at most 0.2 x 1.6 x 1.35 = 0.43 a fixed step.
/// </summary>
public static partial class RunnerWorld
{
    const float ROAD_LENGTH = 24f;
    const float SPAWN_BEFORE_END = 10f;
    const float DESPAWN_AFTER_END = 4f;
    // A corner's crossing (its middle) and the length of an exit arm past the crossing.
    const float CROSSING = 16f;
    const float ARM = 14f;
    const float TEMPLE_WIDTH = 2f;
    const float WOODEN_WIDTH = 3f;
    const float OBSTACLE_WIDTH = 3.4f;
    const float SIDE_LANE = 0.6f;
    const float COIN_HEIGHT = 0.6f;
    const float SEA_LEVEL = -60f;
    // The starter runs from 10 behind the player to 45 ahead.
    const float STARTER_LENGTH = 45f;

    static void BuildTrack(SpawningController spawning)
    {
        Material stone = sceneMaterials[0], ruins = sceneMaterials[1], rock = sceneMaterials[2], wood = sceneMaterials[3];
        spawning.materialsInScene = sceneMaterials;
        spawning.coinGolden = coinGolden;
        spawning.coinSilver = coinSilver;
        spawning.coinBronze = coinBronze;

        // Roads. The first simple road is a plain one: the tutorial uses it only.
        spawning.simpleRoads = new GameObject[] {
            StraightRoad("Temple road", PlatformState.TEMPLE_FOWARD, PlatformTheme.NORMAL, TEMPLE_WIDTH, stone),
            StraightRoad("Temple road 2", PlatformState.TEMPLE_FOWARD, PlatformTheme.NORMAL, TEMPLE_WIDTH, stone),
            HoleRoad("Temple hole road", stone),
            SideHoleRoad("Temple side hole road", stone)
        };
        spawning.simpleRightRoads = new GameObject[] {
            CornerRoad("Temple corner", PlatformTheme.NORMAL, TEMPLE_WIDTH, stone),
            CornerRoad("Temple corner 2", PlatformTheme.NORMAL, TEMPLE_WIDTH, stone)
        };
        spawning.simpleTRoads = new GameObject[] { TRoad("Temple T", PlatformTheme.NORMAL, TEMPLE_WIDTH, stone) };
        spawning.ruinedRoads = new GameObject[] { StraightRoad("Ruined road", PlatformState.TEMPLE_FOWARD, PlatformTheme.RUINED, TEMPLE_WIDTH, ruins) };
        spawning.ruinedRightRoads = new GameObject[] { CornerRoad("Ruined corner", PlatformTheme.RUINED, TEMPLE_WIDTH, ruins) };
        spawning.ruinedTRoads = new GameObject[] { TRoad("Ruined T", PlatformTheme.RUINED, TEMPLE_WIDTH, ruins) };
        spawning.rockRoads = new GameObject[] { StraightRoad("Rock road", PlatformState.TEMPLE_FOWARD, PlatformTheme.ROCK, TEMPLE_WIDTH, rock) };
        spawning.rockRightRoads = new GameObject[] { CornerRoad("Rock corner", PlatformTheme.ROCK, TEMPLE_WIDTH, rock) };
        spawning.woodenRoads = new GameObject[] { StraightRoad("Wooden bridge", PlatformState.TEMPLE_FOWARD, PlatformTheme.WOODEN, WOODEN_WIDTH, wood) };
        spawning.woodenRightRoads = new GameObject[] { CornerRoad("Wooden corner", PlatformTheme.WOODEN, WOODEN_WIDTH, wood) };
        spawning.woodenTRoads = new GameObject[] { TRoad("Wooden T", PlatformTheme.WOODEN, WOODEN_WIDTH, wood) };
        spawning.stairsRoads = new GameObject[] { StairsRoad("Stairs up", true, stone), StairsRoad("Stairs down", false, stone) };
        // The code sets the theme of the two transitions itself; after a zigurat the theme must
        // be one SpawnNextPlatform continues from.
        spawning.templeToRockRoad = StraightRoad("Temple to rock road", PlatformState.TEMPLE_FOWARD, PlatformTheme.ROCK, TEMPLE_WIDTH, rock);
        spawning.rockToTempleRoad = StraightRoad("Rock to temple road", PlatformState.TEMPLE_FOWARD, PlatformTheme.ROCK_TO_TEMPLE, TEMPLE_WIDTH, stone);
        spawning.ziguratNormalPrefab = StraightRoad("Zigurat", PlatformState.ZIGURAT, PlatformTheme.NORMAL, TEMPLE_WIDTH, stone);
        spawning.ziguratRuinedPrefab = StraightRoad("Ruined zigurat", PlatformState.ZIGURAT, PlatformTheme.RUINED, TEMPLE_WIDTH, ruins);
        spawning.zigzagNormalPrefab = StraightRoad("Zigzag", PlatformState.ZIG_ZAG, PlatformTheme.NORMAL, TEMPLE_WIDTH, stone);

        BuildPatterns(spawning);
        BuildObstacles(spawning, stone, wood);
        BuildPickups(spawning);
        BuildDecors(spawning);

        templeStarter = BuildStarter(stone);
        spawning.templeStarter = templeStarter.gameObject;
        tutorialPatterns = BuildTutorialPatterns();
        spawning.tutorialPatterns = new GameObject[tutorialPatterns.Length];
        for (int i = 0; i < tutorialPatterns.Length; i++)
            spawning.tutorialPatterns[i] = tutorialPatterns[i].gameObject;
        // The pools, the power-ups list and the rest start empty, as the scene keeps them.
        Serialized(spawning);
    }

    /* ROADS */
    static PlatformScript Platform(string name, PlatformState type, PlatformTheme theme)
    {
        PlatformScript platform = new GameObject(name).AddComponent<PlatformScript>();
        platform.platformType = type;
        platform.platformTheme = theme;
        return platform;
    }

    // A Walkable box from x0 to x1 and z0 to z1 with its top at y top.
    static GameObject Floor(Transform parent, float x0, float x1, float z0, float z1, float top, Material material)
    {
        GameObject floor = Node("Ground", parent, new Vector3((x0 + x1) / 2f, top - 0.5f, (z0 + z1) / 2f));
        floor.layer = LayerMask.NameToLayer("Walkable");
        floor.AddComponent<BoxCollider>().size = new Vector3(x1 - x0, 1f, z1 - z0);
        floor.AddComponent<MeshRenderer>().material = material;
        return floor;
    }

    static GameObject Trigger(Transform parent, string name, string tag, Vector3 center, Vector3 size)
    {
        GameObject trigger = Node(name, parent, center);
        trigger.tag = tag;
        BoxCollider box = trigger.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = true;
        return trigger;
    }

    // A trigger across the track standing on the ground at "at": 1 deep along the run (the
    // piece's z, or x where yaw is 90), "width" across, 5 high.
    static GameObject Gate(Transform parent, string name, string tag, Vector3 at, float yaw, float width)
    {
        Vector3 size = yaw == 0f ? new Vector3(width, 5f, 1f) : new Vector3(1f, 5f, width);
        return Trigger(parent, name, tag, at + new Vector3(0f, 1.5f, 0f), size);
    }

    static Transform Exit(PlatformScript platform, Vector3 at, float yaw)
    {
        return Node("End of platform", platform.transform, at, yaw).transform;
    }

    // The end of a straight piece: its exit, the spawning trigger and the despawning one.
    static void StraightEnd(PlatformScript platform, float width, float top, string spawnTag)
    {
        platform.endOfPlatformPosition = new Transform[] { Exit(platform, new Vector3(0f, top, ROAD_LENGTH), 0f) };
        platform.spawningColliderLeft = Gate(platform.transform, spawnTag, spawnTag, new Vector3(0f, top, ROAD_LENGTH - SPAWN_BEFORE_END), 0f, width + 2f);
        Gate(platform.transform, "Despawn", "Despawn", new Vector3(0f, top, ROAD_LENGTH + DESPAWN_AFTER_END), 0f, width + 2f);
    }

    static GameObject StraightRoad(string name, PlatformState type, PlatformTheme theme, float width, Material material)
    {
        PlatformScript road = Platform(name, type, theme);
        Floor(road.transform, -width / 2f, width / 2f, 0f, ROAD_LENGTH, 0f, material);
        StraightEnd(road, width, 0f, "SpawnForward");
        return Host.Prefab(road.gameObject);
    }

    // A gap across the road, jumped over; the sprint's road covers it while invulnerable.
    static GameObject HoleRoad(string name, Material material)
    {
        PlatformScript road = Platform(name, PlatformState.TEMPLE_HOLE, PlatformTheme.NORMAL);
        float h = TEMPLE_WIDTH / 2f;
        Floor(road.transform, -h, h, 0f, 10f, 0f, material);
        Floor(road.transform, -h, h, 12f, ROAD_LENGTH, 0f, material);
        road.sprintingRoad = Floor(road.transform, -h, h, 10f, 12f, 0f, material);
        road.sprintingRoad.name = "Sprinting road";
        road.sprintingRoad.SetActive(false);
        StraightEnd(road, TEMPLE_WIDTH, 0f, "SpawnForward");
        return Host.Prefab(road.gameObject);
    }

    // The right side lanes fall away for a stretch: the middle and the left stay.
    static GameObject SideHoleRoad(string name, Material material)
    {
        PlatformScript road = Platform(name, PlatformState.TEMPLE_SIDEHOLE, PlatformTheme.NORMAL);
        float h = TEMPLE_WIDTH / 2f;
        Floor(road.transform, -h, h, 0f, 8f, 0f, material);
        Floor(road.transform, -h, 0.3f, 8f, 16f, 0f, material);
        Floor(road.transform, -h, h, 16f, ROAD_LENGTH, 0f, material);
        StraightEnd(road, TEMPLE_WIDTH, 0f, "SpawnForward");
        return Host.Prefab(road.gameObject);
    }

    // Eight steps of 0.25 between z 6 and 14: 2 up or down in all.
    static GameObject StairsRoad(string name, bool up, Material material)
    {
        PlatformScript road = Platform(name, up ? PlatformState.STAIRS_UP : PlatformState.STAIRS_DOWN,
            up ? PlatformTheme.STAIRS_UP : PlatformTheme.STAIRS_DOWN);
        float h = TEMPLE_WIDTH / 2f, sign = up ? 1f : -1f;
        Floor(road.transform, -h, h, 0f, 6f, 0f, material);
        for (int i = 0; i < 8; i++)
            Floor(road.transform, -h, h, 6f + i, 7f + i, sign * 0.25f * (i + 1), material);
        Floor(road.transform, -h, h, 14f, ROAD_LENGTH, sign * 2f, material);
        StraightEnd(road, TEMPLE_WIDTH, sign * 2f, "SpawnStairs");
        return Host.Prefab(road.gameObject);
    }

    static float StairsTop(float z, bool up)
    {
        float top = z < 6f ? 0f : z >= 14f ? 2f : 0.25f * ((float)System.Math.Floor(z - 6f) + 1f);
        return up ? top : -top;
    }

    // The turn zone: RotationPlace, a child of the piece (its x scale tells right from left).
    static GameObject RotationPlace(PlatformScript platform, float width)
    {
        return Trigger(platform.transform, "Rotation place", "RotationPlace",
            new Vector3(0f, 1.5f, CROSSING - 1.65f), new Vector3(width, 5f, 2.7f));
    }

    // A right turn (SpawningController mirrors copies into left turns).
    static GameObject CornerRoad(string name, PlatformTheme theme, float width, Material material)
    {
        PlatformScript road = Platform(name, PlatformState.TEMPLE_RIGHT, theme);
        float h = width / 2f, end = h + ARM;
        Floor(road.transform, -h, h, 0f, CROSSING + h, 0f, material);
        Floor(road.transform, h, end, CROSSING - h, CROSSING + h, 0f, material);
        road.endOfPlatformPosition = new Transform[] { Exit(road, new Vector3(end, 0f, CROSSING), 90f) };
        road.rotatePosCollider = RotationPlace(road, width);
        road.spawningColliderLeft = Gate(road.transform, "SpawnForward", "SpawnForward", new Vector3(end - SPAWN_BEFORE_END, 0f, CROSSING), 90f, width + 2f);
        Gate(road.transform, "Despawn", "Despawn", new Vector3(end + DESPAWN_AFTER_END, 0f, CROSSING), 90f, width + 2f);
        return Host.Prefab(road.gameObject);
    }

    // A T: exits to the right ([0]) and to the left ([1]).
    static GameObject TRoad(string name, PlatformTheme theme, float width, Material material)
    {
        PlatformScript road = Platform(name, PlatformState.TEMPLE_T, theme);
        float h = width / 2f, end = h + ARM;
        Floor(road.transform, -h, h, 0f, CROSSING - h, 0f, material);
        Floor(road.transform, -end, end, CROSSING - h, CROSSING + h, 0f, material);
        road.endOfPlatformPosition = new Transform[] {
            Exit(road, new Vector3(end, 0f, CROSSING), 90f),
            Exit(road, new Vector3(-end, 0f, CROSSING), -90f)
        };
        road.rotatePosCollider = RotationPlace(road, width);
        road.spawningColliderRight = Gate(road.transform, "SpawnForward", "SpawnForward", new Vector3(end - SPAWN_BEFORE_END, 0f, CROSSING), 90f, width + 2f);
        road.spawningColliderLeft = Gate(road.transform, "SpawnLeft", "SpawnLeft", new Vector3(-(end - SPAWN_BEFORE_END), 0f, CROSSING), -90f, width + 2f);
        Gate(road.transform, "Despawn", "Despawn", new Vector3(end + DESPAWN_AFTER_END, 0f, CROSSING), 90f, width + 2f);
        Gate(road.transform, "Despawn", "Despawn", new Vector3(-(end + DESPAWN_AFTER_END), 0f, CROSSING), -90f, width + 2f);
        return Host.Prefab(road.gameObject);
    }

    // The temple starter: active under the player, a calm stretch; no pattern (starter).
    static PlatformScript BuildStarter(Material material)
    {
        PlatformScript starter = Platform("Temple starter", PlatformState.TEMPLE_FOWARD, PlatformTheme.NORMAL);
        starter.starter = true;
        float h = TEMPLE_WIDTH / 2f;
        Floor(starter.transform, -h, h, -10f, STARTER_LENGTH, 0f, material);
        starter.endOfPlatformPosition = new Transform[] { Exit(starter, new Vector3(0f, 0f, STARTER_LENGTH), 0f) };
        starter.spawningColliderLeft = Gate(starter.transform, "SpawnForward", "SpawnForward", new Vector3(0f, 0f, STARTER_LENGTH - SPAWN_BEFORE_END), 0f, TEMPLE_WIDTH + 2f);
        Gate(starter.transform, "Despawn", "Despawn", new Vector3(0f, 0f, STARTER_LENGTH + DESPAWN_AFTER_END), 0f, TEMPLE_WIDTH + 2f);
        Serialized(starter);
        return starter;
    }

    /* PATTERNS: the points where obstacles, coins and power-ups are put, in the road's frame */
    sealed class PatternBuilder
    {
        public readonly PatternController pattern;
        readonly List<ObstacleScript> _obstacles = new List<ObstacleScript>();
        readonly List<Transform> _trips = new List<Transform>(), _spikes = new List<Transform>(), _abilities = new List<Transform>();

        public PatternBuilder(string name, PatternShape shape)
        {
            pattern = new GameObject(name).AddComponent<PatternController>();
            pattern.patternShape = shape;
            pattern.coinRoutes = new List<CoinRoute>();
            pattern.attachedObstacles = new List<GameObject>();
            pattern.attachedCoins = new List<GameObject>();
            pattern.attachedDecors = new List<GameObject>();
        }

        public PatternBuilder Obstacle(OBSTACLE_TYPE type, bool small, Vector3 at, float yaw = 0f)
        {
            ObstacleScript point = Node("Obstacle point " + _obstacles.Count, pattern.transform, at, yaw).AddComponent<ObstacleScript>();
            point.obstacleType = type;
            point.isSmall = small;
            point.index = _obstacles.Count;
            _obstacles.Add(point);
            return this;
        }

        public PatternBuilder Trip(Vector3 at)
        {
            _trips.Add(Node("Trip point " + _trips.Count, pattern.transform, at).transform);
            return this;
        }

        public PatternBuilder Spike(Vector3 at)
        {
            _spikes.Add(Node("Spike point " + _spikes.Count, pattern.transform, at).transform);
            return this;
        }

        public PatternBuilder Ability(Vector3 at)
        {
            _abilities.Add(Node("Ability point " + _abilities.Count, pattern.transform, at).transform);
            return this;
        }

        public PatternBuilder Coins(params Vector3[] at)
        {
            GameObject route = Node("Coin route " + pattern.coinRoutes.Count, pattern.transform, Vector3.zero);
            CoinRoute coins = new CoinRoute();
            coins.coinPosition = new Transform[at.Length];
            for (int i = 0; i < at.Length; i++)
                coins.coinPosition[i] = Node("Coin " + i, route.transform, at[i]).transform;
            pattern.coinRoutes.Add(coins);
            return this;
        }

        // The tutorial's stage trigger.
        public PatternBuilder Stage(Vector3 at, float yaw = 0f)
        {
            Gate(pattern.transform, "Tutorial stage", "TutorialJump", at, yaw, OBSTACLE_WIDTH);
            return this;
        }

        // An obstacle standing in the pattern itself (the tutorial's).
        public PatternBuilder Fixed(GameObject obstacle, Vector3 at)
        {
            obstacle.transform.parent = pattern.transform;
            obstacle.transform.localPosition = at;
            return this;
        }

        public PatternController Done()
        {
            pattern.obstacleScriptsPositions = _obstacles.ToArray();
            pattern.obstacleTripPositions = _trips.ToArray();
            pattern.obstacleSpikePositions = _spikes.ToArray();
            pattern.positionsForAbility = _abilities.ToArray();
            return pattern;
        }

        public GameObject Prefab()
        {
            return Host.Prefab(Done().gameObject);
        }
    }

    // Coins along the track at x from z0 to z1 (a coin every 2).
    static Vector3[] Line(float x, float z0, float z1, float y = COIN_HEIGHT)
    {
        var at = new List<Vector3>();
        for (float z = z0; z <= z1 + 0.01f; z += 2f)
            at.Add(new Vector3(x, y, z));
        return at.ToArray();
    }

    // Coins along a corner's right arm, past the crossing.
    static Vector3[] ArmLine(float x0, float x1, float sign = 1f)
    {
        var at = new List<Vector3>();
        for (float x = x0; x <= x1 + 0.01f; x += 2f)
            at.Add(new Vector3(sign * x, COIN_HEIGHT, CROSSING));
        return at.ToArray();
    }

    static void BuildPatterns(SpawningController spawning)
    {
        float s = SIDE_LANE;
        // Obstacle points 11 or more apart, also across pieces (18 to the next piece's 6): room
        // to land from one jump and take the next at the top speed.
        spawning.templeSimplePatterns = new GameObject[] {
            new PatternBuilder("Temple pattern 1", PatternShape.STRAIGHT)
                .Obstacle(OBSTACLE_TYPE.JUMP, false, new Vector3(0f, 0f, 6f))
                .Obstacle(OBSTACLE_TYPE.SLIDE, false, new Vector3(0f, 0f, 18f))
                .Trip(new Vector3(s, 0f, 12f))
                .Coins(Line(0f, 1f, 23f)).Coins(Line(-s, 1f, 23f)).Coins(Line(s, 1f, 23f))
                .Ability(new Vector3(0f, 0.8f, 13f))
                .Prefab(),
            new PatternBuilder("Temple pattern 2", PatternShape.STRAIGHT)
                .Obstacle(OBSTACLE_TYPE.RANDOM_SMALL, true, new Vector3(0f, 0f, 6f))
                .Obstacle(OBSTACLE_TYPE.JUMP_SMALL, true, new Vector3(0f, 0f, 18f))
                .Spike(new Vector3(-s, 0f, 14f))
                .Coins(Line(0f, 1f, 23f)).Coins(Line(s, 1f, 23f))
                .Prefab(),
            new PatternBuilder("Temple pattern 3", PatternShape.STRAIGHT)
                .Obstacle(OBSTACLE_TYPE.RANDOM, false, new Vector3(0f, 0f, 6f))
                .Obstacle(OBSTACLE_TYPE.RANDOM, false, new Vector3(0f, 0f, 18f))
                .Trip(new Vector3(-s, 0f, 10f)).Trip(new Vector3(s, 0f, 14f))
                .Coins(Line(0f, 1f, 23f)).Coins(Line(-s, 1f, 23f))
                .Ability(new Vector3(0f, 0.8f, 11f))
                .Prefab(),
            new PatternBuilder("Temple pattern 4", PatternShape.STRAIGHT)
                .Obstacle(OBSTACLE_TYPE.SLIDE_SMALL, true, new Vector3(0f, 0f, 6f))
                .Obstacle(OBSTACLE_TYPE.RANDOM, false, new Vector3(0f, 0f, 18f))
                .Coins(Line(s, 1f, 11f)).Coins(Line(-s, 13f, 23f))
                .Prefab()
        };
        spawning.templeSideHolePatterns = new GameObject[] {
            new PatternBuilder("Temple side hole pattern", PatternShape.STRAIGHT)
                .Obstacle(OBSTACLE_TYPE.JUMP_SMALL, true, new Vector3(0f, 0f, 18f))
                .Coins(Line(-s, 1f, 23f)).Coins(Line(0f, 1f, 23f))
                .Prefab()
        };
        // Coins over the gap (10 to 12) only a jump reaches.
        var arc = new List<Vector3>(Line(0f, 1f, 7f));
        float[] arcHeights = { 0.9f, 1.4f, 1.8f, 1.9f, 1.8f, 1.4f, 0.9f };
        for (int i = 0; i < arcHeights.Length; i++)
            arc.Add(new Vector3(0f, arcHeights[i], 8f + i));
        arc.AddRange(Line(0f, 16f, 23f));
        spawning.templeHolePatterns = new GameObject[] {
            new PatternBuilder("Temple hole pattern", PatternShape.STRAIGHT).Coins(arc.ToArray()).Prefab()
        };
        spawning.templeRightPatterns = new GameObject[] {
            new PatternBuilder("Temple corner pattern 1", PatternShape.CORNER)
                .Obstacle(OBSTACLE_TYPE.RANDOM, false, new Vector3(0f, 0f, 6f))
                .Coins(Line(0f, 1f, 11f)).Coins(ArmLine(3f, 13f))
                .Ability(new Vector3(0f, 0.8f, 10f))
                .Prefab(),
            new PatternBuilder("Temple corner pattern 2", PatternShape.CORNER)
                .Obstacle(OBSTACLE_TYPE.JUMP, false, new Vector3(8f, 0f, CROSSING), 90f)
                .Trip(new Vector3(s, 0f, 8f))
                .Coins(Line(-s, 1f, 11f))
                .Prefab()
        };
        spawning.templeTPatterns = new GameObject[] {
            new PatternBuilder("Temple T pattern", PatternShape.T)
                .Obstacle(OBSTACLE_TYPE.SLIDE, false, new Vector3(0f, 0f, 6f))
                .Coins(Line(0f, 1f, 11f)).Coins(ArmLine(3f, 13f)).Coins(ArmLine(3f, 13f, -1f))
                .Prefab()
        };
        spawning.stairsUpPatterns = new GameObject[] { StairsPattern("Stairs up pattern", true) };
        spawning.stairsDownPatterns = new GameObject[] { StairsPattern("Stairs down pattern", false) };
        spawning.ziguratPatterns = new GameObject[] {
            new PatternBuilder("Zigurat pattern", PatternShape.ZIGURAT)
                .Obstacle(OBSTACLE_TYPE.RANDOM, false, new Vector3(0f, 0f, 6f))
                .Obstacle(OBSTACLE_TYPE.RANDOM, false, new Vector3(0f, 0f, 18f))
                .Coins(Line(0f, 1f, 23f))
                .Prefab()
        };
    }

    static GameObject StairsPattern(string name, bool up)
    {
        Vector3[] coins = Line(0f, 1f, 23f);
        for (int i = 0; i < coins.Length; i++)
            coins[i].y += StairsTop(coins[i].z, up);
        return new PatternBuilder(name, up ? PatternShape.STAIRS_UP : PatternShape.STAIRS_DOWN)
            .Obstacle(OBSTACLE_TYPE.JUMP_SMALL, true, new Vector3(0f, StairsTop(18f, up), 18f))
            .Coins(coins)
            .Prefab();
    }

    /// <summary>
    /// The ten tutorial patterns, in the scene and inactive: SpawningController hands them out by
    /// stage (the right corner's at any stage; 4, 5, 6, 7, 9, 10, 12 and 13, 15 for the straight
    /// ones) and each TutorialJump trigger moves the tutorial one stage on. The stages a piece
    /// passes before its SpawnForward trigger choose the next piece's pattern, so none is left at
    /// a stage with no pattern (8, 11, 14): the last straight one's trigger comes after it.
    /// </summary>
    static PatternController[] BuildTutorialPatterns()
    {
        float s = SIDE_LANE, spawn = ROAD_LENGTH - SPAWN_BEFORE_END;
        var patterns = new PatternController[] {
            // Stages 0 to 3: welcome, swipe right, the swipe at the corner, "nice" past it.
            new PatternBuilder("Tutorial 0 turn", PatternShape.CORNER)
                .Stage(new Vector3(0f, 0f, 1f)).Stage(new Vector3(0f, 0f, 5f)).Stage(new Vector3(0f, 0f, 10f))
                .Stage(new Vector3(3f, 0f, CROSSING), 90f)
                .Coins(Line(0f, 2f, 12f))
                .Done(),
            // 4: get ready to jump.
            new PatternBuilder("Tutorial 1 ready to jump", PatternShape.STRAIGHT)
                .Stage(new Vector3(0f, 0f, 2f)).Coins(Line(0f, 5f, 23f)).Done(),
            // 5 and 6: swipe up, over a jump obstacle.
            new PatternBuilder("Tutorial 2 jump", PatternShape.STRAIGHT)
                .Stage(new Vector3(0f, 0f, 3f)).Fixed(ObstacleBody("Tutorial log", "Jump", true, 0f, 0.6f, sceneMaterials[3]), new Vector3(0f, 0f, 12f))
                .Coins(Line(0f, 5f, 9f)).Done(),
            new PatternBuilder("Tutorial 3 jump", PatternShape.STRAIGHT)
                .Stage(new Vector3(0f, 0f, 3f)).Fixed(ObstacleBody("Tutorial wall", "Jump", false, 0f, 0.9f, sceneMaterials[0]), new Vector3(0f, 0f, 12f))
                .Coins(Line(0f, 5f, 9f)).Done(),
            // 7 and 8: great, get ready to slide.
            new PatternBuilder("Tutorial 4 ready to slide", PatternShape.STRAIGHT)
                .Stage(new Vector3(0f, 0f, 2f)).Stage(new Vector3(0f, 0f, 9f)).Coins(Line(0f, 3f, 23f)).Done(),
            // 9 and 10: swipe down, under a slide obstacle; then 11: excellent.
            new PatternBuilder("Tutorial 5 slide", PatternShape.STRAIGHT)
                .Stage(new Vector3(0f, 0f, 3f)).Fixed(ObstacleBody("Tutorial beam", "Slide", true, 1.1f, 1.6f, sceneMaterials[3]), new Vector3(0f, 0f, 12f))
                .Coins(Line(0f, 5f, 9f)).Done(),
            new PatternBuilder("Tutorial 6 slide", PatternShape.STRAIGHT)
                .Stage(new Vector3(0f, 0f, 3f)).Fixed(ObstacleBody("Tutorial gate", "Slide", false, 1.1f, 1.6f, sceneMaterials[0]), new Vector3(0f, 0f, 10f))
                .Stage(new Vector3(0f, 0f, spawn - 1f))
                .Coins(Line(0f, 5f, 8f)).Done(),
            // 13 (the code passes 12 itself when it hands this one out): one last thing, tilt.
            // Its trigger comes after the SpawnForward one, so the next piece gets stage 13's.
            new PatternBuilder("Tutorial 7 tilt", PatternShape.STRAIGHT)
                .Stage(new Vector3(0f, 0f, spawn + 4f)).Coins(Line(-s, 3f, 23f)).Done(),
            // 14 and 15: tilt for the side lanes' coins; the tutorial ends.
            new PatternBuilder("Tutorial 8 tilt", PatternShape.STRAIGHT)
                .Stage(new Vector3(0f, 0f, 3f)).Coins(Line(s, 5f, 23f)).Done(),
            new PatternBuilder("Tutorial 9 end", PatternShape.STRAIGHT)
                .Stage(new Vector3(0f, 0f, 3f)).Coins(Line(-s, 5f, 23f)).Done()
        };
        foreach (PatternController pattern in patterns)
        {
            Serialized(pattern);
            pattern.gameObject.SetActive(false);
        }
        return patterns;
    }

    /* OBSTACLES */
    // ObstacleScript on the root (its size is read by the pools) and the tagged trigger across
    // the track, from "bottom" up.
    static GameObject ObstacleBody(string name, string tag, bool small, float bottom, float height, Material material)
    {
        GameObject root = new GameObject(name);
        ObstacleScript script = root.AddComponent<ObstacleScript>();
        script.obstacleType = tag == "Slide" ? OBSTACLE_TYPE.SLIDE : OBSTACLE_TYPE.JUMP;
        script.isSmall = small;
        GameObject trigger = Trigger(root.transform, name + " trigger", tag, new Vector3(0f, bottom + height / 2f, 0f), new Vector3(OBSTACLE_WIDTH, height, 0.6f));
        trigger.AddComponent<MeshRenderer>().material = material;
        return root;
    }

    // A side-lane piece: child 0 its trigger (switched on again at each use), child 1 the bomb's
    // particles, beside the trigger.
    static GameObject TripObstacle(string name, string tag, Material material, bool explodes)
    {
        GameObject root = new GameObject(name);
        root.AddComponent<ObstacleScript>().obstacleType = OBSTACLE_TYPE.TRIP;
        Trigger(root.transform, name + " trigger", tag, new Vector3(0f, 0.25f, 0f), new Vector3(0.5f, 0.5f, 0.6f))
            .AddComponent<MeshRenderer>().material = material;
        if (explodes)
            Node("Explosion", root.transform, new Vector3(0f, 0.5f, 0f)).AddComponent<ParticleSystem>();
        return Host.Prefab(root);
    }

    // Spikes in a side lane: the player's approach (a trigger across the track, 5 ahead) raises
    // them; stepping on them is a stumble.
    static GameObject SpikeObstacle(string name, Material material)
    {
        GameObject root = new GameObject(name);
        root.AddComponent<ObstacleScript>().obstacleType = OBSTACLE_TYPE.SPIKE;
        SpikeTrigger spikes = root.AddComponent<SpikeTrigger>();
        spikes.anim = root.AddComponent<Animator>();
        Trigger(root.transform, "Spike approach", "SpikeTrigger", new Vector3(0f, 1.5f, -5f), new Vector3(4f, 5f, 1f));
        Trigger(root.transform, "Spikes", "Stumble", new Vector3(0f, 0.25f, 0f), new Vector3(0.5f, 0.5f, 1f))
            .AddComponent<MeshRenderer>().material = material;
        return Host.Prefab(root);
    }

    static void BuildObstacles(SpawningController spawning, Material stone, Material wood)
    {
        GameObject flames = ObstacleBody("Flames", "Flames", true, 0f, 0.5f, stone);
        Node("Fire", flames.transform, new Vector3(0f, 0.3f, 0f)).AddComponent<ParticleSystem>();
        spawning.simpleJumpObstacles = new GameObject[] {
            Host.Prefab(ObstacleBody("Log", "Jump", true, 0f, 0.6f, wood)),
            Host.Prefab(ObstacleBody("Wall", "Jump", false, 0f, 0.9f, stone)),
            Host.Prefab(flames)
        };
        spawning.simpleSlideObstacles = new GameObject[] {
            Host.Prefab(ObstacleBody("Beam", "Slide", true, 1.1f, 1.6f, wood)),
            Host.Prefab(ObstacleBody("Gate", "Slide", false, 1.1f, 1.6f, stone))
        };
        spawning.tunelJumpObstacles = new GameObject[] {
            Host.Prefab(ObstacleBody("Tunnel log", "Jump", true, 0f, 0.6f, wood)),
            Host.Prefab(ObstacleBody("Tunnel rope", "JumpOrSlide", false, 0.5f, 0.8f, wood))
        };
        spawning.tunelSlideObstacles = new GameObject[] {
            Host.Prefab(ObstacleBody("Tunnel beam", "Slide", true, 1.1f, 1.6f, wood)),
            Host.Prefab(ObstacleBody("Tunnel arch", "Slide", false, 1.1f, 1.6f, stone))
        };
        spawning.simpleTripObstacles = new GameObject[] {
            TripObstacle("Rock", "Stumble", stone, false),
            TripObstacle("Roots", "Stumble", wood, false),
            TripObstacle("Bomberman bomb", "Explosion", stone, true)
        };
        spawning.simpleSpikeObstacles = new GameObject[] { SpikeObstacle("Spikes", stone) };
    }

    /* COINS AND POWER-UPS */
    static void BuildPickups(SpawningController spawning)
    {
        GameObject coin = new GameObject("Coin");
        coin.tag = "BronzeCoin";
        BoxCollider box = coin.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(0.5f, 0.5f, 0.5f);
        coin.AddComponent<MeshRenderer>().material = coinBronze;
        spawning.coinsPrefabs = Host.Prefab(coin);
        spawning.idolPrefab = PowerUp("Idol", "Idol");
        spawning.magnetPrefab = PowerUp("Magnet", "Magnet");
        spawning.invulnerabilityPrefab = PowerUp("Invulnerability", "Invulnerability");
    }

    static GameObject PowerUp(string name, string tag)
    {
        GameObject powerUp = new GameObject(name);
        powerUp.tag = tag;
        powerUp.AddComponent<PowerUpsRotation>().canRotate = true;
        BoxCollider box = powerUp.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(0.6f, 0.6f, 0.6f);
        powerUp.AddComponent<MeshRenderer>().material = coinGolden;
        return Host.Prefab(powerUp);
    }

    /* DECORS: scenery without colliders. The classic and islands pools never grow, so they hold
       one for every piece alive at once. */
    static GameObject Decor(string name, Material material, params string[] parts)
    {
        GameObject root = new GameObject(name);
        foreach (string part in parts)
            Node(part, root.transform, Vector3.zero).AddComponent<MeshRenderer>().material = material;
        return Host.Prefab(root);
    }

    static GameObject[] Decors(string name, int count, Material material, params string[] parts)
    {
        var decors = new GameObject[count];
        for (int i = 0; i < count; i++)
            decors[i] = Decor(name + " " + (i + 1), material, parts);
        return decors;
    }

    static void BuildDecors(SpawningController spawning)
    {
        Material stone = sceneMaterials[0], jungle = sceneMaterials[4], tunnel = sceneMaterials[5], water = waterMaterial;
        spawning.classicStraightDecors = Decors("Classic straight decor", 5, stone, "Columns", "Statues");
        spawning.classicRightDecors = Decors("Classic corner decor", 5, stone, "Columns", "Arch");
        spawning.classicTDecors = Decors("Classic T decor", 5, stone, "Columns", "Arch");
        spawning.classicZigZagDecors = Decors("Classic zigzag decor", 1, stone, "Columns");
        spawning.islandsBridgesDecors = Decors("Islands bridge decor", 1, jungle, "Islands");
        spawning.islandsStraightDecors = Decors("Islands straight decor", 5, jungle, "Islands", "Palms");
        spawning.islandsRightDecors = Decors("Islands corner decor", 5, jungle, "Islands", "Palms");
        spawning.islandsTDecors = Decors("Islands T decor", 5, jungle, "Islands", "Palms");
        spawning.islandsZigZagDecors = Decors("Islands zigzag decor", 1, jungle, "Islands");
        spawning.jungleNormalDecors = Decors("Jungle decor", 2, jungle, "Trees", "Vines");
        spawning.jungleCornerDecors = Decors("Jungle corner decor", 2, jungle, "Trees");
        spawning.jungleTDecors = Decors("Jungle T decor", 2, jungle, "Trees");
        spawning.jungleStairsUpDecors = Decors("Jungle stairs up decor", 1, jungle, "Trees", "Temple wall");
        spawning.jungleStairsDownDecors = Decors("Jungle stairs down decor", 1, jungle, "Trees", "Temple wall");
        spawning.seaNormalDecors = Decors("Sea decor", 2, water, "Waves");
        spawning.seaTDecors = Decors("Sea T decor", 2, water, "Waves");
        // Child 0 (and 1 on a T) is the tunnel's way in, hidden where the tunnel ends.
        spawning.tunelCornerDecors = Decors("Tunnel corner decor", 1, tunnel, "Tunnel entry", "Tunnel walls");
        spawning.tunelTDecors = Decors("Tunnel T decor", 1, tunnel, "Tunnel entry left", "Tunnel entry right", "Tunnel walls");
        // The tunnel starts here: TunelIn darkens the scene's materials.
        GameObject tunnelStarter = new GameObject("Tunnel starter");
        Node("Tunnel mouth", tunnelStarter.transform, Vector3.zero).AddComponent<MeshRenderer>().material = tunnel;
        Gate(tunnelStarter.transform, "Tunnel in", "TunelIn", new Vector3(0f, 0f, 2f), 0f, OBSTACLE_WIDTH);
        spawning.tunelStarter = Host.Prefab(tunnelStarter);
        spawning.jungleStarter = Decor("Jungle starter", jungle, "Trees", "Gate");
    }
}
