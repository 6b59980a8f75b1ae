using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The Runner scene's world half, built in code: the track SpawningController pools (roads,
/// patterns, obstacles, coins, power-ups, decors, see WorldTrack.cs) with the temple starter under
/// the player and the sea below, the player (PlayerController, the body with its trigger capsule,
/// animator clips and ragdoll, particles, the magnet's coin taker), the chasing ape, the game
/// camera and the swipe input. Art is blank; the ground is plain Walkable boxes.
/// </summary>
public static partial class RunnerWorld
{
    public static PlayerController playerController;
    public static PlayerTriggerScript playerTrigger;
    public static Animator playerAnimator;
    public static GameObject laraCharacter, andyCharacter;
    public static Material laraMaterial, andyMaterial, invulnerabilityMaterial, waterMaterial;
    public static Material[] sceneMaterials;
    public static Material coinGolden, coinSilver, coinBronze;
    public static Light directionalLight;
    public static Camera gameCamera;
    public static CameraMovementScript cameraMovement;
    public static GameObject kingKong;
    public static Animator kingKongAnimator;
    public static SpawningController spawningController;
    public static SwipeController swipeController;
    public static PlatformScript templeStarter;
    public static PatternController[] tutorialPatterns;
    public static GameObject sea;

    /// <summary>
    /// "Script.field" of the world's references that the code leaves unset on purpose (it checks
    /// them for null or sets them at run time): a pass filling unset references must skip these.
    /// </summary>
    public static readonly HashSet<string> LeaveNull = new HashSet<string> {
        "PatternController.attachedAbility",
        "PlatformScript.patternAttached",
        "PlatformScript.rotatePosCollider",
        "PlatformScript.sprintingRoad",
        "PlatformScript.spawningColliderRight",
        "PlayerController.transformToPlaceOnRevive",
        "SpawningController.currentSpawnPlatform",
        "SpawningController.templeToRockSpawned",
        "SpawningController.rockToTempleSpawned",
        "SpawningController.ziguratNormalSpawned",
        "SpawningController.ziguratRuinedSpawned",
        "SpawningController.zigzagNormalSpawned",
        "SpawningController.magnetSpawned",
        "SpawningController.idolSpawned",
        "SpawningController.invulnerabilitySpawned",
        "SpawningController.tunelStarterSpawned",
    };

    public static void Build()
    {
        BuildMaterials();
        // First, so its Awake fills the pools and sets Instance before the starter's OnEnable.
        spawningController = new GameObject("SpawningController").AddComponent<SpawningController>();
        BuildTrack(spawningController);
        BuildEnvironment();
        BuildPlayer();
        BuildApe();
        BuildGameCamera();
        swipeController = new GameObject("Swipe input").AddComponent<SwipeController>();
        swipeController.lengthOfSwipe = 0.1f;
    }

    static void BuildMaterials()
    {
        laraMaterial = NewMaterial("woman skin");
        andyMaterial = NewMaterial("man skin");
        invulnerabilityMaterial = NewMaterial("invulnerability tint");
        waterMaterial = NewMaterial("water");
        sceneMaterials = new Material[] {
            NewMaterial("temple stone"), NewMaterial("ruins"), NewMaterial("rock"), NewMaterial("wood"),
            NewMaterial("jungle"), NewMaterial("tunnel")
        };
        coinGolden = NewMaterial("gold coin");
        coinSilver = NewMaterial("silver coin");
        coinBronze = NewMaterial("bronze coin");
    }

    /* THE SEA BELOW THE TRACK AND THE LIGHT */
    static void BuildEnvironment()
    {
        // Far below any stairs can lead, within the player's 200 long ray.
        sea = Node("Sea", null, new Vector3(0f, SEA_LEVEL - 0.5f, 0f));
        sea.tag = "Sea";
        sea.layer = LayerMask.NameToLayer("Walkable");
        sea.AddComponent<BoxCollider>().size = new Vector3(1000000f, 1f, 1000000f);
        sea.AddComponent<MeshRenderer>().material = waterMaterial;

        GameObject light = Node("Directional light", null, new Vector3(0f, 20f, 0f));
        light.transform.rotation = Quaternion.Euler(50f, -30f, 0f);
        directionalLight = light.AddComponent<Light>();
        directionalLight.intensity = 0.95f;
    }

    /* THE PLAYER */
    static void BuildPlayer()
    {
        GameObject player = Node("Player", null, Vector3.zero);
        playerController = player.AddComponent<PlayerController>();
        // The values a run is reset to.
        playerController.speedOfPlayer = 0.2f;
        playerController.translateKoeficient = 1.5f;
        playerController.playerMaterials = new Material[] { laraMaterial, andyMaterial };
        playerController.invulnerabilityMaterial = invulnerabilityMaterial;

        // The body: transform.GetChild(0) and characterTransform, lifted by the jump curve. Its
        // kinematic Rigidbody and trigger capsule are bones[0] and collidersInChildren[0].
        GameObject body = Node("Body", player.transform, Vector3.zero);
        body.AddComponent<Rigidbody>().isKinematic = true;
        CapsuleCollider capsule = body.AddComponent<CapsuleCollider>();
        capsule.isTrigger = true;
        capsule.radius = 0.3f;
        capsule.height = 1.8f;
        capsule.center = new Vector3(0f, 0.9f, 0f);
        playerTrigger = body.AddComponent<PlayerTriggerScript>();
        playerTrigger.col = capsule;
        playerTrigger.playerController = playerController;
        // The animator sits with PlayerTriggerScript, which relays the clips' events.
        playerAnimator = body.AddComponent<Animator>();
        AddPlayerClips(playerAnimator);
        playerController.playerAnimator = playerAnimator;
        playerController.characterTransform = body.transform;

        // The ragdoll: bodies and colliders off while alive (PlayerController.Start).
        GameObject hips = Bone("Hips", body.transform, new Vector3(0f, 0.9f, 0f), new Vector3(0.4f, 0.3f, 0.25f));
        GameObject spine = Bone("Spine", hips.transform, new Vector3(0f, 0.35f, 0f), new Vector3(0.4f, 0.4f, 0.25f));
        Bone("Head", spine.transform, new Vector3(0f, 0.4f, 0f), new Vector3(0.25f, 0.25f, 0.25f));
        Bone("Left leg", hips.transform, new Vector3(-0.12f, -0.45f, 0f), new Vector3(0.15f, 0.8f, 0.15f));
        Bone("Right leg", hips.transform, new Vector3(0.12f, -0.45f, 0f), new Vector3(0.15f, 0.8f, 0.15f));
        playerController.hipsTransform = hips.transform;
        playerTrigger._hipsPosition = hips.transform;

        // The two characters' models (UIController shows one).
        laraCharacter = Node("Woman", body.transform, Vector3.zero);
        laraCharacter.AddComponent<MeshRenderer>().material = laraMaterial;
        andyCharacter = Node("Man", body.transform, Vector3.zero);
        andyCharacter.AddComponent<MeshRenderer>().material = andyMaterial;

        playerController.raycastingPosition = Node("Raycast point", player.transform, new Vector3(0f, 1f, 0f)).transform;
        playerController.playerShadow = Node("Shadow", player.transform, new Vector3(0f, 0.02f, 0f));
        playerController.slideDust = Particle("Slide dust", player.transform, true);
        playerController.jumpDust = Particle("Jump dust", player.transform, true);
        playerController.waterPlop = Particle("Water plop", player.transform, true);

        // The magnet's coin taker: off the body (no Rigidbody above it, so obstacles in its range
        // don't reach PlayerTriggerScript) and inactive until a magnet runs, so Start's
        // collidersInChildren leaves it out. Wide enough for the side lanes and ahead.
        playerController.magnetParticle = Particle("Magnet", player.transform, false);
        GameObject magnet = playerController.magnetParticle.gameObject;
        magnet.AddComponent<MagnetTriggerScript>();
        BoxCollider magnetRange = magnet.AddComponent<BoxCollider>();
        magnetRange.isTrigger = true;
        magnetRange.center = new Vector3(0f, 1f, 2.5f);
        magnetRange.size = new Vector3(5f, 4f, 9f);
        playerController.magnetParticleIn = Particle("Magnet in", player.transform, false);
        playerController.invulnerabilityParticleGlow = Particle("Invulnerability glow", player.transform, false);
        playerController.invulnerabilityParticlesTrail = Particle("Invulnerability trail", player.transform, false);

        // Where the ape runs behind the player.
        playerController.kingKongDistancePos = Node("Ape distance", player.transform, new Vector3(0f, 0f, -2.5f)).transform;

        Serialized(playerController);
        Serialized(playerTrigger);
    }

    static GameObject Bone(string name, Transform parent, Vector3 position, Vector3 size)
    {
        GameObject bone = Node(name, parent, position);
        bone.AddComponent<Rigidbody>();
        bone.AddComponent<BoxCollider>().size = size;
        return bone;
    }

    static ParticleSystem Particle(string name, Transform parent, bool active)
    {
        GameObject go = Node(name, parent, new Vector3(0f, 0.5f, 0f));
        ParticleSystem particle = go.AddComponent<ParticleSystem>();
        go.SetActive(active);
        return particle;
    }

    /// <summary>
    /// The clips a script leans on. The curve's sign is the ground state (PlayerController): a jump
    /// lifts the body, a slide holds it below 0. The 0.55 s jump carries the player 4.8 (0.175 a
    /// fixed step, the slow start) to 8.8 (0.32, the top speed) along the track: over an
    /// obstacle's trigger (0.6 deep) or a 2 long gap, and down again before the next obstacle
    /// point, 11 or more on.
    /// </summary>
    static void AddPlayerClips(Animator animator)
    {
        AnimationClip jump = Clip("jump", 0.55f, "JumpHeight",
            new Keyframe(0f, 0f), new Keyframe(0.09f, 0.9f), new Keyframe(0.26f, 1.3f), new Keyframe(0.42f, 0.9f), new Keyframe(0.55f, 0f));
        jump.events.Add(new AnimationEvent { time = 0f, functionName = "JumpStartedEvent" });
        jump.events.Add(new AnimationEvent { time = 0.26f, functionName = "EventEndOfMovingUp" });
        jump.events.Add(new AnimationEvent { time = 0.55f, functionName = "JumpEndedEvent" });
        animator.AddClip("jump", jump);

        AnimationClip slide = Clip("slide", 0.75f, "JumpHeight", new Keyframe(0f, -1f), new Keyframe(0.75f, -1f));
        slide.events.Add(new AnimationEvent { time = 0f, functionName = "SlideStartedEvent" });
        slide.events.Add(new AnimationEvent { time = 0.75f, functionName = "SlideEndedEvent" });
        animator.AddClip("slide", slide);

        AnimationClip burn = Clip("Burn", 1.2f, null);
        burn.events.Add(new AnimationEvent { time = 1.2f, functionName = "PlayerDieEvent" });
        animator.AddClip("Burn", burn);
    }

    internal static AnimationClip Clip(string name, float length, string parameter, params Keyframe[] keys)
    {
        AnimationClip clip = new AnimationClip();
        clip.name = name;
        clip.length = length;
        clip.curveParameter = parameter;
        clip.curve = keys;
        return clip;
    }

    /* THE APE: out of sight until the first stumble */
    static void BuildApe()
    {
        kingKong = Node("Ape", null, playerController.kingKongDistancePos.position);
        KingKongKillScript kill = kingKong.AddComponent<KingKongKillScript>();
        kill.playerController = playerController;
        kingKongAnimator = kingKong.AddComponent<Animator>();
        Node("Ape model", kingKong.transform, Vector3.zero).AddComponent<MeshRenderer>();
        kingKong.SetActive(false);
        playerController.kingKong = kingKong;
        playerController.kingKongAnimator = kingKongAnimator;
    }

    /* THE GAME CAMERA: behind and above the player; its menu animation is art */
    static void BuildGameCamera()
    {
        GameObject cameraObject = Node("Game camera", null, new Vector3(0f, 2.6f, -4.5f));
        cameraObject.transform.rotation = Quaternion.Euler(12f, 0f, 0f);
        gameCamera = cameraObject.AddComponent<Camera>();
        cameraMovement = cameraObject.AddComponent<CameraMovementScript>();
        cameraMovement.animator = cameraObject.AddComponent<Animator>();
        cameraMovement.player = playerController;
        playerController.cameraMovement = cameraMovement;
    }

    /* HELPERS */
    internal static GameObject Node(string name, Transform parent, Vector3 localPosition, float yaw = 0f)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        go.transform.localRotation = Quaternion.Euler(0f, yaw, 0f);
        return go;
    }

    internal static Material NewMaterial(string name)
    {
        Material material = new Material();
        material.name = name;
        return material;
    }

    /// <summary>
    /// Unset arrays and lists of a scene script made empty, as Unity's serializer leaves them
    /// (Instantiate does the same for copies).
    /// </summary>
    static void Serialized(MonoBehaviour script)
    {
        for (Type type = script.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (field.IsNotSerialized || (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                    || field.GetValue(script) != null)
                    continue;
                if (field.FieldType.IsArray)
                    field.SetValue(script, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    field.SetValue(script, Activator.CreateInstance(field.FieldType));
            }
        }
    }
}
