/*
 * Builds pools of inactive copies of road, pattern, obstacle, coin, power-up and decor prefabs
 * once in Awake, then hands out free copies on request so the running level reuses objects instead
 * of creating new ones. A copy counts as free exactly while it is inactive. The getters collect
 * the free copies of a category and pick one at random, and most of them instantiate one more copy
 * when none is free. SpawnNextPlatform is the main entry: it reads and writes the static state in
 * GameController (environment, platform theme, pattern type, segment counter) to choose a road
 * getter, then places and activates the result. The road getters write the chosen platform's theme
 * back to GameController, so each pick steers the next call, while pattern, obstacle and decor
 * getters return inactive objects that the caller must activate to take them out of the free set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controls all spawning of platforms, obstacles, coins and collectables
/// </summary>
public class SpawningController : MonoBehaviour
{
    //delegate for invocation
    public delegate void SpawnedPlatforms();

    [Header("ObstaclesWithInvulnerabilityRoad")]
    public List<GameObject> referancesToInvulnerabilityRoads = new List<GameObject>();
    public PatternType lastPlatformType;//na vypocitanie aktualneho typu platformy pre spawnutie nasledovnych obstacles
    /// <summary>
    /// Road getters set this to the PlatformScript of the object they return, including freshly
    /// instantiated fallbacks. It is public so other code can read the most recently chosen road.
    /// </summary>
    public PlatformScript currentSpawnPlatform;

    /// <summary>
    /// Scene object activated by SpawnStarter rather than pooled. It must carry a PlatformScript
    /// whose spawningColliderLeft is assigned, or SpawnStarter fails.
    /// </summary>
    public GameObject templeStarter;

    /// <summary>
    /// Backing field for Instance, written in Awake. Each Awake overwrites it, so with more than
    /// one controller in the scene the last one to wake is the one returned.
    /// </summary>
    private static SpawningController _instance;

    /// <summary>
    /// Materials whose _Color the tunnel-entry coroutine darkens. Setting a color on a shared
    /// material changes every renderer that uses that material, not a single object.
    /// </summary>
    [Header("Materials")]
    public Material[] materialsInScene;

    /// <summary>
    /// Source prefabs for the road pools. The Right arrays also feed the Left pools: each left road
    /// is a copy of a right prefab mirrored on X, so no separate left prefabs exist. Element 0 of
    /// simpleRoads, woodenRoads, rockRoads and ruinedRoads is the prefab instantiated when the
    /// matching getter finds nothing free, so those arrays must not be empty.
    /// </summary>
    [Header("Road prefabs")]
    public GameObject[] simpleRoads;
    public GameObject[] simpleRightRoads;
    public GameObject[] simpleTRoads;

    public GameObject[] ruinedRoads;
    public GameObject[] ruinedRightRoads;
    public GameObject[] ruinedTRoads;

    public GameObject[] rockRoads;
    public GameObject[] rockRightRoads;

    public GameObject[] woodenRoads;
    public GameObject[] woodenRightRoads;
    public GameObject[] woodenTRoads;

    public GameObject[] stairsRoads;
    /// <summary>
    /// The two transition prefabs are instantiated once each. SpawnNextPlatform uses that single
    /// copy directly and only while it is inactive, so at most one of each is on the track at a
    /// time.
    /// </summary>
    public GameObject templeToRockRoad;
    public GameObject rockToTempleRoad;

    /// <summary>
    /// Each of these is instantiated once. The zigurat copies join the simple and ruined road
    /// candidate lists only while inactive, so each weighs the same as one free straight road.
    /// </summary>
    public GameObject ziguratNormalPrefab;
    public GameObject ziguratRuinedPrefab;
    public GameObject zigzagNormalPrefab;

    /// <summary>
    /// Index 0 of every pattern array is the fallback prefab when its pool has no free copy.
    /// tutorialPatterns is never pooled: the tutorial branches return components of these array
    /// entries directly, using indices 0 to 9, so that array needs at least ten entries while the
    /// tutorial runs.
    /// </summary>
    [Header("Patterns")]
    public GameObject[] templeSimplePatterns;
    public GameObject[] templeSideHolePatterns;
    public GameObject[] templeHolePatterns;
    public GameObject[] templeRightPatterns;
    public GameObject[] templeTPatterns;
    public GameObject[] stairsUpPatterns;
    public GameObject[] stairsDownPatterns;
    public GameObject[] ziguratPatterns;
    public GameObject[] tutorialPatterns;

    /// <summary>
    /// Most obstacle prefabs get two pooled copies at start, and simpleTripObstacles gets more for
    /// every prefab after the first. Element 0 of tunelJumpObstacles, tunelSlideObstacles,
    /// simpleTripObstacles and simpleSpikeObstacles is the fallback prefab when nothing qualifies.
    /// </summary>
    [Header("Obstacles")]
    public GameObject[] simpleJumpObstacles;
    public GameObject[] simpleSlideObstacles;
    public GameObject[] tunelJumpObstacles;
    public GameObject[] tunelSlideObstacles;
    public GameObject[] simpleTripObstacles;
    public GameObject[] simpleSpikeObstacles;

    /// <summary>
    /// The jungle, tunnel and sea getters grow their pools from these arrays when nothing is free.
    /// The classic and islands getters never grow and return null instead.
    /// </summary>
    [Header("Decors")]
    public GameObject[] jungleNormalDecors;
    public GameObject[] jungleCornerDecors;
    public GameObject[] jungleTDecors;
    public GameObject[] jungleStairsUpDecors;
    public GameObject[] jungleStairsDownDecors;
    public GameObject[] seaNormalDecors;
    public GameObject[] seaTDecors;
    public GameObject[] tunelCornerDecors;
    public GameObject[] tunelTDecors;
    public GameObject[] classicRightDecors;
    public GameObject[] classicStraightDecors;
    public GameObject[] classicTDecors;
    public GameObject[] classicZigZagDecors;
    public GameObject[] islandsBridgesDecors;
    public GameObject[] islandsRightDecors;
    public GameObject[] islandsStraightDecors;
    public GameObject[] islandsTDecors;
    public GameObject[] islandsZigZagDecors;
    /// <summary>
    /// Instantiated once; GetTunelStarter returns that single copy whatever its state.
    /// </summary>
    public GameObject tunelStarter;
    /// <summary>
    /// Two copies are made at start, and GetJungleStarter adds more on demand.
    /// </summary>
    public GameObject jungleStarter;

    [Header("Coins")]
    public GameObject coinsPrefabs;
    /// <summary>
    /// The three power-up prefabs get one instance each. They become available to GetRandomAbility
    /// only after the matching Add method puts that instance into availablePowerUps.
    /// </summary>
    public GameObject idolPrefab;
    public GameObject magnetPrefab;
    public GameObject invulnerabilityPrefab;

    public Material coinGolden;
    public Material coinSilver;
    public Material coinBronze;

    /// <summary>
    /// Each pool is a public list that GetPoolsOfObjects appends to. An object in a pool is free
    /// while inactive and in use while active. No code here removes pool entries, so pools only
    /// grow, through the fallback instantiations in the getters.
    /// </summary>
    [Header("Pools")]
    public List<GameObject> poolOfSimpleRoads;
    public List<GameObject> poolOfSimpleRightRoads;
    public List<GameObject> poolOfSimpleLeftRoads;
    public List<GameObject> poolOfSimpleTRoads;
    public List<GameObject> poolOfRuinedRoads;
    public List<GameObject> poolOfRuinedRightRoads;
    public List<GameObject> poolOfRuinedLeftRoads;
    public List<GameObject> poolOfRuinedTRoads;
    public List<GameObject> poolOfRockRoads;
    public List<GameObject> poolOfRockRightRoads;
    public List<GameObject> poolOfRockLeftRoads;
    public List<GameObject> poolOfWoodenRoads;
    public List<GameObject> poolOfWoodenRightRoads;
    public List<GameObject> poolOfWoodenLeftRoads;
    public List<GameObject> poolOfWoodenTRoads;
    public List<GameObject> poolOfStairsRoads;
    /// <summary>
    /// Single instances rather than lists. Their activeSelf state is the only check that keeps each
    /// one from being placed twice.
    /// </summary>
    public GameObject templeToRockSpawned;
    public GameObject rockToTempleSpawned;
    public GameObject ziguratNormalSpawned;
    public GameObject ziguratRuinedSpawned;
    public GameObject zigzagNormalSpawned;

    public List<GameObject> poolOfSimpleJumpObstacles;
    public List<GameObject> poolOfSimpleSlideObstacles;
    public List<GameObject> poolOfTunelJumpObstacles;
    public List<GameObject> poolOfTunelSlideObstacles;
    public List<GameObject> poolOfSimpleTripObstacles;
    public List<GameObject> poolOfSimpleSpikeObstacles;

    /// <summary>
    /// Handed out in round-robin order by GetFreeCoin, using nextCoinIndex as the cursor.
    /// </summary>
    public List<GameObject> poolOfCoins;
    public GameObject magnetSpawned;
    public GameObject idolSpawned;
    public GameObject invulnerabilitySpawned;

    public List<GameObject> poolOfTempleSimple;
    public List<GameObject> poolOfTempleSideHole;
    public List<GameObject> poolOfTempleHole;
    public List<GameObject> poolOfTempleRight;
    public List<GameObject> poolOfTempleT;
    public List<GameObject> poolOfStairsUp;
    public List<GameObject> poolOfStairsDown;

    public List<GameObject> poolOfClassicRight;
    public List<GameObject> poolOfclassicStraight;
    public List<GameObject> poolOfclassicT;
    public List<GameObject> poolOfclassicZigZag;

    public List<GameObject> poolOfislandsBridges;
    public List<GameObject> poolOfislandsRight;
    public List<GameObject> poolOfislandsStraight;
    public List<GameObject> poolOfislandsT;
    public List<GameObject> poolOfIslandsZigZag;

    public List<GameObject> poolOfJungleNormal;
    public List<GameObject> poolOfJungleCorner;
    public List<GameObject> poolOfJungleT;
    public List<GameObject> poolOfJungleStairsUp;
    public List<GameObject> poolOfJungleStairsDown;
    public List<GameObject> jungleStarterSpawned;

    public List<GameObject> poolOfTunelCorner;
    public List<GameObject> poolOfTunelT;
    public GameObject tunelStarterSpawned;

    /// <summary>
    /// Sea pools start with two copies per prefab and grow from element 0 of the matching prefab
    /// array.
    /// </summary>
    public List<GameObject> seaNormalSpawned;
    public List<GameObject> seaTSpawned;

    public List<GameObject> poolOfZiguratPatterns;

    private List<GameObject> _listOfAvailablePowerUps = new List<GameObject>();
    /// <summary>
    /// Power-ups GetRandomAbility may hand out. An entry is removed when it is handed out. The Add
    /// methods do not check for duplicates, so adding the same instance twice doubles its chance of
    /// being picked.
    /// </summary>
    public List<GameObject> availablePowerUps;

    public SpawnedPlatforms spawnedPlatformsOnScene;//invokuje sa ked sa na scene spawne platfroma, cez event a na sledovanie pozicie v stavebnici

    /// <summary>
    /// Counts SpawnNextPlatform calls since the last transition piece or stairs theme. It gates
    /// when the temple-to-rock and rock-to-temple pieces may appear.
    /// </summary>
    private int _iCounterForThemeChange;
    /// <summary>
    /// Cursor into poolOfCoins for GetFreeCoin. It wraps to 0 once it reaches the pool size, and it
    /// is not reset when the pool grows.
    /// </summary>
    private int nextCoinIndex;

    /// <summary>
    /// singleton - local instance getter
    /// </summary>
    public static SpawningController Instance
    {
        // Returns null until this component's Awake has run, so callers in other Awake methods
        // depend on script execution order.
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Builds every pool synchronously, so all pools and single instances exist before any Start
    /// method runs and before any getter can be called.
    /// </summary>
    private void Awake()
    {
        // Set before the pools are filled, so Instance is already valid if an active prefab reads
        // it in its own Awake during Instantiate.
        _instance = this;
        GetPoolsOfObjects();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// fills pools on start with defined objects
    /// </summary>
    private void GetPoolsOfObjects()
    {
        //fill pool for simple road platform
        for (int i = 0; i < simpleRoads.Length; i++)
        {
            // Each copy is deactivated right after creation. Inactive is the free marker every
            // getter checks, so a copy left active here would count as in use and never be handed
            // out.
            var temp = Instantiate(simpleRoads[i]);
            temp.SetActive(false);

            //add into pool of simple roads
            poolOfSimpleRoads.Add(temp);
        }

        //fill pool for simple Right road platform and Left road platform part aka rotation
        for (int i = 0; i < simpleRightRoads.Length; i++)
        {
            var temp = Instantiate(simpleRightRoads[i]);
            temp.SetActive(false);

            //add into pool of simple roads
            poolOfSimpleRightRoads.Add(temp);
        }
        for (int i = 0; i < simpleRightRoads.Length; i++)
        {
            var temp = Instantiate(simpleRightRoads[i]);
            temp.SetActive(false);

            // A negative X scale mirrors the right-turn copy into a left turn. Both the right and
            // left pools hold one copy per right prefab, made from the same prefab.
            temp.transform.localScale = new Vector3(-1, 1, 1);

            //add into pool of simple roads
            poolOfSimpleLeftRoads.Add(temp);
        }

        //fill pool for simple T road platform 
        for (int i = 0; i < simpleTRoads.Length; i++)
        {
            var temp = Instantiate(simpleTRoads[i]);
            temp.SetActive(false);

            //add into pool of simple roads
            poolOfSimpleTRoads.Add(temp);
        }

        //fill pool for ruined road platform
        for (int i = 0; i < ruinedRoads.Length; i++)
        {
            var temp = Instantiate(ruinedRoads[i]);
            temp.SetActive(false);

            //add into pool
            poolOfRuinedRoads.Add(temp);
        }
        //fill pool for ruined right road platform and left road platfom part with rotation
        for (int i = 0; i < ruinedRightRoads.Length; i++)
        {
            var temp = Instantiate(ruinedRightRoads[i]);
            temp.SetActive(false);

            //add into pool
            poolOfRuinedRightRoads.Add(temp);
        }
        for (int i = 0; i < ruinedRightRoads.Length; i++)
        {
            var temp = Instantiate(ruinedRightRoads[i]);
            temp.SetActive(false);

            temp.transform.localScale = new Vector3(-1, 1, 1);

            //add into pool
            poolOfRuinedLeftRoads.Add(temp);
        }

        //fill pool for ruined T road platform
        for (int i = 0; i < ruinedTRoads.Length; i++)
        {
            var temp = Instantiate(ruinedTRoads[i]);
            temp.SetActive(false);

            //add into pool
            poolOfRuinedTRoads.Add(temp);
        }

        //fill pool of stairs road platform
        for (int i = 0; i < stairsRoads.Length; i++)
        {
            var temp = Instantiate(stairsRoads[i]);
            temp.SetActive(false);

            poolOfStairsRoads.Add(temp);

            // Stairs prefab 0 gets a second copy. For example, three stairs prefabs give four
            // pooled stairs roads, two of them from element 0.
            if (i == 0)
            {
                temp = Instantiate(stairsRoads[i]);
                temp.SetActive(false);

                poolOfStairsRoads.Add(temp);
            }
        }

        //fill pool rock road platform
        for (int i = 0; i < rockRoads.Length; i++)
        {
            // Rock, wooden, obstacle, tunnel-decor and sea pools get two copies per prefab. For
            // example, three rock prefabs give six straight rock roads.
            var temp = Instantiate(rockRoads[i]);
            temp.SetActive(false);

            //add into pool
            poolOfRockRoads.Add(temp);

            //spawn more
            temp = Instantiate(rockRoads[i]);
            temp.SetActive(false);

            poolOfRockRoads.Add(temp);
        }
        //fill pool for rock right and left road with rotation
        for (int i = 0; i < rockRightRoads.Length; i++)
        {
            var temp = Instantiate(rockRightRoads[i]);
            temp.SetActive(false);

            //add into pool
            poolOfRockRightRoads.Add(temp);

            temp = Instantiate(rockRightRoads[i]);
            temp.SetActive(false);

            //add into pool
            poolOfRockRightRoads.Add(temp);
        }
        // Two mirrored copies per right prefab, so the rock left pool matches the rock right pool
        // in size.
        for (int i = 0; i < rockRightRoads.Length; i++)
        {
            var temp = Instantiate(rockRightRoads[i]);
            temp.SetActive(false);

            temp.transform.localScale = new Vector3(-1, 1, 1);

            //add into pool
            poolOfRockLeftRoads.Add(temp);

            temp = Instantiate(rockRightRoads[i]);
            temp.SetActive(false);

            temp.transform.localScale = new Vector3(-1, 1, 1);

            //add into pool
            poolOfRockLeftRoads.Add(temp);
        }

        // One copy each of the two transition roads, both zigurat roads and the zigzag road. No
        // getter grows these, so each can be in use only once at a time.
        rockToTempleSpawned = Instantiate(rockToTempleRoad);
        rockToTempleSpawned.SetActive(false);

        templeToRockSpawned = Instantiate(templeToRockRoad);
        templeToRockSpawned.SetActive(false);

        ziguratNormalSpawned = Instantiate(ziguratNormalPrefab);
        ziguratNormalSpawned.SetActive(false);

        ziguratRuinedSpawned = Instantiate(ziguratRuinedPrefab);
        ziguratRuinedSpawned.SetActive(false);

        zigzagNormalSpawned = Instantiate(zigzagNormalPrefab);
        zigzagNormalSpawned.SetActive(false);

        //fill pool for wooden road platform
        for (int i = 0; i < woodenRoads.Length; i++)
        {
            var temp = Instantiate(woodenRoads[i]);
            temp.SetActive(false);

            //add into pool
            poolOfWoodenRoads.Add(temp);


            temp = Instantiate(woodenRoads[i]);
            temp.SetActive(false);

            //add into pool
            poolOfWoodenRoads.Add(temp);
        }
        //fill pool for wooden right and left road with rotation
        for (int i = 0; i < woodenRightRoads.Length; i++)
        {
            var temp = Instantiate(woodenRightRoads[i]);
            temp.SetActive(false);

            //add into pool
            poolOfWoodenRightRoads.Add(temp);


            temp = Instantiate(woodenRightRoads[i]);
            temp.SetActive(false);

            //add into pool
            poolOfWoodenRightRoads.Add(temp);
        }
        for (int i = 0; i < woodenRightRoads.Length; i++)
        {
            var temp = Instantiate(woodenRightRoads[i]);
            temp.SetActive(false);

            temp.transform.localScale = new Vector3(-1, 1, 1);

            //add into pool
            poolOfWoodenLeftRoads.Add(temp);

            temp = Instantiate(woodenRightRoads[i]);
            temp.SetActive(false);

            temp.transform.localScale = new Vector3(-1, 1, 1);

            //add into pool
            poolOfWoodenLeftRoads.Add(temp);
        }

        //fill pool for wooden T road platform
        for (int i = 0; i < woodenTRoads.Length; i++)
        {
            var temp = Instantiate(woodenTRoads[i]);
            temp.SetActive(false);

            //add into pool
            poolOfWoodenTRoads.Add(temp);

            temp = Instantiate(woodenTRoads[i]);
            temp.SetActive(false);

            //add into pool
            poolOfWoodenTRoads.Add(temp);
        }

        //fill pool for simpleJumpObstacles
        for (int i = 0; i < simpleJumpObstacles.Length; i++)
        {
            var temp = Instantiate(simpleJumpObstacles[i]);
            temp.SetActive(false);

            poolOfSimpleJumpObstacles.Add(temp);

            temp = Instantiate(simpleJumpObstacles[i]);
            temp.SetActive(false);

            poolOfSimpleJumpObstacles.Add(temp);
        }

        //fill pool for simpleSlideObstacles
        for (int i = 0; i < simpleSlideObstacles.Length; i++)
        {
            var temp = Instantiate(simpleSlideObstacles[i]);
            temp.SetActive(false);

            poolOfSimpleSlideObstacles.Add(temp);

            temp = Instantiate(simpleSlideObstacles[i]);
            temp.SetActive(false);

            poolOfSimpleSlideObstacles.Add(temp);
        }

        //fill pool for tunelJumpObstacles
        for (int i = 0; i < tunelJumpObstacles.Length; i++)
        {
            var temp = Instantiate(tunelJumpObstacles[i]);
            temp.SetActive(false);

            poolOfTunelJumpObstacles.Add(temp);

            temp = Instantiate(tunelJumpObstacles[i]);
            temp.SetActive(false);

            poolOfTunelJumpObstacles.Add(temp);
        }

        //fill pool for tunelSlideObstacles
        for (int i = 0; i < tunelSlideObstacles.Length; i++)
        {
            var temp = Instantiate(tunelSlideObstacles[i]);
            temp.SetActive(false);

            poolOfTunelSlideObstacles.Add(temp);

            temp = Instantiate(tunelSlideObstacles[i]);
            temp.SetActive(false);

            poolOfTunelSlideObstacles.Add(temp);
        }

        //fill pool for simpleTripObstacles
        for (int i = 0; i < simpleTripObstacles.Length; i++)
        {
            var temp = Instantiate(simpleTripObstacles[i]);
            temp.SetActive(false);

            poolOfSimpleTripObstacles.Add(temp);

            temp = Instantiate(simpleTripObstacles[i]);
            temp.SetActive(false);

            poolOfSimpleTripObstacles.Add(temp);

            // Prefabs after index 0 get two extra copies. For three trip prefabs the pool holds 2
            // + 4 + 4 = 10 objects, so each later prefab is twice as likely to be picked as prefab
            // 0.
            if (i > 0)
            {
                temp = Instantiate(simpleTripObstacles[i]);
                temp.SetActive(false);

                poolOfSimpleTripObstacles.Add(temp);

                temp = Instantiate(simpleTripObstacles[i]);
                temp.SetActive(false);

                poolOfSimpleTripObstacles.Add(temp);
            }
        }


        //fill pool for simpleSpikeObstacles
        for (int i = 0; i < simpleSpikeObstacles.Length; i++)
        {
            var temp = Instantiate(simpleSpikeObstacles[i]);
            temp.SetActive(false);

            poolOfSimpleSpikeObstacles.Add(temp);

            temp = Instantiate(simpleSpikeObstacles[i]);
            temp.SetActive(false);

            poolOfSimpleSpikeObstacles.Add(temp);
        }

        //fill pool for coins and collectables
        for (int i = 0; i < 110; i++)
        {
            // A fixed 110 coins are made up front. GetFreeCoin appends more only when its cursor
            // lands on a busy coin.
            var temp = Instantiate(coinsPrefabs);
            temp.SetActive(false);
            poolOfCoins.Add(temp);
        }

        // Power-ups start inactive and outside availablePowerUps; the Add methods make them
        // pickable.
        idolSpawned = Instantiate(idolPrefab);
        idolSpawned.SetActive(false);

        magnetSpawned = Instantiate(magnetPrefab);
        magnetSpawned.SetActive(false);

        invulnerabilitySpawned = Instantiate(invulnerabilityPrefab);
        invulnerabilitySpawned.SetActive(false);

        //fill pool of temple simple patterns
        for (int i = 0; i < templeSimplePatterns.Length; i++)
        {
            var temp = Instantiate(templeSimplePatterns[i]);
            temp.SetActive(false);

            //add into pool
            poolOfTempleSimple.Add(temp);
        }

        //fill pool of temple sidehole patterns
        for (int i = 0; i < templeSideHolePatterns.Length; i++)
        {
            var temp = Instantiate(templeSideHolePatterns[i]);
            temp.SetActive(false);

            //add into pool
            poolOfTempleSideHole.Add(temp);
        }

        //fill pool of temple hole patterns
        for (int i = 0; i < templeHolePatterns.Length; i++)
        {
            var temp = Instantiate(templeHolePatterns[i]);
            temp.SetActive(false);

            //add into pool
            poolOfTempleHole.Add(temp);
        }

        //fill pool of temple right patterns
        for (int i = 0; i < templeRightPatterns.Length; i++)
        {
            var temp = Instantiate(templeRightPatterns[i]);
            temp.SetActive(false);

            //add into pool
            poolOfTempleRight.Add(temp);
        }

        //fill pool of temple T patterns
        for (int i = 0; i < templeTPatterns.Length; i++)
        {
            var temp = Instantiate(templeTPatterns[i]);
            temp.SetActive(false);

            //add into pool
            poolOfTempleT.Add(temp);
        }

        //fill pool of stairs up patterns
        for (int i = 0; i < stairsUpPatterns.Length; i++)
        {
            var temp = Instantiate(stairsUpPatterns[i]);
            temp.SetActive(false);

            //add into pool
            poolOfStairsUp.Add(temp);
        }

        //fill pool of stair down patterns
        for (int i = 0; i < stairsDownPatterns.Length; i++)
        {
            var temp = Instantiate(stairsDownPatterns[i]);
            temp.SetActive(false);

            //add into pool
            poolOfStairsDown.Add(temp);
        }

        for (int i = 0; i < ziguratPatterns.Length; i++)
        {
            var temp = Instantiate(ziguratPatterns[i]);
            temp.SetActive(false);

            //add into pool
            poolOfZiguratPatterns.Add(temp);
        }

        //Classic decors
        //fill pool of classic right decors
        for (int i = 0; i < classicRightDecors.Length; i++)
        {
            var temp = Instantiate(classicRightDecors[i]);
            temp.SetActive(false);

            //add into pool
            poolOfClassicRight.Add(temp);
        }

        //fill pool of classic straight decors
        for (int i = 0; i < classicStraightDecors.Length; i++)
        {
            var temp = Instantiate(classicStraightDecors[i]);
            temp.SetActive(false);

            //add into pool
            poolOfclassicStraight.Add(temp);
        }

        //fill pool of classic T decors
        for (int i = 0; i < classicTDecors.Length; i++)
        {
            var temp = Instantiate(classicTDecors[i]);
            temp.SetActive(false);

            //add into pool
            poolOfclassicT.Add(temp);
        }

        //fill pool of classic zigzag decors
        for (int i = 0; i < classicZigZagDecors.Length; i++)
        {
            var temp = Instantiate(classicZigZagDecors[i]);
            temp.SetActive(false);

            //add into pool
            poolOfclassicZigZag.Add(temp);
        }

        //Islands decors
        //fill pool of islands bridges decors
        for (int i = 0; i < islandsBridgesDecors.Length; i++)
        {
            var temp = Instantiate(islandsBridgesDecors[i]);
            temp.SetActive(false);

            //add into pool
            poolOfislandsBridges.Add(temp);
        }

        //fill pool of islands right decors
        for (int i = 0; i < islandsRightDecors.Length; i++)
        {
            var temp = Instantiate(islandsRightDecors[i]);
            temp.SetActive(false);

            //add into pool
            poolOfislandsRight.Add(temp);
        }

        //fill pool of islands straight decors
        for (int i = 0; i < islandsStraightDecors.Length; i++)
        {
            var temp = Instantiate(islandsStraightDecors[i]);
            temp.SetActive(false);

            //add into pool
            poolOfislandsStraight.Add(temp);
        }

        //fill pool of islands T decors
        for (int i = 0; i < islandsTDecors.Length; i++)
        {
            var temp = Instantiate(islandsTDecors[i]);
            temp.SetActive(false);

            //add into pool
            poolOfislandsT.Add(temp);
        }

        //fill pool of islands zigzag decors
        for (int i = 0; i < islandsZigZagDecors.Length; i++)
        {
            var temp = Instantiate(islandsZigZagDecors[i]);
            temp.SetActive(false);

            //add into pool
            poolOfIslandsZigZag.Add(temp);
        }


        //Jungle decors
        //fill pool of jungle corner decors
        for (int i = 0; i < jungleCornerDecors.Length; i++)
        {
            var temp = Instantiate(jungleCornerDecors[i]);
            temp.SetActive(false);

            //add into pool
            poolOfJungleCorner.Add(temp);
        }

        //fill pool of jungle T decors
        for (int i = 0; i < jungleTDecors.Length; i++)
        {
            var temp = Instantiate(jungleTDecors[i]);
            temp.SetActive(false);

            //add into pool
            poolOfJungleT.Add(temp);
        }

        //fill pool of jungle normal decors
        for (int i = 0; i < jungleNormalDecors.Length; i++)
        {
            var temp = Instantiate(jungleNormalDecors[i]);
            temp.SetActive(false);

            //add into pool
            poolOfJungleNormal.Add(temp);
        }

        //fill pool of jungle stairs up decors
        for (int i = 0; i < jungleStairsUpDecors.Length; i++)
        {
            var temp = Instantiate(jungleStairsUpDecors[i]);
            temp.SetActive(false);

            //add into pool
            poolOfJungleStairsUp.Add(temp);
        }
        //fill pool of jungle stairs down decors
        for (int i = 0; i < jungleStairsDownDecors.Length; i++)
        {
            var temp = Instantiate(jungleStairsDownDecors[i]);
            temp.SetActive(false);

            //add into pool
            poolOfJungleStairsDown.Add(temp);
        }

        // Two jungle starters are made up front. GetJungleStarter returns the first inactive one
        // and adds more if both are in use.
        for (int i = 0; i < 2; i++)
        {
            var temp = Instantiate(jungleStarter);
            temp.SetActive(false);
            jungleStarterSpawned.Add(temp);
        }

        //Tunel decorss
        //fill pool of tunelCorner decors
        for (int i = 0; i < tunelCornerDecors.Length; i++)
        {
            var temp = Instantiate(tunelCornerDecors[i]);
            temp.SetActive(false);
            poolOfTunelCorner.Add(temp);
            temp = Instantiate(tunelCornerDecors[i]);
            temp.SetActive(false);
            poolOfTunelCorner.Add(temp);
        }

        //fill pool of tunelT decors
        for (int i = 0; i < tunelTDecors.Length; i++)
        {
            var temp = Instantiate(tunelTDecors[i]);
            temp.SetActive(false);
            poolOfTunelT.Add(temp);
            temp = Instantiate(tunelTDecors[i]);
            temp.SetActive(false);
            poolOfTunelT.Add(temp);
        }

        // The tunnel starter is a single instance; GetTunelStarter returns it without any free
        // check.
        tunelStarterSpawned = Instantiate(tunelStarter);
        tunelStarterSpawned.SetActive(false);

        //Sea decorss
        //fill pool of sea normal decors
        for (int i = 0; i < seaNormalDecors.Length; i++)
        {
            var temp = Instantiate(seaNormalDecors[i]);
            temp.SetActive(false);
            seaNormalSpawned.Add(temp);
            temp = Instantiate(seaNormalDecors[i]);
            temp.SetActive(false);
            seaNormalSpawned.Add(temp);
        }

        //fill pool of sea T decors
        for (int i = 0; i < seaTDecors.Length; i++)
        {
            var temp = Instantiate(seaTDecors[i]);
            temp.SetActive(false);
            seaTSpawned.Add(temp);
            temp = Instantiate(seaTDecors[i]);
            temp.SetActive(false);
            seaTSpawned.Add(temp);
        }
    }

    /// <summary>
    /// Spawns platform on position
    /// </summary>
    /// <param name="positionForSpawn"></param>
    public GameObject SpawnNextPlatform(Transform positionForSpawn, bool straight)
    {
        GameObject gobj = null;
        // Both counters rise on every call, the tutorial path included. _iCounterForThemeChange
        // times the rock transitions, and SEGMENT_COUNTER feeds the environment-change chance used
        // throughout this method.
        _iCounterForThemeChange++;
        GameController.SEGMENT_COUNTER++;
        // Up to tutorial stage 15, every segment is a simple road fetched with straight set to
        // false. Inside GetNextFreeSimpleRoad that becomes the first right-turn road at stage 0,
        // and otherwise the first straight road or a new copy of it. This path returns early, so
        // no environment, theme or pattern-type logic runs, and IS_ON_WOODEN is cleared.
        if (UIController.Instance.tutorialOn && UIController.Instance.tutorialStage <= 15)
        {
            gobj = GetNextFreeSimpleRoad(false);
            gobj.transform.position = positionForSpawn.position;
            gobj.transform.rotation = positionForSpawn.rotation;
            gobj.SetActive(true);
            GameController.IS_ON_WOODEN = false;
            return gobj;
        }

        //vezme ze danej nazyvej kolekcie prefabov nahodny prefab ktory je volny "v stave nepouzit"
        if (GameController.CURRENT_PLATFORM_THEME == PlatformTheme.STAIRS_DOWN || GameController.CURRENT_PLATFORM_THEME == PlatformTheme.STAIRS_UP)
        {
            int i = Random.Range(0, 3);
            // Any stairs theme restarts the transition counter. Because the counter is incremented
            // before this check on the next call, a transition piece needs at least three more
            // calls after stairs.
            _iCounterForThemeChange = 0;
            // The tunnel-start path runs only when coming off an up-stairs theme in environment 3,
            // and then only on a coin flip.
            if (GameController.CURRENT_PLATFORM_THEME == PlatformTheme.STAIRS_UP && Random.value > 0.5f && GameController.CURRENT_ENVIRONMENT == 3)//ak pattern bol s up hore po ktorom ide ruined platformy
            {
                print("no a mam ist do tunela");

                // This environment-change test appears throughout the method. It needs more than
                // 10 segments, then passes when Random.value*20 exceeds 20 - SEGMENT_COUNTER. At
                // 11 segments that is Random.value > 0.45, about 55%; at 15 it is about 75%. From
                // 20 on, the right side is 0 or less, and the test passes unless Random.value is
                // exactly 0. A pass resets SEGMENT_COUNTER, so the chance starts low again.
                if (GameController.SEGMENT_COUNTER > 10 && (Random.value * 20) > (20 - GameController.SEGMENT_COUNTER))
                {
                    // CHANGING_FORWARD picks the direction of the step. From environment 3 it
                    // moves to 4 when the flag is set, and back to 2 otherwise.
                    if (GameController.CHANGING_FORWARD)
                    {
                        GameController.CURRENT_ENVIRONMENT = 4;
                    }
                    else
                    {
                        GameController.CURRENT_ENVIRONMENT = 2;
                    }
                    GameController.SEGMENT_COUNTER = 0;
                }
                // The pattern type is set before the road is fetched because GetNextFreeSimpleRoad
                // reads it, and TUNEL_STARTER drops T roads from the candidates. If the
                // environment has just become 4, straight roads and stairs are dropped too. That
                // leaves only free left and right turns, or a new straight road when none is free.
                GameController.CURRENT_PATTERN_TYPE = PatternType.TUNEL_STARTER;
                gobj = GetNextFreeSimpleRoad(straight);
            }
            else
            {
                // Without the tunnel path, stairs themes pick a road family by environment,
                // usually on a 50/50 coin flip. Environment 2 may first step to 3 or 1, and then
                // takes a simple road.
                switch (GameController.CURRENT_ENVIRONMENT)
                {
                    case 1://ked je prostredie normalne tak vmesi normal stale zahrna 3 stage normal, normal, normal+ruin

                        if (Random.value > 0.5f)
                        {
                            gobj = GetNextFreeSimpleRoad(straight);
                        }
                        else
                        {
                            gobj = GetNextFreeWoodenRoad(straight);
                        }

                        break;

                    // From environment 2 the step goes forward to 3 or back to 1, depending on
                    // CHANGING_FORWARD. The road is then always a simple one, so wooden roads are
                    // skipped on the segment where the environment changes.
                    case 2:
                        //ked je prostredie desertne pesky      
                        if (GameController.SEGMENT_COUNTER > 10 && (Random.value * 20) > (20 - GameController.SEGMENT_COUNTER))
                        {
                            if (GameController.CHANGING_FORWARD)
                            {
                                GameController.CURRENT_ENVIRONMENT = 3;
                            }
                            else
                            {
                                GameController.CURRENT_ENVIRONMENT = 1;
                            }
                            GameController.SEGMENT_COUNTER = 0;
                            gobj = GetNextFreeSimpleRoad(straight);
                        }
                        else if (Random.value > 0.5f)
                        {
                            gobj = GetNextFreeSimpleRoad(straight);
                        }
                        else
                        {
                            gobj = GetNextFreeWoodenRoad(straight);
                        }
                        break;

                    // Environment 3, and any value the switch does not list, mix simple and ruined
                    // roads instead of wooden ones.
                    case 3://ked je prostredie ruined len drivove
                        if (Random.value > 0.5f)
                        {
                            gobj = GetNextFreeSimpleRoad(straight);
                        }
                        else
                        {
                            gobj = GetNextFreeRuinedRoad(straight);
                        }
                        break;
                    default:
                        if (Random.value > 0.5f)
                        {
                            gobj = GetNextFreeSimpleRoad(straight);
                        }
                        else
                        {
                            gobj = GetNextFreeRuinedRoad(straight);
                        }
                        break;
                }
            }
        }
        else
        {
            // Outside stairs themes, the road family follows CURRENT_PLATFORM_THEME, which the
            // previous road getter wrote from the platform it chose. The track keeps a theme until
            // a getter returns a platform of another theme or a transition piece is placed.
            switch (GameController.CURRENT_ENVIRONMENT)
            {
                case 1://ked je prostredie normalne tak vmesi normal stale zahrna 3 stage normal, normal, normal+ruin
                    if (GameController.CURRENT_PLATFORM_THEME == PlatformTheme.NORMAL)
                    {
                        // Temple-to-rock needs at least 3 calls since the counter was last reset,
                        // a coin flip, its single copy to be free, and a pattern type other than
                        // TUNEL. After a reset the counter is 1 on the next call, so the earliest
                        // chance comes on the third call.
                        if (_iCounterForThemeChange >= 3 && Random.value > 0.5f && !templeToRockSpawned.activeSelf && GameController.CURRENT_PATTERN_TYPE != PatternType.TUNEL)
                        {
                            // The transition piece is used directly rather than through a getter,
                            // so the theme is set here by hand. The next call then takes the ROCK
                            // branch.
                            gobj = templeToRockSpawned;
                            _iCounterForThemeChange = 0;
                            GameController.CURRENT_PLATFORM_THEME = PlatformTheme.ROCK;
                        }
                        else
                        {
                            gobj = GetNextFreeSimpleRoad(straight);
                            // The environment test runs after the simple road is chosen, so a step
                            // to environment 2 affects the following call, not this road. This
                            // path also sets CHANGING_FORWARD, so the next step out of environment
                            // 2 goes to 3.
                            if (GameController.SEGMENT_COUNTER > 10 && (Random.value * 20) > (20 - GameController.SEGMENT_COUNTER))
                            {
                                if (!GameController.CHANGING_FORWARD)
                                {
                                    GameController.CHANGING_FORWARD = true;
                                }
                                GameController.CURRENT_ENVIRONMENT = 2;
                                GameController.SEGMENT_COUNTER = 0;
                            }
                        }
                    }
                    else if (GameController.CURRENT_PLATFORM_THEME == PlatformTheme.ROCK_TO_TEMPLE)
                    {
                        // ROCK_TO_TEMPLE is set by the rock-to-temple piece. Fetching a simple
                        // road here overwrites CURRENT_PLATFORM_THEME with that road's own theme.
                        gobj = GetNextFreeSimpleRoad(straight);
                        if (GameController.SEGMENT_COUNTER > 10 && (Random.value * 20) > (20 - GameController.SEGMENT_COUNTER))
                        {
                            if (!GameController.CHANGING_FORWARD)
                            {
                                GameController.CHANGING_FORWARD = true;
                            }
                            GameController.CURRENT_ENVIRONMENT = 2;
                            GameController.SEGMENT_COUNTER = 0;
                        }
                    }
                    else if (GameController.CURRENT_PLATFORM_THEME == PlatformTheme.ROCK)
                    {
                        // The strict > 3 means rock-to-temple needs four calls after a counter
                        // reset, one more than temple-to-rock.
                        if (_iCounterForThemeChange > 3 && Random.value > 0.5f && !rockToTempleSpawned.activeSelf)
                        {

                            gobj = rockToTempleSpawned;
                            _iCounterForThemeChange = 0;
                            GameController.CURRENT_PLATFORM_THEME = PlatformTheme.ROCK_TO_TEMPLE;
                        }
                        else
                        {
                            // The rock getter draws from rock straights and both rock turn pools,
                            // with no pattern-type or environment filter.
                            gobj = GetNextFreeRockRoad(straight);
                        }
                    }
                    else if (GameController.CURRENT_PLATFORM_THEME == PlatformTheme.WOODEN)
                    {
                        // Wooden segments can move the environment to 2 with the same test. Unlike
                        // the NORMAL and ROCK_TO_TEMPLE paths, this one leaves CHANGING_FORWARD as
                        // it is.
                        gobj = GetNextFreeWoodenRoad(straight);
                        if (GameController.SEGMENT_COUNTER > 10 && (Random.value * 20) > (20 - GameController.SEGMENT_COUNTER))
                        {
                            GameController.CURRENT_ENVIRONMENT = 2;
                            GameController.SEGMENT_COUNTER = 0;
                        }
                    }
                    break;

                // In environment 2 this switch handles the NORMAL and WOODEN themes.
                case 2:
                    //ked je prostredie desertne pesky
                    if (GameController.CURRENT_PLATFORM_THEME == PlatformTheme.NORMAL)
                    {
                        gobj = GetNextFreeSimpleRoad(straight);
                    }
                    else if (GameController.CURRENT_PLATFORM_THEME == PlatformTheme.WOODEN)
                    {
                        gobj = GetNextFreeWoodenRoad(straight);
                    }
                    break;

                // Environment 3, and any value not listed above, handle the NORMAL and RUINED
                // themes.
                default:
                    //ked je prostredie ruined len drivove
                    if (GameController.CURRENT_PLATFORM_THEME == PlatformTheme.NORMAL)
                    {
                        gobj = GetNextFreeSimpleRoad(straight);
                    }
                    else if (GameController.CURRENT_PLATFORM_THEME == PlatformTheme.RUINED)
                    {
                        gobj = GetNextFreeRuinedRoad(straight);
                    }
                    break;
            }
        }

        //nastavi platformu do pozicie kde by bol spawnuty pattern
        gobj.transform.position = positionForSpawn.position;
        // The road takes the anchor's rotation as well as its position, so turn pieces and
        // mirrored pieces are oriented by the given transform.
        gobj.transform.rotation = positionForSpawn.rotation;
        // Activation takes the road out of every free set until it is deactivated again.
        gobj.SetActive(true);

        // IS_ON_WOODEN is recomputed from the placed platform on every non-tutorial call. Every
        // road and transition prefab therefore needs a PlatformScript component.
        if (gobj.GetComponent<PlatformScript>().platformTheme == PlatformTheme.WOODEN)
        {
            GameController.IS_ON_WOODEN = true;
        }
        else
        {
            GameController.IS_ON_WOODEN = false;
        }

        return gobj;
    }

    /// <summary>
    /// Notifies subscribers of spawnedPlatformsOnScene before showing templeStarter. The null check
    /// skips invoking a delegate with no subscribers, which would throw. After that, the starter's
    /// left spawning collider is switched on.
    /// </summary>
    public void SpawnStarter()
    {
        if (spawnedPlatformsOnScene != null)
            spawnedPlatformsOnScene.Invoke();
        //nastavi template starter
        templeStarter.SetActive(true);
        templeStarter.GetComponent<PlatformScript>().spawningColliderLeft.SetActive(true);
    }

    /// <summary>
    /// Appends the single magnet instance without a duplicate check, so each call adds another
    /// entry and raises the magnet's share in GetRandomAbility.
    /// </summary>
    public void AddMagnetToSpawnPool()
    {
        _listOfAvailablePowerUps.Add(magnetSpawned);
        availablePowerUps.Add(magnetSpawned);
    }

    /// <summary>
    /// Same as the magnet case, for the idol instance.
    /// </summary>
    public void AddIdolToPool()
    {
        availablePowerUps.Add(idolSpawned);
        _listOfAvailablePowerUps.Add(idolSpawned);
    }

    /// <summary>
    /// Same as the magnet case, for the invulnerability instance.
    /// </summary>
    public void AddInvulnerabilityToSpawnPool()
    {
        availablePowerUps.Add(invulnerabilitySpawned);
        _listOfAvailablePowerUps.Add(invulnerabilitySpawned);
    }

    #region methods for pools platform
    /// <summary>
    /// return next free road prefab
    /// </summary>
    /// <returns></returns>
    public GameObject GetNextFreeSimpleRoad(bool straight)
    {
        // Every eligible free object is collected here, then one is picked at random. An object
        // placed twice in this list is twice as likely to be chosen.
        List<GameObject> temp = new List<GameObject>();

        // Tutorial stage 0 returns the first right-turn road without checking its active state and
        // without writing CURRENT_PLATFORM_THEME.
        if (UIController.Instance.tutorialOn && UIController.Instance.tutorialStage == 0)
        {
            currentSpawnPlatform = poolOfSimpleRightRoads[0].GetComponent<PlatformScript>();
            return poolOfSimpleRightRoads[0];
        }
        else if (UIController.Instance.tutorialOn)
        {
            // In later tutorial stages, the first straight road is reused while it is free. When
            // it is in use, a new copy is added to the pool, and only that case writes the theme.
            if (!poolOfSimpleRoads[0].activeSelf)
            {
                currentSpawnPlatform = poolOfSimpleRoads[0].GetComponent<PlatformScript>();
                return poolOfSimpleRoads[0];
            }
            else
            {
                var obj = Instantiate(simpleRoads[0]);
                obj.SetActive(false);

                poolOfSimpleRoads.Add(obj);
                currentSpawnPlatform = obj.GetComponent<PlatformScript>();
                GameController.CURRENT_PLATFORM_THEME = currentSpawnPlatform.platformTheme;
                return obj;
            }

        }


        //prida do pola ze ktorych sa random vybera len tie volne
        if (GameController.CURRENT_ENVIRONMENT != 3 && GameController.CURRENT_ENVIRONMENT != 4)
        {
            // Straight roads depend on the environment. Any value other than 3 or 4 adds free
            // straight roads plus the normal zigurat piece; 3 adds straight roads only; 4 adds
            // neither.
            for (int i = 0; i < poolOfSimpleRoads.Count; i++)
            {
                if (!poolOfSimpleRoads[i].activeSelf)
                {
                    temp.Add(poolOfSimpleRoads[i]);
                }
            }

            // The zigurat is one object, so while free it weighs the same as one free straight
            // road. With 4 free straights, it holds 1 of the 5 straight-type candidates.
            if (!ziguratNormalSpawned.activeSelf)
            {
                temp.Add(ziguratNormalSpawned);
            }
        }
        else if (GameController.CURRENT_ENVIRONMENT != 4)
        {
            for (int i = 0; i < poolOfSimpleRoads.Count; i++)
            {
                if (!poolOfSimpleRoads[i].activeSelf)
                {
                    temp.Add(poolOfSimpleRoads[i]);
                }
            }
        }
        //ak pattern ide do up stairs tak nevrati tunel to sposobuje pribeh ze niekedy nespawne pattern obstacle pre hracov a tam kde som prechadzal na fixedupdate
        if (GameController.CURRENT_PATTERN_TYPE != PatternType.STAIRS_UP)//spawnuj tunel ak nenavazuje na stairs up
        {

            for (int i = 0; i < poolOfSimpleRightRoads.Count; i++)
            {
                if (!poolOfSimpleRightRoads[i].activeSelf)
                {
                    temp.Add(poolOfSimpleRightRoads[i]);
                }
            }

            for (int i = 0; i < poolOfSimpleLeftRoads.Count; i++)
            {
                if (!poolOfSimpleLeftRoads[i].activeSelf)
                {
                    temp.Add(poolOfSimpleLeftRoads[i]);
                }
            }

            // T roads are also left out when the pattern type is TUNEL_STARTER, which
            // SpawnNextPlatform sets before calling in its tunnel path.
            if (GameController.CURRENT_PATTERN_TYPE != PatternType.TUNEL_STARTER)
            {
                for (int i = 0; i < poolOfSimpleTRoads.Count; i++)
                {
                    if (!poolOfSimpleTRoads[i].activeSelf)
                    {
                        temp.Add(poolOfSimpleTRoads[i]);
                    }
                }
            }

            // Stairs are added only when the caller allows a non-straight piece and the
            // environment is not 4. Each free stairs road is added twice, doubling its weight. For
            // example, 3 free straights, 2 free turns and 1 free stairs road give the stairs 2 of
            // 7 chances.
            if (!straight && GameController.CURRENT_ENVIRONMENT != 4)//nespawno tunel v tunely
            {
                for (int i = 0; i < poolOfStairsRoads.Count; i++)
                {
                    if (!poolOfStairsRoads[i].activeSelf)
                    {
                        temp.Add(poolOfStairsRoads[i]);
                        temp.Add(poolOfStairsRoads[i]);
                    }
                }
            }
        }

        //spawnutie novej ak sa nenajde ziaden volny koli random value
        if (temp.Count == 0)
        {
            // With no candidate, for example in environment 4 with a STAIRS_UP pattern type, a new
            // copy of simpleRoads[0] joins the pool. It is returned inactive like any other
            // result.
            var obj = Instantiate(simpleRoads[0]);
            obj.SetActive(false);

            poolOfSimpleRoads.Add(obj);
            currentSpawnPlatform = obj.GetComponent<PlatformScript>();
            GameController.CURRENT_PLATFORM_THEME = currentSpawnPlatform.platformTheme;
            return obj;
        }
        //new random teraz je vybrany nahodny volny prefab
        int rnd = Random.Range(0, temp.Count);
        // Writing the chosen platform's theme into GameController is how this pick steers the
        // branch SpawnNextPlatform takes on the next call.
        currentSpawnPlatform = temp[rnd].GetComponent<PlatformScript>();
        GameController.CURRENT_PLATFORM_THEME = currentSpawnPlatform.platformTheme;
        return temp[rnd];
    }

    public GameObject GetNextFreeWoodenRoad(bool straight)
    {
        // Same selection as the simple road getter, minus the environment filter and the zigurat.
        // Straights are always candidates; turns and T roads join unless the pattern type is
        // STAIRS_UP; stairs join twice each when straight is false.
        List<GameObject> temp = new List<GameObject>();

        //prida do pola ze ktorych sa random vybera len tie volne
        for (int i = 0; i < poolOfWoodenRoads.Count; i++)
        {
            if (!poolOfWoodenRoads[i].activeSelf)
            {
                temp.Add(poolOfWoodenRoads[i]);
            }
        }

        //ak pattern ide do up stairs tak nevrati tunel to sposobuje pribeh ze niekedy nespawne pattern obstacle pre hracov a tam kde som prechadzal na fixedupdate
        if (GameController.CURRENT_PATTERN_TYPE != PatternType.STAIRS_UP)//spawnuj tunel ak nenavazuje na stairs up
        {

            for (int i = 0; i < poolOfWoodenRightRoads.Count; i++)
            {
                if (!poolOfWoodenRightRoads[i].activeSelf)
                {
                    temp.Add(poolOfWoodenRightRoads[i]);
                }
            }

            for (int i = 0; i < poolOfWoodenLeftRoads.Count; i++)
            {
                if (!poolOfWoodenLeftRoads[i].activeSelf)
                {
                    temp.Add(poolOfWoodenLeftRoads[i]);
                }
            }

            for (int i = 0; i < poolOfWoodenTRoads.Count; i++)
            {
                if (!poolOfWoodenTRoads[i].activeSelf)
                {
                    temp.Add(poolOfWoodenTRoads[i]);
                }
            }

            if (!straight)
            {
                for (int i = 0; i < poolOfStairsRoads.Count; i++)
                {
                    if (!poolOfStairsRoads[i].activeSelf)
                    {
                        temp.Add(poolOfStairsRoads[i]);
                        temp.Add(poolOfStairsRoads[i]);
                    }
                }
            }
        }

        //spawnutie novej ak sa nenajde ziaden volny koli random value
        if (temp.Count == 0)
        {
            // The fallback is a new copy of woodenRoads[0], added to the straight wooden pool.
            var obj = Instantiate(woodenRoads[0]);
            obj.SetActive(false);

            poolOfWoodenRoads.Add(obj);
            currentSpawnPlatform = obj.GetComponent<PlatformScript>();
            GameController.CURRENT_PLATFORM_THEME = currentSpawnPlatform.platformTheme;
            return obj;
        }

        //new random teraz je vybrany nahodny volny prefab
        int rnd = Random.Range(0, temp.Count);
        currentSpawnPlatform = temp[rnd].GetComponent<PlatformScript>();
        GameController.CURRENT_PLATFORM_THEME = currentSpawnPlatform.platformTheme;
        return temp[rnd];
    }

    public GameObject GetNextFreeRockRoad(bool straight)
    {
        // Collects free rock straights and both rock turn pools with no pattern-type or
        // environment filter. Rock turns therefore stay possible even when the pattern type is
        // STAIRS_UP.
        List<GameObject> temp = new List<GameObject>();

        //prida do pola ze ktorych sa random vybera len tie volne
        for (int i = 0; i < poolOfRockRoads.Count; i++)
        {
            if (!poolOfRockRoads[i].activeSelf)
            {
                temp.Add(poolOfRockRoads[i]);
            }
        }

        for (int i = 0; i < poolOfRockRightRoads.Count; i++)
        {
            if (!poolOfRockRightRoads[i].activeSelf)
            {
                temp.Add(poolOfRockRightRoads[i]);
            }
        }

        for (int i = 0; i < poolOfRockLeftRoads.Count; i++)
        {
            if (!poolOfRockLeftRoads[i].activeSelf)
            {
                temp.Add(poolOfRockLeftRoads[i]);
            }
        }

        //spawnutie novej ak sa nenajde ziaden volny koli random value
        if (temp.Count == 0)
        {
            // The fallback is a new copy of rockRoads[0], added to the straight rock pool.
            var obj = Instantiate(rockRoads[0]);
            obj.SetActive(false);

            poolOfRockRoads.Add(obj);
            currentSpawnPlatform = obj.GetComponent<PlatformScript>();
            GameController.CURRENT_PLATFORM_THEME = currentSpawnPlatform.platformTheme;
            return obj;
        }

        //new random teraz je vybrany nahodny volny prefab
        int rnd = Random.Range(0, temp.Count);
        currentSpawnPlatform = temp[rnd].GetComponent<PlatformScript>();
        GameController.CURRENT_PLATFORM_THEME = currentSpawnPlatform.platformTheme;
        return temp[rnd];
    }

    /// <summary>
    /// return next free road prefab
    /// </summary>
    /// <returns></returns>
    public GameObject GetNextFreeRuinedRoad(bool straight)
    {
        // Mirrors the simple road getter with the ruined pools and the ruined zigurat piece.
        // Ruined T roads are not tied to the TUNEL_STARTER check, only to STAIRS_UP.
        List<GameObject> temp = new List<GameObject>();

        //prida do pola ze ktorych sa random vybera len tie volne

        if (GameController.CURRENT_ENVIRONMENT != 3 && GameController.CURRENT_ENVIRONMENT != 4)
        {
            for (int i = 0; i < poolOfRuinedRoads.Count; i++)
            {
                if (!poolOfRuinedRoads[i].activeSelf)
                {
                    temp.Add(poolOfRuinedRoads[i]);
                }
            }

            if (!ziguratRuinedSpawned.activeSelf)
            {
                temp.Add(ziguratRuinedSpawned);
            }
        }
        else if (GameController.CURRENT_ENVIRONMENT != 4)
        {
            for (int i = 0; i < poolOfRuinedRoads.Count; i++)
            {
                if (!poolOfRuinedRoads[i].activeSelf)
                {
                    temp.Add(poolOfRuinedRoads[i]);
                }
            }
        }

        if (GameController.CURRENT_PATTERN_TYPE != PatternType.STAIRS_UP)
        {

            for (int i = 0; i < poolOfRuinedRightRoads.Count; i++)
            {
                if (!poolOfRuinedRightRoads[i].activeSelf)
                {
                    temp.Add(poolOfRuinedRightRoads[i]);
                }
            }

            for (int i = 0; i < poolOfRuinedLeftRoads.Count; i++)
            {
                if (!poolOfRuinedLeftRoads[i].activeSelf)
                {
                    temp.Add(poolOfRuinedLeftRoads[i]);
                }
            }

            for (int i = 0; i < poolOfRuinedTRoads.Count; i++)
            {
                if (!poolOfRuinedTRoads[i].activeSelf)
                {
                    temp.Add(poolOfRuinedTRoads[i]);
                }
            }

            if (!straight && GameController.CURRENT_ENVIRONMENT != 4)
            {
                for (int i = 0; i < poolOfStairsRoads.Count; i++)
                {
                    if (!poolOfStairsRoads[i].activeSelf)
                    {
                        temp.Add(poolOfStairsRoads[i]);
                        temp.Add(poolOfStairsRoads[i]);
                    }
                }
            }
        }

        //spawnutie novej ak sa nenajde ziaden volny koli random value
        if (temp.Count == 0)
        {
            // The fallback is a new copy of ruinedRoads[0], returned inactive.
            var obj = Instantiate(ruinedRoads[0]);
            obj.SetActive(false);

            poolOfRuinedRoads.Add(obj);
            currentSpawnPlatform = obj.GetComponent<PlatformScript>();
            GameController.CURRENT_PLATFORM_THEME = currentSpawnPlatform.platformTheme;
            return obj;
        }

        //new random teraz je vybrany nahodny volny prefab
        int rnd = Random.Range(0, temp.Count);
        currentSpawnPlatform = temp[rnd].GetComponent<PlatformScript>();
        GameController.CURRENT_PLATFORM_THEME = currentSpawnPlatform.platformTheme;
        return temp[rnd];
    }
    #endregion

    #region methods for pools coins
    /// <summary>
    /// get next free coin from pool
    /// </summary>
    /// <returns></returns>
    public GameObject GetFreeCoin()
    {
        //ak je v poole volno tak nanho find
        if (nextCoinIndex >= poolOfCoins.Count)
            nextCoinIndex = 0;

        // Only the slot under the cursor is checked, not the whole pool. When it is free, the coin
        // is activated and returned, and the post-increment moves the cursor on. When it is busy,
        // a new active coin is appended and the cursor stays, so the next call tests the same slot
        // again. With 110 coins and the cursor at 109, a free coin 109 is returned and the next
        // call wraps to 0.
        if (!poolOfCoins[nextCoinIndex].activeSelf)
        {
            poolOfCoins[nextCoinIndex].SetActive(true);
            return poolOfCoins[nextCoinIndex++];
        }

        //vytvori novu mincu a ulozi do pola
        var obj = Instantiate(coinsPrefabs);
        // Unlike the other pooled objects, coins come back already active.
        obj.SetActive(true);

        poolOfCoins.Add(obj);
        return obj;
    }


    public GameObject GetRandomAbility()
    {
        // Picks uniformly among the entries of availablePowerUps, so a duplicated entry counts
        // once per copy.
        if (availablePowerUps.Count > 0)
        {
            int rnd = Random.Range(0, availablePowerUps.Count);
            GameObject gobj = availablePowerUps[rnd];
            // A magnet while the magnet is on, or invulnerability while the player is sprinting,
            // is refused: null is returned and the entry stays in the list for a later call. Tags
            // are compared as strings, so the prefabs must be tagged exactly Magnet and
            // Invulnerability.
            if (gobj.tag == "Magnet" && PlayerController.MAGNET_ON)
            {
                print("=======chcem spawnut magnet kery je aktivny");
                return null;
            }
            else if (gobj.tag == "Invulnerability" && PlayerController.PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.SPRINTING)
            {
                print("=====chcem spawnut invulnerability kery je aktivny");
                return null;
            }

            // A handed-out power-up leaves the list and comes back only through its Add method. An
            // empty list also yields null.
            availablePowerUps.Remove(gobj);
            return gobj;
        }
        return null;
    }
    #endregion

    #region methods for pools templePatterns
    /// <summary>
    /// Starts the darkening coroutine. Calling it again while one is running starts a second
    /// coroutine that writes the same materials.
    /// </summary>
    public void TunelEnter()
    {
        StartCoroutine(TunelEnterCoroutine());
    }

    IEnumerator TunelEnterCoroutine()
    {
        Color colorEnd = new Color(0.2f, 0.2f, 0.2f, 1);
        Color startColor = new Color(0.6f, 0.6f, 0.6f, 1);
        // The step comes from fixedDeltaTime, but the loop advances once per rendered frame, so
        // the fade lasts a number of frames rather than seconds. At the default 0.02 s the step is
        // 0.1, and the loop runs about nine times.
        float step = 5f * Time.fixedDeltaTime;
        float t = 0;
        while (t < 0.9f)
        {
            // Lerp starts from the previous frame's color, not from the fixed start, so most of
            // the change happens early. Gray 0.6 is unchanged at t=0, becomes 0.56 at t=0.1 and
            // 0.488 at t=0.2, and after t=0.8 is about 0.2015, close to but not exactly colorEnd.
            startColor = Color.Lerp(startColor, colorEnd, t);
            for (int i = 0; i < materialsInScene.Length; i++)
            {
                // Every material in materialsInScene gets the same gray on each step, so all
                // renderers sharing them darken together.
                materialsInScene[i].SetColor("_Color", startColor);
            }
            t += step;
            yield return null;
        }
    }
    /// <summary>
    /// return next free Temple normal room pattern
    /// </summary>
    /// <returns></returns>
    public PatternController GetPatternForTempleNormal()
    {
        // Tutorial stages 4 to 7, 9, 10, 12, 13 and 15 return fixed tutorial patterns. Other
        // stages, and all play outside the tutorial, fall through to the pool. These returns use
        // the tutorialPatterns entries themselves, not pooled copies.
        print("actual tutorial stage is " + UIController.Instance.tutorialStage);
        if (UIController.Instance.tutorialOn && UIController.Instance.tutorialStage == 4)
        {
            return tutorialPatterns[1].GetComponent<PatternController>();
        }
        else if (UIController.Instance.tutorialOn && UIController.Instance.tutorialStage == 5)
        {
            return tutorialPatterns[2].GetComponent<PatternController>();
        }
        else if (UIController.Instance.tutorialOn && UIController.Instance.tutorialStage == 6)
        {
            return tutorialPatterns[3].GetComponent<PatternController>();
        }
        else if (UIController.Instance.tutorialOn && UIController.Instance.tutorialStage == 7)
        {
            return tutorialPatterns[4].GetComponent<PatternController>();
        }
        else if (UIController.Instance.tutorialOn && UIController.Instance.tutorialStage == 9)
        {
            return tutorialPatterns[5].GetComponent<PatternController>();
        }
        else if (UIController.Instance.tutorialOn && UIController.Instance.tutorialStage == 10)
        {
            return tutorialPatterns[6].GetComponent<PatternController>();
        }
        else if (UIController.Instance.tutorialOn && UIController.Instance.tutorialStage == 12)
        {
            // Stage 12 advances the tutorial to 13 as a side effect, so a second call during the
            // same segment setup would return tutorialPatterns[8].
            UIController.Instance.tutorialStage++;
            return tutorialPatterns[7].GetComponent<PatternController>();
        }
        else if (UIController.Instance.tutorialOn && UIController.Instance.tutorialStage == 13)
        {
            return tutorialPatterns[8].GetComponent<PatternController>();
        }
        else if (UIController.Instance.tutorialOn && UIController.Instance.tutorialStage == 15)
        {
            return tutorialPatterns[9].GetComponent<PatternController>();
        }

        // Pattern getters return the PatternController of an inactive object without activating
        // it. Until the caller activates it, the same object can be returned again by the next
        // call.
        List<GameObject> temp = new List<GameObject>();

        //prida do pola ze ktorych sa random vybera len tie volne
        for (int i = 0; i < poolOfTempleSimple.Count; i++)
        {
            if (!poolOfTempleSimple[i].activeSelf)
            {
                temp.Add(poolOfTempleSimple[i]);
            }
        }

        //spawnutie novej ak sa nenajde ziaden volny koli random value
        if (temp.Count == 0)
        {
            // The fallback copy of templeSimplePatterns[0] is added to the pool inactive, matching
            // the pooled case.
            var obj = Instantiate(templeSimplePatterns[0]);
            obj.SetActive(false);

            poolOfTempleSimple.Add(obj);
            return obj.GetComponent<PatternController>();
        }

        //new random teraz je vybrany nahodny volny prefab
        int rnd = Random.Range(0, temp.Count);
        return temp[rnd].GetComponent<PatternController>();
    }

    /// <summary>
    /// return next free Temple relictRight room pattern 
    /// </summary>
    /// <returns></returns>
    public PatternController GetPatternForTempleRight(float scale)
    {
        print("right a scale je  " + scale);
        // In the tutorial, every right pattern is tutorialPatterns[0], and scale is not applied to
        // it.
        if (UIController.Instance.tutorialOn)
        {
            return tutorialPatterns[0].GetComponent<PatternController>();
        }

        List<GameObject> temp = new List<GameObject>();

        //prida do pola ze ktorych sa random vybera len tie volne
        for (int i = 0; i < poolOfTempleRight.Count; i++)
        {
            if (!poolOfTempleRight[i].activeSelf)
            {
                temp.Add(poolOfTempleRight[i]);
            }
        }

        //spawnutie novej ak sa nenajde ziaden volny koli random value
        if (temp.Count == 0)
        {
            var obj = Instantiate(templeRightPatterns[0]);
            obj.SetActive(false);
            // The fallback copy gets the scale too, so mirrored requests stay mirrored when the
            // pool is exhausted.
            obj.transform.localScale = new Vector3(scale, 1, 1);

            poolOfTempleRight.Add(obj);
            return obj.GetComponent<PatternController>();
        }

        //new random teraz je vybrany nahodny volny prefab
        int rnd = Random.Range(0, temp.Count);
        // The x scale (for example -1) mirrors the pattern to match a mirrored left platform.
        temp[rnd].transform.localScale = new Vector3(scale, 1, 1);
        return temp[rnd].GetComponent<PatternController>();
    }

    /// <summary>
    /// return next free Temple hole room pattern 
    /// </summary>
    /// <returns></returns>
    public PatternController GetPatternForTempleHole()
    {
        // Plain free-object pick from the hole pattern pool, with no tutorial case and no scaling.
        List<GameObject> temp = new List<GameObject>();

        //prida do pola ze ktorych sa random vybera len tie volne
        for (int i = 0; i < poolOfTempleHole.Count; i++)
        {
            if (!poolOfTempleHole[i].activeSelf)
            {
                temp.Add(poolOfTempleHole[i]);
            }
        }

        //spawnutie novej ak sa nenajde ziaden volny koli random value
        if (temp.Count == 0)
        {
            var obj = Instantiate(templeHolePatterns[0]);
            obj.SetActive(false);

            poolOfTempleHole.Add(obj);
            return obj.GetComponent<PatternController>();
        }

        //new random teraz je vybrany nahodny volny prefab
        int rnd = Random.Range(0, temp.Count);
        return temp[rnd].GetComponent<PatternController>();
    }

    /// <summary>
    /// Works like GetPatternForTempleRight without the tutorial case. The chosen or newly made
    /// pattern gets its X scale set to scale, so a pooled copy keeps whatever scale its last
    /// request gave it.
    /// </summary>
    public PatternController GetPatternForTempleSidehole(float scale)
    {
        print("right a scale je  " + scale);
        List<GameObject> temp = new List<GameObject>();

        //prida do pola ze ktorych sa random vybera len tie volne
        for (int i = 0; i < poolOfTempleSideHole.Count; i++)
        {
            if (!poolOfTempleSideHole[i].activeSelf)
            {
                temp.Add(poolOfTempleSideHole[i]);
            }
        }

        //spawnutie novej ak sa nenajde ziaden volny koli random value
        if (temp.Count == 0)
        {
            var obj = Instantiate(templeSideHolePatterns[0]);
            obj.SetActive(false);
            obj.transform.localScale = new Vector3(scale, 1, 1);

            poolOfTempleSideHole.Add(obj);
            return obj.GetComponent<PatternController>();
        }

        //new random teraz je vybrany nahodny volny prefab
        int rnd = Random.Range(0, temp.Count);
        temp[rnd].transform.localScale = new Vector3(scale, 1, 1);
        return temp[rnd].GetComponent<PatternController>();
    }

    /// <summary>
    /// return next free Temple T room pattern 
    /// </summary>
    /// <returns></returns>
    public PatternController GetPatternForTempleT()
    {
        // Plain free-object pick from the T pattern pool; the fallback is templeTPatterns[0].
        List<GameObject> temp = new List<GameObject>();

        //prida do pola ze ktorych sa random vybera len tie volne
        for (int i = 0; i < poolOfTempleT.Count; i++)
        {
            if (!poolOfTempleT[i].activeSelf)
            {
                temp.Add(poolOfTempleT[i]);
            }
        }

        //spawnutie novej ak sa nenajde ziaden volny koli random value
        if (temp.Count == 0)
        {
            var obj = Instantiate(templeTPatterns[0]);
            obj.SetActive(false);

            poolOfTempleT.Add(obj);
            return obj.GetComponent<PatternController>();
        }

        //new random teraz je vybrany nahodny volny prefab
        int rnd = Random.Range(0, temp.Count);
        return temp[rnd].GetComponent<PatternController>();
    }

    /// <summary>
    /// return next free stairs up room pattern
    /// </summary>
    /// <returns></returns>
    public PatternController GetPatternForStairsUp()
    {
        // Up and down stairs patterns use separate pools and separate fallbacks, element 0 of
        // their own arrays.
        List<GameObject> temp = new List<GameObject>();

        //prida do pola ze ktorych sa random vybera len tie volne
        for (int i = 0; i < poolOfStairsUp.Count; i++)
        {
            if (!poolOfStairsUp[i].activeSelf)
            {
                temp.Add(poolOfStairsUp[i]);
            }
        }

        //spawnutie novej ak sa nenajde ziaden volny koli random value
        if (temp.Count == 0)
        {
            var obj = Instantiate(stairsUpPatterns[0]);
            obj.SetActive(false);

            poolOfStairsUp.Add(obj);
            return obj.GetComponent<PatternController>();
        }

        int rnd = Random.Range(0, temp.Count);
        return temp[rnd].GetComponent<PatternController>();
    }

    /// <summary>
    /// return next free stairs down room pattern
    /// </summary>
    /// <returns></returns>
    public PatternController GetPatternForStairsDown()
    {
        List<GameObject> temp = new List<GameObject>();

        //prida do pola ze ktorych sa random vybera len tie volne
        for (int i = 0; i < poolOfStairsDown.Count; i++)
        {
            if (!poolOfStairsDown[i].activeSelf)
            {
                temp.Add(poolOfStairsDown[i]);
            }
        }

        //spawnutie novej ak sa nenajde ziaden volny koli random value
        if (temp.Count == 0)
        {
            var obj = Instantiate(stairsDownPatterns[0]);
            obj.SetActive(false);

            poolOfStairsDown.Add(obj);
            return obj.GetComponent<PatternController>();
        }

        int rnd = Random.Range(0, temp.Count);
        return temp[rnd].GetComponent<PatternController>();
    }


    public PatternController GetPatternForZigurat()
    {
        // Zigurat patterns follow the same scheme, falling back to ziguratPatterns[0].
        List<GameObject> temp = new List<GameObject>();

        //prida do pola ze ktorych sa random vybera len tie volne
        for (int i = 0; i < poolOfZiguratPatterns.Count; i++)
        {
            if (!poolOfZiguratPatterns[i].activeSelf)
            {
                temp.Add(poolOfZiguratPatterns[i]);
            }
        }

        //spawnutie novej ak sa nenajde ziaden volny koli random value
        if (temp.Count == 0)
        {
            var obj = Instantiate(ziguratPatterns[0]);
            obj.SetActive(false);

            poolOfZiguratPatterns.Add(obj);
            return obj.GetComponent<PatternController>();
        }

        int rnd = Random.Range(0, temp.Count);
        return temp[rnd].GetComponent<PatternController>();
    }
    #endregion

    #region methods for pools idolsAndObstaclesForBothWayObstacle

    /// <summary>
    /// get next free simple jump obstacle from pool
    /// </summary>
    /// <returns></returns>
    public GameObject GetSimpleJumpObstacle(bool small, PatternType patternType)
    {
        // With small set, only obstacles whose ObstacleScript.isSmall is true qualify. With small
        // unset, every free obstacle qualifies, small ones included.
        List<GameObject> temp = new List<GameObject>();

        // TUNEL and TUNEL_STARTER patterns draw only from the tunnel jump pool. Other pattern
        // types combine free simple and tunnel jump obstacles.
        if (patternType != PatternType.TUNEL && patternType != PatternType.TUNEL_STARTER)
        {
            //prida do pola ze ktorych sa random vybera len tie volne
            for (int i = 0; i < poolOfSimpleJumpObstacles.Count; i++)
            {
                if (!poolOfSimpleJumpObstacles[i].activeSelf)
                {
                    //ak velkost sa zhoduje pridaj do kontajnera inak sa nepridat
                    if ((small && poolOfSimpleJumpObstacles[i].GetComponent<ObstacleScript>().isSmall) || !small)
                    {
                        temp.Add(poolOfSimpleJumpObstacles[i]);
                    }
                }
            }
        }

        //prida do pola ze ktorych sa random vybera len tie volne
        for (int i = 0; i < poolOfTunelJumpObstacles.Count; i++)
        {
            if (!poolOfTunelJumpObstacles[i].activeSelf)
            {
                //ak velkost sa zhoduje pridaj do kontajnera inak sa nepridat
                if ((small && poolOfTunelJumpObstacles[i].GetComponent<ObstacleScript>().isSmall) || !small)
                {
                    temp.Add(poolOfTunelJumpObstacles[i]);
                }
            }
        }

        // Random.Range with an empty range returns 0, and rnd is used only when the list is not
        // empty.
        int rnd = Random.Range(0, temp.Count);
        print("velkost poolu jump" + temp.Count);
        if (temp.Count == 0)
        {
            // The fallback is a tunnel jump obstacle regardless of small, because the tunnel pool
            // is the one drawn for every pattern type.
            var obj = Instantiate(tunelJumpObstacles[0]);
            obj.SetActive(false);

            poolOfTunelJumpObstacles.Add(obj);
            return obj;
        }
        else
        {
            return temp[rnd];
        }
    }

    /// <summary>
    /// get next free simple slide obstacle from pool
    /// </summary>
    /// <returns></returns>
    public GameObject GetSimpleSlideObstacle(bool small, PatternType patternType)
    {
        // Same rules as GetSimpleJumpObstacle, using the slide pools, including the tunnel-only
        // case for TUNEL and TUNEL_STARTER patterns.
        List<GameObject> temp = new List<GameObject>();

        if (patternType != PatternType.TUNEL && patternType != PatternType.TUNEL_STARTER)
        {
            //prida do pola ze ktorych sa random vybera len tie volne
            for (int i = 0; i < poolOfSimpleSlideObstacles.Count; i++)
            {
                if (!poolOfSimpleSlideObstacles[i].activeSelf)
                {
                    //ak velkost sa zhoduje pridaj do kontajnera inak sa nepridat
                    if ((small && poolOfSimpleSlideObstacles[i].GetComponent<ObstacleScript>().isSmall) || !small)
                    {
                        temp.Add(poolOfSimpleSlideObstacles[i]);
                    }
                }
            }
        }

        for (int i = 0; i < poolOfTunelSlideObstacles.Count; i++)
        {
            if (!poolOfTunelSlideObstacles[i].activeSelf)
            {
                //ak velkost sa zhoduje pridaj do kontajnera inak sa nepridat
                if ((small && poolOfTunelSlideObstacles[i].GetComponent<ObstacleScript>().isSmall) || !small)
                {
                    temp.Add(poolOfTunelSlideObstacles[i]);
                }
            }
        }
        print("velkost poolu slide " + temp.Count);
        int rnd = Random.Range(0, temp.Count);
        if (temp.Count == 0)
        {
            // As for jumps, the fallback is a tunnel slide obstacle, valid for every pattern type.
            var obj = Instantiate(tunelSlideObstacles[0]);
            obj.SetActive(false);

            poolOfTunelSlideObstacles.Add(obj);
            return obj;
        }
        else
        {
            return temp[rnd];
        }
    }
    #endregion

    #region methods for pools mounsterObstacles
    /// <summary>
    /// get next free simple trip obstacle from pool
    /// </summary>
    /// <returns></returns>
    public GameObject GetSimpleTripObstacle()
    {
        List<GameObject> temp = new List<GameObject>();

        //prida do pola ze ktorych sa random vybera len tie volne
        for (int i = 0; i < poolOfSimpleTripObstacles.Count; i++)
        {
            if (!poolOfSimpleTripObstacles[i].activeSelf)
            {
                // Objects whose name contains Bomberman are left out until distanceRun reaches
                // 1500. The check uses the instance name, which starts with the prefab name.
                if (!(UIController.Instance.distanceRun < 1500 && poolOfSimpleTripObstacles[i].name.Contains("Bomberman")))
                {
                    temp.Add(poolOfSimpleTripObstacles[i]);
                }
            }
        }

        int rnd = Random.Range(0, temp.Count);
        //ak sa nenajde volny ziaden vyrobi sa novy
        if (temp.Count == 0)
        {
            // When nothing qualifies, including when only Bomberman copies are free early in a
            // run, a new copy of simpleTripObstacles[0] is added.
            var obj = Instantiate(simpleTripObstacles[0]);
            obj.SetActive(false);

            poolOfSimpleTripObstacles.Add(obj);
            return obj;
        }
        else
        {
            return temp[rnd];
        }
    }

    /// <summary>
    /// get next free simple spike obstacle from pool
    /// </summary>
    /// <returns></returns>
    public GameObject GetSimpleSpikeObstacle()
    {
        // Plain free-object pick with no filters. It falls back to a new copy of
        // simpleSpikeObstacles[0].
        List<GameObject> temp = new List<GameObject>();

        //prida do pola ze ktorych sa random vybera len tie volne
        for (int i = 0; i < poolOfSimpleSpikeObstacles.Count; i++)
        {
            if (!poolOfSimpleSpikeObstacles[i].activeSelf)
            {
                temp.Add(poolOfSimpleSpikeObstacles[i]);
            }
        }

        int rnd = Random.Range(0, temp.Count);
        //ak sa nenajde volny ziaden vyrobi sa novy
        if (temp.Count == 0)
        {
            var obj = Instantiate(simpleSpikeObstacles[0]);
            obj.SetActive(false);

            poolOfSimpleSpikeObstacles.Add(obj);
            return obj;
        }
        else
        {
            return temp[rnd];
        }
    }
    #endregion

    #region methods for pools decors
    /// <summary>
    /// Index 1 selects straight, 2 right, 3 T and 4 zigzag. Any other index, or no free decor in
    /// the chosen pool, returns null and nothing is created, so callers must handle null.
    /// </summary>
    public GameObject GetClassicDecor(int index)
    {
        List<GameObject> temp = new List<GameObject>();

        switch (index)
        {
            case 1:
                for (int i = 0; i < poolOfclassicStraight.Count; i++)
                {
                    if (!poolOfclassicStraight[i].activeSelf)
                    {
                        temp.Add(poolOfclassicStraight[i]);
                    }
                }
                break;
            case 2:
                for (int i = 0; i < poolOfClassicRight.Count; i++)
                {
                    if (!poolOfClassicRight[i].activeSelf)
                    {
                        temp.Add(poolOfClassicRight[i]);
                    }
                }
                break;
            case 3:
                for (int i = 0; i < poolOfclassicT.Count; i++)
                {
                    if (!poolOfclassicT[i].activeSelf)
                    {
                        temp.Add(poolOfclassicT[i]);
                    }
                }
                break;
            case 4:
                for (int i = 0; i < poolOfclassicZigZag.Count; i++)
                {
                    if (!poolOfclassicZigZag[i].activeSelf)
                    {
                        temp.Add(poolOfclassicZigZag[i]);
                    }
                }
                break;
            default:
                break;
        }

        if (temp.Count > 0)
        {
            int rnd = Random.Range(0, temp.Count);
            return temp[rnd];
        }
        return null;
    }

    /// <summary>
    /// Indices 1 to 4 map as in GetClassicDecor, and 5 selects bridges. Other indices, or an
    /// exhausted pool, return null without creating a copy.
    /// </summary>
    public GameObject GetIslandsDecor(int index)
    {
        List<GameObject> temp = new List<GameObject>();

        switch (index)
        {
            case 1:
                for (int i = 0; i < poolOfislandsStraight.Count; i++)
                {
                    if (!poolOfislandsStraight[i].activeSelf)
                    {
                        temp.Add(poolOfislandsStraight[i]);
                    }
                }
                break;
            case 2:
                for (int i = 0; i < poolOfislandsRight.Count; i++)
                {
                    if (!poolOfislandsRight[i].activeSelf)
                    {
                        temp.Add(poolOfislandsRight[i]);
                    }
                }
                break;
            case 3:
                for (int i = 0; i < poolOfislandsT.Count; i++)
                {
                    if (!poolOfislandsT[i].activeSelf)
                    {
                        temp.Add(poolOfislandsT[i]);
                    }
                }
                break;
            case 4:
                for (int i = 0; i < poolOfIslandsZigZag.Count; i++)
                {
                    if (!poolOfIslandsZigZag[i].activeSelf)
                    {
                        temp.Add(poolOfIslandsZigZag[i]);
                    }
                }
                break;
            case 5:
                for (int i = 0; i < poolOfislandsBridges.Count; i++)
                {
                    if (!poolOfislandsBridges[i].activeSelf)
                    {
                        temp.Add(poolOfislandsBridges[i]);
                    }
                }
                break;
            default:
                break;
        }

        if (temp.Count > 0)
        {
            int rnd = Random.Range(0, temp.Count);
            return temp[rnd];
        }
        return null;
    }

    /// <summary>
    /// get next free jungle normal decor from pool
    /// </summary>
    /// <returns></returns>
    public GameObject GetJungleNormalDecor()
    {
        // When none is free, a random prefab from jungleNormalDecors is instantiated and added, so
        // over time the pool holds more copies of whichever prefabs were drawn.
        List<GameObject> temp = new List<GameObject>();

        for (int i = 0; i < poolOfJungleNormal.Count; i++)
        {
            if (!poolOfJungleNormal[i].activeSelf)
            {
                temp.Add(poolOfJungleNormal[i]);
            }
        }

        if (temp.Count > 0)
        {
            int rnd = Random.Range(0, temp.Count);
            return temp[rnd];
        }
        var decor = Instantiate(jungleNormalDecors[Random.Range(0, jungleNormalDecors.Length)]);
        decor.SetActive(false);
        poolOfJungleNormal.Add(decor);

        return decor;
    }

    /// <summary>
    /// get next free jungle stairs up decor from pool
    /// </summary>
    /// <returns></returns>
    public GameObject GetJungleStairsUpDecor()
    {
        print("volam hore");
        // Same grow-on-empty scheme as the normal jungle decor, using the stairs-up arrays.
        List<GameObject> temp = new List<GameObject>();

        for (int i = 0; i < poolOfJungleStairsUp.Count; i++)
        {
            if (!poolOfJungleStairsUp[i].activeSelf)
            {
                temp.Add(poolOfJungleStairsUp[i]);
            }
        }

        if (temp.Count > 0)
        {
            int rnd = Random.Range(0, temp.Count);
            return temp[rnd];
        }
        var decor = Instantiate(jungleStairsUpDecors[Random.Range(0, jungleStairsUpDecors.Length)]);
        decor.SetActive(false);
        poolOfJungleStairsUp.Add(decor);

        return decor;
    }

    /// <summary>
    /// get next free jungle stairs down decor from pool
    /// </summary>
    /// <returns></returns>
    public GameObject GetJungleStairsDownDecor()
    {
        print("volam dole");

        // Unlike the other jungle getters, this one returns the first free decor in pool order
        // rather than a random one, and grows with element 0 only.
        GameObject obj = null;

        //prida do pola ze ktorych sa random vybera len tie volne
        for (int i = 0; i < poolOfJungleStairsDown.Count; i++)
        {
            if (!poolOfJungleStairsDown[i].activeSelf)
            {
                obj = poolOfJungleStairsDown[i];
                break;
            }
        }

        if (obj != null)
        {
            return obj;
        }
        else//spawnutie novej create a add new
        {
            var decor = Instantiate(jungleStairsDownDecors[0]);
            decor.SetActive(false);

            poolOfJungleStairsDown.Add(decor);
            return decor;
        }
    }

    public GameObject GetJungleTDecor()
    {
        // Random free T decor, or a new copy of a random jungleTDecors prefab when all are in use.
        List<GameObject> temp = new List<GameObject>();
        for (int i = 0; i < poolOfJungleT.Count; i++)
        {
            if (!poolOfJungleT[i].activeSelf)
            {
                temp.Add(poolOfJungleT[i]);
            }
        }
        if (temp.Count > 0)
        {
            int rnd = Random.Range(0, temp.Count);
            return temp[rnd];
        }
        var decor = Instantiate(jungleTDecors[Random.Range(0, jungleTDecors.Length)]);
        decor.SetActive(false);
        poolOfJungleT.Add(decor);

        return decor;
    }

    public GameObject GetJungleCornerDecor()
    {
        // Random free corner decor, or a new copy of a random jungleCornerDecors prefab when all
        // are in use.
        List<GameObject> temp = new List<GameObject>();
        for (int i = 0; i < poolOfJungleCorner.Count; i++)
        {
            if (!poolOfJungleCorner[i].activeSelf)
            {
                temp.Add(poolOfJungleCorner[i]);
            }
        }
        if (temp.Count > 0)
        {
            int rnd = Random.Range(0, temp.Count);
            return temp[rnd];
        }
        var decor = Instantiate(jungleCornerDecors[Random.Range(0, jungleCornerDecors.Length)]);
        decor.SetActive(false);
        poolOfJungleCorner.Add(decor);

        return decor;
    }


    public GameObject GetJungleStarter()
    {
        // Returns the first free starter in list order; a new one is added when all are active.
        GameObject decor = null;
        for (int i = 0; i < jungleStarterSpawned.Count; i++)
        {
            if (!jungleStarterSpawned[i].activeSelf)
            {
                decor = jungleStarterSpawned[i];

                break;
            }
        }
        if (decor == null)
        {
            var temp = Instantiate(jungleStarter);
            temp.SetActive(false);
            jungleStarterSpawned.Add(temp);
            decor = temp;

        }
        return decor;
    }

    public GameObject GetTunelCornerDecor()
    {
        // Tunnel corner decors start with two copies per prefab and grow by a random prefab when
        // all are in use.
        List<GameObject> temp = new List<GameObject>();
        for (int i = 0; i < poolOfTunelCorner.Count; i++)
        {
            if (!poolOfTunelCorner[i].activeSelf)
            {
                temp.Add(poolOfTunelCorner[i]);
            }
        }
        if (temp.Count > 0)
        {
            int rnd = Random.Range(0, temp.Count);
            return temp[rnd];
        }
        var decor = Instantiate(tunelCornerDecors[Random.Range(0, tunelCornerDecors.Length)]);
        decor.SetActive(false);
        poolOfTunelCorner.Add(decor);

        return decor;
    }

    public GameObject GetTunelTDecor()
    {
        // Same scheme as the tunnel corner decor, using the tunnel T pool.
        List<GameObject> temp = new List<GameObject>();
        for (int i = 0; i < poolOfTunelT.Count; i++)
        {
            if (!poolOfTunelT[i].activeSelf)
            {
                temp.Add(poolOfTunelT[i]);
            }
        }
        if (temp.Count > 0)
        {
            int rnd = Random.Range(0, temp.Count);
            return temp[rnd];
        }
        var decor = Instantiate(tunelTDecors[Random.Range(0, tunelTDecors.Length)]);
        decor.SetActive(false);
        poolOfTunelT.Add(decor);

        return decor;
    }

    public GameObject GetTunelStarter()
    {
        // Returns the single tunnel starter without checking activeSelf, so a caller gets the same
        // object even while it is placed.
        return tunelStarterSpawned;
    }

    public GameObject GetSeaNormalDecor()
    {
        // Grows with seaNormalDecors[0] rather than a random prefab when no sea decor is free.
        List<GameObject> temp = new List<GameObject>();
        for (int i = 0; i < seaNormalSpawned.Count; i++)
        {
            if (!seaNormalSpawned[i].activeSelf)
            {
                temp.Add(seaNormalSpawned[i]);
            }
        }
        if (temp.Count > 0)
        {
            int rnd = Random.Range(0, temp.Count);
            return temp[rnd];
        }
        var decor = Instantiate(seaNormalDecors[0]);
        decor.SetActive(false);
        seaNormalSpawned.Add(decor);

        return decor;
    }

    public GameObject GetSeaTDecor()
    {
        // Grows with seaTDecors[0] when all sea T decors are in use; returned decors are inactive,
        // as in the other decor getters.
        List<GameObject> temp = new List<GameObject>();
        for (int i = 0; i < seaTSpawned.Count; i++)
        {
            if (!seaTSpawned[i].activeSelf)
            {
                temp.Add(seaTSpawned[i]);
            }
        }
        if (temp.Count > 0)
        {
            int rnd = Random.Range(0, temp.Count);
            return temp[rnd];
        }
        var decor = Instantiate(seaTDecors[0]);
        decor.SetActive(false);
        seaTSpawned.Add(decor);

        return decor;
    }
    #endregion
}
