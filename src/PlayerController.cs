/*
 * Runs the player of a lane-based runner in Unity on each physics step. It moves the player
 * forward at a speed that climbs with distance run, and steers it sideways from the device
 * accelerometer toward lanes spaced around a shared middle point. It snaps the player to ground
 * found by a downward raycast and kills it when that ground lies more than 2 units below. Swipes
 * (through SwipeController's delegate), trips, deaths, revives and power-ups write the static
 * PLAYER_MOVEMENT_VAR, and FixedUpdate reads it to choose speed and behaviour. Death hands the
 * body from the animator to a ragdoll of child rigidbodies and colliders, which the revive and
 * reset methods hand back. Start must run first, because it caches the starter transforms and the
 * bone and collider arrays that every later method indexes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The code treats element 0 of the gathered Rigidbody and Collider arrays as the running body:
/// collider 0 stays on while running and rigidbody 0 is skipped by the ragdoll loops. All other
/// elements form the ragdoll that is switched on at death.
/// </summary>
public class PlayerController : MonoBehaviour {

    [Header("Player variables")]
    public static PLAYER_MOVEMENT PLAYER_MOVEMENT_VAR = PLAYER_MOVEMENT.NONE;
    /// <summary>
    /// Tinted near-black on burn, and set back to opaque white by StartRunning, RevivePLayer,
    /// ResetEverything and MovePlayerToStarterPos.
    /// </summary>
    public Material[] playerMaterials;
    /// <summary>
    /// Written by PlayerDie with the root position at the moment of death.
    /// </summary>
    public Vector3 positionBeforeDie = Vector3.zero;
    //movement
    public Animator playerAnimator;
    public GameObject playerShadow;
    public Transform raycastingPosition;
    /// <summary>
    /// Per-step forward multiplier. Each running step overwrites it from the distance table in
    /// FixedUpdate, so the 1.5 set here and on reset only lasts until the first such step.
    /// </summary>
    public float translateKoeficient = 1.5f;
    /// <summary>
    /// Set to 0.2 by ResetEverything and MovePlayerToStarterPos, and used as a factor in every
    /// forward step and distance increment.
    /// </summary>
    public float speedOfPlayer = 1f;
    /// <summary>
    /// Divisor applied to every forward step and distance increment. A trip sets it to 1.35, and
    /// the recovery coroutine walks it back to 1, so while tripped the player covers about 74% of
    /// the normal distance.
    /// </summary>
    private float _fDivideMultiplierForSpeed = 1f;
    
    /// <summary>
    /// Last accelerometer x reading, read only inside FixedUpdate to pick a lane.
    /// </summary>
    private float _fAccelerometerValue;

    /// <summary>
    /// Jump phase flags, set by SwipeUp, SwipeDown and the animation events and cleared on revive
    /// and reset.
    /// </summary>
    private bool _bMovingUp, _bMovingDown, _bFallingDown;
    //ragdoll
    public Transform characterTransform;
    /// <summary>
    /// Local height of characterTransform captured in Start. FixedUpdate adds the positive part of
    /// the animator's JumpHeight to it, and RevivePLayer restores it.
    /// </summary>
    public float starterHeight;
    /// <summary>
    /// Refilled in Start from GetComponentsInChildren, so anything assigned here beforehand is
    /// replaced.
    /// </summary>
    public Rigidbody[] bones;
    public Collider[] collidersInChildren;
    //camera
    [Header("Reference to UI camera")]
    public Camera uiCamera;
    [Header("Reference to camera movement script")]
    public CameraMovementScript cameraMovement;
    //kingKong
    [Header("KingKong")]
    public GameObject kingKong;
    public Animator kingKongAnimator;
    public Transform kingKongDistancePos;
    /// <summary>
    /// True once a second trip has triggered the kill. While it holds, the slow branch of
    /// FixedUpdate stops pinning kingKong to its anchor, and the recovery coroutine does not hide
    /// it.
    /// </summary>
    public bool kingkongKillPlayer;
    
    //refresh from tripping
    [Header("Refresh from trip time")]
    public float timeForRefreshFromStumble;
    
    //magnet
    //invulnerability
    [Header("Particles")]
    public ParticleSystem slideDust;
    public ParticleSystem jumpDust;
    public ParticleSystem waterPlop;
    public ParticleSystem magnetParticle;
    public ParticleSystem magnetParticleIn;
    /// <summary>
    /// Shown while sprinting. During the last 50 units of invulnerability the trail is hidden and
    /// the glow fades out.
    /// </summary>
    public ParticleSystem invulnerabilityParticleGlow,
        invulnerabilityParticlesTrail;
    public Material invulnerabilityMaterial;
    //state of movemnet
    public PLAYER_STATE playerState = PLAYER_STATE.NONE;
    /// <summary>
    /// Selects the world axis the lane offset is applied on and its sign. RotatePlayer and
    /// RevivePLayer change it in step with the actual rotation.
    /// </summary>
    public PLAYER_ORIENTATION playerOrientation = PLAYER_ORIENTATION.FORWARD;
    //is player forced to rotate
    public bool isInRotatePos, rotatePlayerOnColliderLeave;
    public bool rotateLeft;
    //hips transform
    public Transform hipsTransform;
    /// <summary>
    /// Set when the player falls while still inside a turn zone. RevivePLayer then moves and turns
    /// the player, and clears it.
    /// </summary>
    public bool diedAfterDidntRotate;
    /// <summary>
    /// Read only by RevivePLayer on that path, to choose a 180-degree turn or a 90-degree turn in
    /// the stored direction.
    /// </summary>
    public bool rotateleftOnRevive, rotate180degreesOnRevive;
    /// <summary>
    /// Anchor the revive places the player near. RevivePLayer and ResetEverything set it back to
    /// null.
    /// </summary>
    public Transform transformToPlaceOnRevive;
    //statick variables
    public static bool MAGNET_ON = false , MAGNET_PLAYER_ABILITY_ON = false;
    //private empty
    private Vector3 _v3StarterPlayerPosition,
        _v3StarterKinKongDistance,
        _v3CloseKingKongDistance;
    /// <summary>
    /// Starter position and rotation, and KingKong anchor offsets, captured in Start for the reset
    /// methods to restore.
    /// </summary>
    private Quaternion _qStarterPlayerRotation;
    /// <summary>
    /// Holds the running trip recovery coroutine, or null when none runs. PLayerTrip starts a new
    /// recovery only while it is null.
    /// </summary>
    private IEnumerator refreshAfterTripping;
    /// <summary>
    /// Static copy of playerAnimator, set in Start.
    /// </summary>
    public static Animator ANIM;
    /// <summary>
    /// Start-time local position of child 0, put back wherever the ragdoll may have displaced it.
    /// </summary>
    private Vector3 _v3StarterChildPosition;
    Vector3 hipsStarterPos = Vector3.zero;
    /// <summary>
    /// Tint colour restored whenever invulnerability starts, after the end-of-sprint fade has
    /// dimmed the shared material.
    /// </summary>
    private Color invulnerabiltiyStarterColor;
    /// <summary>
    /// Caches references and starter values, then puts the body into running mode: every child
    /// collider off except element 0, and every bone except element 0 kinematic and
    /// position-frozen.
    /// </summary>
    void Start() {
        hipsStarterPos = hipsTransform.localPosition;
        ANIM = playerAnimator;
        // Caps rendering at 30 frames per second. Movement runs in FixedUpdate, so this cap does
        // not change distance per physics step.
        Application.targetFrameRate = 30;
        bones = GetComponentsInChildren<Rigidbody>();
        collidersInChildren = GetComponentsInChildren<Collider>();
        foreach (Collider colli in collidersInChildren)
        {
            colli.enabled = false;
        }
        // Starts at 1 so the root rigidbody keeps its own settings while the ragdoll bones are
        // frozen.
        for (int i = 1; i < bones.Length; i++)
        {
            bones[i].isKinematic = true;
            bones[i].constraints = RigidbodyConstraints.FreezePosition;
        }
        // Turned back on after the loop above disabled every collider, so only the running
        // collider is active.
        collidersInChildren[0].enabled = true;
        //transfoms
        _v3StarterPlayerPosition = transform.position;
        _qStarterPlayerRotation = transform.rotation;
        _v3StarterKinKongDistance = kingKongDistancePos.localPosition;
        _v3CloseKingKongDistance = new Vector3(_v3StarterKinKongDistance.x, _v3StarterKinKongDistance.y, -0.06f);
        starterHeight = characterTransform.localPosition.y;
        _v3StarterChildPosition = transform.GetChild(0).transform.localPosition;
        // Creates the base invulnerability tint and writes it to the shared material at once, so
        // the first sprint does not start from a faded tint.
        invulnerabiltiyStarterColor = new Color32(27, 116, 120, 45);
        invulnerabilityMaterial.SetColor("_TintColor", invulnerabiltiyStarterColor);
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a disabled player from reacting to
    /// swipes.
    /// </summary>
    private void OnEnable() {
        SwipeController.FINGER_SWIPE_DELEGATE += SwipeManager;
    }

    private void OnDisable() {
        SwipeController.FINGER_SWIPE_DELEGATE -= SwipeManager;
    }

    /// <summary>
    /// Runs once per physics step. It derives the jump or slide state, then in any running state
    /// moves forward, drains power-up distances, steers toward the lane and follows or dies from
    /// the terrain. Running, sprinting and burned use the first branch, tripped and slow run the
    /// second, and any other state only updates height and shadow.
    /// </summary>
    private void FixedUpdate() {
        // JumpHeight from the animator encodes the vertical phase: 0 on the ground, positive in a
        // jump, negative in a slide. Only the positive part is added to starterHeight below, so a
        // slide never sinks the model.
        if (playerAnimator.GetFloat("JumpHeight") == 0) {
            playerState = PLAYER_STATE.NONE;
            if (PLAYER_MOVEMENT_VAR != PLAYER_MOVEMENT.DEAD) {
                playerShadow.SetActive(true);
            } else {
                playerShadow.SetActive(false);
            }
        } else if (playerAnimator.GetFloat("JumpHeight") > 0) {
            playerState = PLAYER_STATE.JUMPING;
            playerShadow.SetActive(false);
        } else {
            playerState = PLAYER_STATE.SLIDING;
            playerShadow.SetActive(false);
        }
        //change Height according to current jump/slide height
        characterTransform.localPosition = new Vector3(characterTransform.localPosition.x, Mathf.Max(0, playerAnimator.GetFloat("JumpHeight")) + starterHeight,
            characterTransform.localPosition.z);
        // Worked step while running with divider 1, table value 1.18 and speedOfPlayer 0.2: 1 × 1
        // × 1.18 × 0.2 = 0.236 units forward and the same amount added to distanceRun.
        if (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.RUNNING ||
            PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.SPRINTING || 
            PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.BURNED) {
            if (PLAYER_MOVEMENT_VAR != PLAYER_MOVEMENT.BURNED) {
                // Sprinting multiplies the step by 1.35, so the example above becomes about 0.319
                // units.
                transform.Translate(
                    Vector3.forward / _fDivideMultiplierForSpeed * 
                    (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.SPRINTING ? 1.35f : 1)
                    * translateKoeficient * speedOfPlayer);
            } else {
                // A burned player keeps moving at 0.8 of the base step.
                transform.Translate(
                    Vector3.forward / _fDivideMultiplierForSpeed * 
                    0.8f
                    * translateKoeficient * speedOfPlayer);
            }
            // The distance increment only checks for sprinting, so for BURNED it counts a factor
            // of 1 while the body moves at 0.8.
            UIController.Instance.distanceRun += 1 / _fDivideMultiplierForSpeed * 
                (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.SPRINTING ? 1.35f : 1)
                * translateKoeficient * speedOfPlayer;
            // The thresholds are tested from the highest down and the first match wins. For
            // example, distanceRun 1200 fails every test above 1000 and gets 1.35, and anything at
            // or below 250 gets 1.18.
            if (UIController.Instance.distanceRun > 5000) {
                translateKoeficient = 1.6f;
            } else if (UIController.Instance.distanceRun > 4000) {
                translateKoeficient = 1.55f;
            } else if (UIController.Instance.distanceRun > 3000) {
                translateKoeficient = 1.51f;
            } else if (UIController.Instance.distanceRun > 2500) {
                translateKoeficient = 1.47f;
            } else if (UIController.Instance.distanceRun > 2000) {
                translateKoeficient = 1.42f;
            } else if (UIController.Instance.distanceRun > 1500) {
                translateKoeficient = 1.38f;
            } else if (UIController.Instance.distanceRun > 1000) {
                translateKoeficient = 1.35f;              
            } else if (UIController.Instance.distanceRun > 750) {
                translateKoeficient = 1.3f;
            } else if (UIController.Instance.distanceRun > 500) {
                translateKoeficient = 1.25f;
            } else if (UIController.Instance.distanceRun > 250) {
                translateKoeficient = 1.2f;
            } else {
                translateKoeficient = 1.18f;
            }
            // The same factor drives the run animation speed, so the stride keeps pace with the
            // movement.
            playerAnimator.SetFloat("RunningSpeed", translateKoeficient);
            //check if sprinting and update distance left
            if (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.SPRINTING) {
                // Sprint distance drains only when invulnerability is not the active player
                // ability. It drains with factor 1.5, faster than distance accumulates. With table
                // value 1.35, speedOfPlayer 0.2 and divider 1, that is 0.405 per step, so a
                // 500-unit headstart lasts about 1235 steps.
                if (!GameController.PLAYER_ABILITY_ACTIVE || 
                    GameController.PLAYER_ABILITY != PlayerAbility.Invulnerability) {
                    GameController.DISTANCE_WITH_INVULNERABILITY -= 1 / _fDivideMultiplierForSpeed *
                        1.5f
                        * translateKoeficient * speedOfPlayer;
                    // At 1 unit or less, DisableInvulnerability(false) sets the state back to
                    // RUNNING, re-triggers the run animation if grounded and hides the roads.
                    if (GameController.DISTANCE_WITH_INVULNERABILITY <= 1) {
                        DisableInvulnerability(false);
                    } else if (GameController.DISTANCE_WITH_INVULNERABILITY <= 50) {
                        invulnerabilityParticlesTrail.gameObject.SetActive(false);
                        invulnerabilityParticleGlow.startColor = new Color(1f, 0.55f, 0.12f, 0.5f * (GameController.DISTANCE_WITH_INVULNERABILITY / 50f));
                        invulnerabilityMaterial.SetColor("_TintColor", new Color(.5f, .2f, 0,0.15f* (GameController.DISTANCE_WITH_INVULNERABILITY / 50f)));
                        //end of pup
                    }
                }

            }//end of sprinting
            // Magnet distance drains at the same rate as distance is counted, unless the magnet is
            // the active player ability. At 0 or less, DisableMagnet(true) clears the flag and
            // refills the counter.
            if (MAGNET_ON) {
                if (!GameController.PLAYER_ABILITY_ACTIVE || 
                    GameController.PLAYER_ABILITY != PlayerAbility.Magnet) {
                    GameController.DISTANCE_WITH_MAGNET -= 1 / _fDivideMultiplierForSpeed *
                        (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.SPRINTING ? 1.35f : 1)
                        * translateKoeficient * speedOfPlayer;
                    if (GameController.DISTANCE_WITH_MAGNET <= 0) {
                        DisableMagnet(true);
                    }
                }
            }//acelerometer
            // Tilt maps to lanes −2 to 2. The gaps (−0.15 to −0.13, −0.08 to −0.07, 0.07 to 0.08,
            // 0.13 to 0.15) match no branch and keep the previous lane, so a tilt sitting on a
            // boundary does not flip lanes back and forth. For example, x = −0.10 gives −1 and x =
            // −0.14 leaves the lane as it was.
            _fAccelerometerValue = Input.acceleration.x;
            if (_fAccelerometerValue <= -0.15f) {
                GameController.PLAYER_POSITION_ON_LINE = -2;
            } else if (_fAccelerometerValue > -0.13f && _fAccelerometerValue <= -0.08f) {
                GameController.PLAYER_POSITION_ON_LINE = -1;
            } else if (_fAccelerometerValue > -0.07f && _fAccelerometerValue < 0.07f) {
                GameController.PLAYER_POSITION_ON_LINE = 0;
            } else if (_fAccelerometerValue < 0.13f && _fAccelerometerValue >= 0.08f) {
                GameController.PLAYER_POSITION_ON_LINE = 1;
            } else if (_fAccelerometerValue >= 0.15f) {
                GameController.PLAYER_POSITION_ON_LINE = 2;
            }
            //transform bocny posun
            if (playerOrientation == PLAYER_ORIENTATION.FORWARD) {
                transform.position = Vector3.Lerp(transform.position, new Vector3(GameController.PLAYER_POSITION_OF_MIDDLE.x + 3 * 0.1f * GameController.PLAYER_POSITION_ON_LINE, transform.position.y,
                    transform.position.z), Time.deltaTime * 5);
            } else if (playerOrientation == PLAYER_ORIENTATION.BACKWARD) {
                transform.position = Vector3.Lerp(transform.position, new Vector3(GameController.PLAYER_POSITION_OF_MIDDLE.x - 3 * 0.1f * GameController.PLAYER_POSITION_ON_LINE, transform.position.y,
                    transform.position.z), Time.deltaTime * 5);
            } else if (playerOrientation == PLAYER_ORIENTATION.LEFT) {
                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.position.y,
                    GameController.PLAYER_POSITION_OF_MIDDLE.z + 3 * 0.1f * GameController.PLAYER_POSITION_ON_LINE), Time.deltaTime * 5);
            } else if (playerOrientation == PLAYER_ORIENTATION.RIGHT) {
                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.position.y,
                    GameController.PLAYER_POSITION_OF_MIDDLE.z - 3 * 0.1f * GameController.PLAYER_POSITION_ON_LINE), Time.deltaTime * 5);
            }
            //raycast terrain

            RaycastHit hit;

            // Casts 200 units down from raycastingPosition, against the Walkable layer only. If
            // nothing is hit, the height is left as it is.
            if (Physics.Raycast(raycastingPosition.position, Vector3.down, out hit, 200,
                1 << LayerMask.NameToLayer("Walkable"))) {
                // A drop of more than 2 units kills the player only while RUNNING or BURNED. While
                // sprinting, the else branch snaps the player onto whatever Walkable surface was
                // hit, however far down.
                if (transform.position.y - hit.point.y > 2 &&
                    (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.RUNNING || PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.BURNED)) {
                    print("z tade skapal?");
                    // A jumping player is not killed over a gap. While JumpHeight stays positive,
                    // playerState is JUMPING and the drop is ignored.
                    if (playerState != PLAYER_STATE.JUMPING) {
                        // Falling inside a turn zone is recorded so that RevivePLayer can place
                        // and rotate the player onto the new direction.
                        if (isInRotatePos) {
                            diedAfterDidntRotate = true;
                        }
                        PlayerDie();
                        // The tag of the hit collider decides the extra water splash effects and
                        // the water-fall objective, after PlayerDie has already switched to the
                        // ragdoll.
                        if (hit.collider.tag == "Sea") {
                            waterPlop.Play();
                            ObjectivesController.Instance.AddValue(ObjectiveType.FALL_INTO_THE_WATER, 1);
                            AudioControllerScript.Instance.PlayWaterSplash();
                        }
                    }
                } else {
                    transform.position = new Vector3(transform.position.x, hit.point.y, transform.position.z);
                }
            }
        } else if (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.TRIPPED ||
            PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.SLOW_RUN) {
            transform.Translate(
                    Vector3.forward / _fDivideMultiplierForSpeed *
                    translateKoeficient *
                    speedOfPlayer
                );
            UIController.Instance.distanceRun += 1 / _fDivideMultiplierForSpeed *
                translateKoeficient
                * speedOfPlayer;
            if (MAGNET_ON) {
                if (!GameController.PLAYER_ABILITY_ACTIVE ||
                    GameController.PLAYER_ABILITY != PlayerAbility.Magnet) {
                    GameController.DISTANCE_WITH_MAGNET -= 1 / _fDivideMultiplierForSpeed *
                        translateKoeficient
                        * speedOfPlayer;
                    if (GameController.DISTANCE_WITH_MAGNET <= 0) {
                        DisableMagnet(true);
                    }
                }
            }

            //transform bocny posun
            if (playerOrientation == PLAYER_ORIENTATION.FORWARD) {
                transform.position = Vector3.Lerp(transform.position, new Vector3(GameController.PLAYER_POSITION_OF_MIDDLE.x + 3 * 0.1f * GameController.PLAYER_POSITION_ON_LINE, transform.position.y,
                    transform.position.z), Time.deltaTime * 5);
            } else if (playerOrientation == PLAYER_ORIENTATION.BACKWARD) {
                transform.position = Vector3.Lerp(transform.position, new Vector3(GameController.PLAYER_POSITION_OF_MIDDLE.x - 3 * 0.1f * GameController.PLAYER_POSITION_ON_LINE, transform.position.y,
                    transform.position.z), Time.deltaTime * 5);
            } else if (playerOrientation == PLAYER_ORIENTATION.LEFT) {
                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.position.y,
                    GameController.PLAYER_POSITION_OF_MIDDLE.z + 3 * 0.1f * GameController.PLAYER_POSITION_ON_LINE), Time.deltaTime * 5);
            } else if (playerOrientation == PLAYER_ORIENTATION.RIGHT) {
                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.position.y,
                    GameController.PLAYER_POSITION_OF_MIDDLE.z - 3 * 0.1f * GameController.PLAYER_POSITION_ON_LINE), Time.deltaTime * 5);
            }
            //kingkong move too
            if (!kingkongKillPlayer) {
                kingKong.transform.position = kingKongDistancePos.position;
                kingKong.transform.rotation = kingKongDistancePos.rotation;
            }
            // While TRIPPED, tilt is ignored, so the ±2 or ±4 lane set by the side swipe that
            // caused the trip holds until the state becomes SLOW_RUN.
            if (PLAYER_MOVEMENT_VAR != PLAYER_MOVEMENT.TRIPPED) {
                _fAccelerometerValue = Input.acceleration.x;
                if (_fAccelerometerValue <= -0.15f) {
                    GameController.PLAYER_POSITION_ON_LINE = -2;
                } else if (_fAccelerometerValue > -0.13f && _fAccelerometerValue <= -0.08f) {
                    GameController.PLAYER_POSITION_ON_LINE = -1;
                } else if (_fAccelerometerValue > -0.07f && _fAccelerometerValue < 0.07f) {
                    GameController.PLAYER_POSITION_ON_LINE = 0;
                } else if (_fAccelerometerValue < 0.13f && _fAccelerometerValue >= 0.08f) {
                    GameController.PLAYER_POSITION_ON_LINE = 1;
                } else if (_fAccelerometerValue >= 0.15f) {
                    GameController.PLAYER_POSITION_ON_LINE = 2;
                }
            }
            //raycast terrain

            RaycastHit hit;

            if (Physics.Raycast(raycastingPosition.position, Vector3.down, out hit, 200,
                1 << LayerMask.NameToLayer("Walkable"))) {
                // Unlike the first branch, there is no movement-state condition here: a drop of
                // more than 2 units kills in both tripped and slow run.
                if (transform.position.y - hit.point.y > 2) {
                    print("z tade skapal?");
                    if (playerState != PLAYER_STATE.JUMPING) {
                        if (isInRotatePos) {
                            diedAfterDidntRotate = true;
                        }
                        PlayerDie();
                        if (hit.collider.tag == "Sea") {
                            waterPlop.Play();
                            AudioControllerScript.Instance.PlayWaterSplash();
                            ObjectivesController.Instance.AddValue(ObjectiveType.FALL_INTO_THE_WATER, 1);
                        }
                    }
                } else {
                    transform.position = new Vector3(transform.position.x, hit.point.y,
                        transform.position.z);
                }
            }
        }//end of tripped or slowrun

    }



    /// <summary>
    /// Returns true and turns the player when a sprint is on, or when a side swipe queued a turn. A
    /// sprint turns at once in the direction given by the caller, with no swipe; a queued turn uses
    /// the direction of the swipe. On false, rotatedLeft is false and nothing changes.
    /// </summary>
    public bool RotatePlayer(Vector3 rotateVector, bool left, out bool rotatedLeft) {
        if (rotatePlayerOnColliderLeave || PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.SPRINTING) {
            if (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.SPRINTING) {
                transform.Rotate(rotateVector * (left ? -1 : 1));
                rotateLeft = left;
            } else {
                transform.Rotate(rotateVector * (rotateLeft ? -1 : 1));
            }
            //position update
            GameController.PLAYER_POSITION_OF_MIDDLE = SpawningController.Instance.currentSpawnPlatform.endOfPlatformPosition[0].position;
            rotatePlayerOnColliderLeave = false;
            isInRotatePos = false;
            CameraMovementScript.ROTAION_STARTED = true;
            rotatedLeft = rotateLeft;
            //zistit akou otocku to ma dat
            if (rotateLeft) {
                switch (playerOrientation) {
                    case PLAYER_ORIENTATION.LEFT:
                        playerOrientation = PLAYER_ORIENTATION.BACKWARD;
                        break;
                    case PLAYER_ORIENTATION.RIGHT:
                        playerOrientation = PLAYER_ORIENTATION.FORWARD;
                        break;
                    case PLAYER_ORIENTATION.FORWARD:
                        playerOrientation = PLAYER_ORIENTATION.LEFT;
                        break;
                    case PLAYER_ORIENTATION.BACKWARD:
                        playerOrientation = PLAYER_ORIENTATION.RIGHT;
                        break;
                }
            } else {
                switch (playerOrientation) {
                    case PLAYER_ORIENTATION.LEFT:
                        playerOrientation = PLAYER_ORIENTATION.FORWARD;
                        break;
                    case PLAYER_ORIENTATION.RIGHT:
                        playerOrientation = PLAYER_ORIENTATION.BACKWARD;
                        break;
                    case PLAYER_ORIENTATION.FORWARD:
                        playerOrientation = PLAYER_ORIENTATION.RIGHT;
                        break;
                    case PLAYER_ORIENTATION.BACKWARD:
                        playerOrientation = PLAYER_ORIENTATION.LEFT;
                        break;
                }
            }

            return true;
        } else {
            rotatedLeft = false;
            return false;
        }

    }

    /// <summary>
    /// Starts a run from the menu. Initial values are white materials and run speed 1.18, the
    /// lowest table value. A headstart becomes 500 units of sprint. Without one, the run begins
    /// with a trip: since the state is already RUNNING, that sets the 1.35 divider, shows KingKong
    /// and starts recovery.
    /// </summary>
    public void StartRunning() {
        print("startRunnning");
        PLAYER_MOVEMENT_VAR = PLAYER_MOVEMENT.RUNNING;
        playerState = PLAYER_STATE.NONE;
        for (int i = 0; i < playerMaterials.Length; i++) {
            playerMaterials[i].color = new Color(1f, 1f, 1f, 1f);
        }
        playerAnimator.SetFloat("RunningSpeed", 1.18f);
        print("asdsdfffffffffffffffffffffffff " + GameController.HEADSTART_AVAILABLE);
        if (GameController.HEADSTART_AVAILABLE) {
            GameController.HEADSTART_AVAILABLE = false;
            UIController.Instance.UseHeadStart();
            ActivateInvulnerability(500);
        } else {
            PLayerTrip();
            playerAnimator.SetTrigger("run");
        }
    }

    /// <summary>
    /// Does nothing if the player is dead or sprinting. Otherwise it darkens the materials and sets
    /// BURNED. FixedUpdate keeps a burned player moving at 0.8 speed, SwipeManager ignores swipes,
    /// and a drop of more than 2 units still kills.
    /// </summary>
    public void PLayerBurn() {
        if (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.DEAD) {
            print("player is already dead");
            return;
        }
        print("played burn");
        if (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.SPRINTING) {
            print("ale ta chamrad nevie zdochnut");
            return;
        }

        for (int i = 0; i < playerMaterials.Length; i++) {
            playerMaterials[i].color = new Color(0.1f, 0.1f, 0.1f, 1f);
        }
        AudioControllerScript.Instance.PlayBurn();
        playerAnimator.SetTrigger("Burn");
        
        PLAYER_MOVEMENT_VAR = PLAYER_MOVEMENT.BURNED;
    }

    /// <summary>
    /// Adds the death effect before the common death: a burn darkens the materials and throws each
    /// bone up and forward with a random sideways impulse, and other deaths shake the camera. The
    /// same dead and sprint guards as PlayerDie apply, so a sprinting player is left unchanged.
    /// </summary>
    public void PlayerDie(bool burn) {
        if (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.DEAD) {
            print("player is already dead");
            return;
        }
        print("played burn");
        if (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.SPRINTING) {
            print("ale ta chamrad nevie zdochnut");
            return;
        }
        if (burn) {
            for (int i = 0; i < playerMaterials.Length; i++) {
                playerMaterials[i].color = new Color(0.1f, 0.1f, 0.1f, 1f);
            }
            // On a burn, each bone receives this impulse and then PlayerDie's forward impulse of
            // 0.3.
            for (int j = 1; j < bones.Length; j++) {
                bones[j].isKinematic = false;
                bones[j].constraints = RigidbodyConstraints.None;
                bones[j].AddForce((
                    transform.forward * 0.2f +
                    transform.up * 0.6f +
                    transform.right * Random.Range(-1f, 1f) * 0.5f), ForceMode.Impulse);
            }
            playerAnimator.SetTrigger("Burn");
            AudioControllerScript.Instance.PlayBurn();
        } else {
            cameraMovement.BigCameraShake();
        }

        PlayerDie();
    }

    /// <summary>
    /// Switches to the ragdoll and routes to a tutorial restart, an automatic revive, the revive
    /// screen or the off screen. It returns early when already DEAD or sprinting, so repeated calls
    /// in the same fall are ignored and invulnerability blocks every death path.
    /// </summary>
    public void PlayerDie() {
        if (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.DEAD) {
            print("player is already dead");
            return;
        }
        print("played died");
        if (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.SPRINTING) {
            print("ale ta chamrad nevie zdochnut");
            return;
        }
        // DEAD is set before anything else, so any call that arrives during the steps below hits
        // the guard at the top and returns.
        PLAYER_MOVEMENT_VAR = PLAYER_MOVEMENT.DEAD;
        positionBeforeDie = transform.position;
        if (MAGNET_ON) {
            ObjectivesController.Instance.AddValue(ObjectiveType.DIE_WITH_MAGNET, 1);
        }
        // Bones from index 1 are unfrozen and pushed forward with an impulse of 0.3, so the body
        // tumbles along the run direction.
        for (int j = 1; j < bones.Length; j++) {
            bones[j].isKinematic = false;
            bones[j].constraints = RigidbodyConstraints.None;
            bones[j].AddForce(transform.forward * 0.3f, ForceMode.Impulse);
        }
        // Swaps the single running collider for the ragdoll colliders.
        foreach (Collider collid in collidersInChildren) {
            collid.enabled = true;
        }
        collidersInChildren[0].enabled = false;
        // With the animator off, it no longer writes bone transforms, so the physics simulation
        // controls the pose.
        playerAnimator.enabled = false;
        // Before tutorial stage 12, a death shows the fail message and restarts the tutorial run
        // from the starting point after 1 second.
        if (UIController.Instance.tutorialOn && UIController.Instance.tutorialStage < 12) {
            //tu iba ho pusti vedla do tutoriala a tutorial sa dokonci odznova
            UIController.Instance.TutorialFailMessage();
            StartCoroutine(ReviveInTutorial());
        } else {
            UIController.Instance.tutorialOn = false;
            UIController.Instance.tutorialStage = 0;
            // The Immortality ability, or else a bought resurrection (spent here), revives after
            // 1 s. Otherwise the revive screen is offered while REVIVE_COUNT is at most 5, and
            // after that the player gets the off screen.
            if (GameController.PLAYER_ABILITY_ACTIVE && GameController.PLAYER_ABILITY == PlayerAbility.Immortality) {
                StartCoroutine(ReviveAfterDelay());
            } else if (UIController.Instance.ressurecionBoughtIcon.activeSelf) {
                UIController.Instance.UseRessurection();
                StartCoroutine(ReviveAfterDelay());
            } else if (GameController.REVIVE_COUNT <= 5) {
                UIController.Instance.ReviveScreenIn(false);
            } else {
                UIController.Instance.ReviveScreenOff();
            }
            // These run at once, before the 1-second revive coroutine fires, so a revived player
            // comes back without a magnet and with an empty coin bar.
            DisableMagnet(true);
            CoinBarController.Instance.ResetBar();
            CoinBarController.Instance.TurnOffCurrentAbility();
        }
    }

    /// <summary>
    /// Waits 1 second while the ragdoll is visible, zeroes the distance and sends the player back
    /// to the start already running.
    /// </summary>
    IEnumerator ReviveInTutorial() {
        yield return new WaitForSeconds(1);
        UIController.Instance.distanceRun = 0f;
        MovePlayerToStarterPos(true);
    }

    /// <summary>
    /// Gives the ragdoll 1 second before RevivePLayer restores the player in place.
    /// </summary>
    IEnumerator ReviveAfterDelay() {
        yield return new WaitForSeconds(1);
        RevivePLayer();
    }
    /// <summary>
    /// A trip while already TRIPPED or SLOW_RUN is a second hit: it shakes the camera and starts
    /// the KingKong kill, only once, guarded by kingkongKillPlayer. A first trip from any state
    /// other than those, sprint or burned slows the player with divider 1.35, puts KingKong back on
    /// its starting anchor and starts recovery unless one is already running.
    /// </summary>
    public void PLayerTrip() {
        print("played tripped " + PLAYER_MOVEMENT_VAR);
        if (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.SLOW_RUN ||
            PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.TRIPPED) {
            //kingkong bol prave ulohou
            cameraMovement.SmallCameraShake();
            if (!kingkongKillPlayer) {
                kingKong.GetComponent<KingKongKillScript>().KillPlayer();
                kingKongAnimator.SetTrigger("JumpKill");
                kingkongKillPlayer = true;
            }
            AudioControllerScript.Instance.PlayDamage();
            playerAnimator.SetTrigger("stumble");
            ObjectivesController.Instance.distanceWithoutTrip = UIController.Instance.distanceRun;
        } else if (PLAYER_MOVEMENT_VAR != PLAYER_MOVEMENT.SPRINTING && PLAYER_MOVEMENT_VAR != PLAYER_MOVEMENT.BURNED) {
            _fDivideMultiplierForSpeed = 1.35f;
            PLAYER_MOVEMENT_VAR = PLAYER_MOVEMENT.TRIPPED;
            playerAnimator.SetTrigger("stumble");
            playerState = PLAYER_STATE.NONE;
            AudioControllerScript.Instance.PlayDamage();
            kingKongDistancePos.localPosition = _v3StarterKinKongDistance;
            kingkongKillPlayer = false;
            kingKong.SetActive(true);
            ObjectivesController.Instance.AddValue(ObjectiveType.CLOSE_UPS, 1);
            ObjectivesController.Instance.distanceWithoutTrip = UIController.Instance.distanceRun;
            if (refreshAfterTripping == null) {
                refreshAfterTripping = RefreshAfterTrippingCoroutine();
                StartCoroutine(refreshAfterTripping);
            }
        }
    }

    /// <summary>
    /// Ignores input while dead, not started, burned, falling or paused at time scale 0. Side
    /// swipes are also ignored while sprinting, because their branches require a state other than
    /// SPRINTING and the later branches only match up and down.
    /// </summary>
    public void SwipeManager(SWIPE swipe) {
        if (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.DEAD ||
            PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.NONE ||
            PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.BURNED ||
            PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.FALLING ||
            Time.timeScale == 0) {
            return;
        }
        if (swipe == SWIPE.LEFT && PLAYER_MOVEMENT_VAR != PLAYER_MOVEMENT.SPRINTING) {
            rotateLeft = true;
            // Inside a turn zone, a side swipe only records the direction for RotatePlayer.
            // Anywhere else it counts as a trip and pushes the player toward the outer lane on
            // that side.
            if (isInRotatePos) {
                rotatePlayerOnColliderLeave = true;
            } else {
                PLayerTrip();
                // Lanes reach ±4 on wooden sections, and ±2 elsewhere. PLayerTrip runs first, so
                // the slowdown applies before the lane changes.
                if (!GameController.IS_ON_WOODEN) {
                    GameController.PLAYER_POSITION_ON_LINE = -2;
                } else {
                    GameController.PLAYER_POSITION_ON_LINE = -4;
                }

            }

        } else if (swipe == SWIPE.RIGHT && PLAYER_MOVEMENT_VAR != PLAYER_MOVEMENT.SPRINTING) {
            rotateLeft = false;
            if (isInRotatePos) {
                rotatePlayerOnColliderLeave = true;
            } else {
                PLayerTrip();
                if (!GameController.IS_ON_WOODEN) {
                    GameController.PLAYER_POSITION_ON_LINE = 2;
                } else {
                    GameController.PLAYER_POSITION_ON_LINE = 4;
                }

            }

        } else if (swipe == SWIPE.UP) {
            SwipeUp();
        } else if (swipe == SWIPE.DOWN) {
            SwipeDown();
        }
    }

    /// <summary>
    /// Jumps only while JumpHeight is below 0.2: on the ground, while sliding (negative values), or
    /// very early in a jump. Resetting the other triggers stops a queued run, sprint or slide from
    /// firing after the jump.
    /// </summary>
    private void SwipeUp() {
        print("swipe up " + playerState);
        
        if (playerAnimator.GetFloat("JumpHeight") < 0.2f) {
            playerState = PLAYER_STATE.JUMPING;
            
            _bMovingUp = true;
            _bMovingDown = false;
            playerAnimator.ResetTrigger("run");
            playerAnimator.ResetTrigger("sprint");
            playerAnimator.ResetTrigger("slide");
            playerAnimator.SetTrigger("jump");
            AudioControllerScript.Instance.PlayJump();
            print("swipe up  " + playerAnimator.GetFloat("RunningSpeed"));
        }
    }

    /// <summary>
    /// A slide is allowed at any height. Mid-jump it turns an upward phase into a downward one, and
    /// the slide trigger cancels a queued jump.
    /// </summary>
    private void SwipeDown() {
        if (_bMovingUp) {
            _bMovingDown = true;
            _bMovingUp = false;
        }
        slideDust.Play();
        playerAnimator.ResetTrigger("run");
        playerAnimator.ResetTrigger("sprint");
        playerAnimator.ResetTrigger("jump");
        playerAnimator.SetTrigger("slide");
        AudioControllerScript.Instance.PlaySlide();
    }

    //pri restarte hry, ked sa playerovi vratia vsetky skakacky a tak.
    //najskor musi byt dezaktivovany ragdoll, nastavene kolajdre,
    //prepnut na animator a spustit idle na konci
    public void PutPlayerToIdle() {
        // This turns the animator on and puts every bone, including element 0, into kinematic mode
        // with no constraints and zero velocity. RevivePLayer does something different: it freezes
        // the positions of bones from index 1.
        playerAnimator.enabled = true;
        foreach (Collider colli in collidersInChildren) {
            colli.enabled = false;
        }
        foreach (Rigidbody bone in bones) {
            bone.isKinematic = true;
            bone.constraints = RigidbodyConstraints.None;
            bone.velocity = Vector3.zero;
        }
        hipsTransform.localPosition = hipsStarterPos;
        transform.GetChild(0).localPosition = _v3StarterChildPosition;
        playerAnimator.ResetTrigger("run");
        playerAnimator.ResetTrigger("sprint");
        playerAnimator.ResetTrigger("jump");
        playerAnimator.ResetTrigger("slide");
        playerAnimator.ResetTrigger("idle");
        playerAnimator.ResetTrigger("Burn");
        playerAnimator.SetTrigger("idle");

        // With lane 0 the offset is zero, so the root is placed exactly on the middle axis that
        // matches its orientation.
        GameController.PLAYER_POSITION_ON_LINE = 0;
        if (playerOrientation == PLAYER_ORIENTATION.FORWARD) {
            transform.position = new Vector3(GameController.PLAYER_POSITION_OF_MIDDLE.x + 3 * 0.1f * GameController.PLAYER_POSITION_ON_LINE, transform.position.y,
                    transform.position.z);
        } else if (playerOrientation == PLAYER_ORIENTATION.BACKWARD) {
            transform.position = new Vector3(GameController.PLAYER_POSITION_OF_MIDDLE.x - 3 * 0.1f * GameController.PLAYER_POSITION_ON_LINE, transform.position.y,
                transform.position.z);
        } else if (playerOrientation == PLAYER_ORIENTATION.LEFT) {
            transform.position = new Vector3(transform.position.x, transform.position.y,
                GameController.PLAYER_POSITION_OF_MIDDLE.z + 3 * 0.1f * GameController.PLAYER_POSITION_ON_LINE);
        } else if (playerOrientation == PLAYER_ORIENTATION.RIGHT) {
            transform.position = new Vector3(transform.position.x, transform.position.y, GameController.PLAYER_POSITION_OF_MIDDLE.z - 3 * 0.1f * GameController.PLAYER_POSITION_ON_LINE);
        }
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
    }

    //tu sa uz hrac dozivuje
    //musi byt deaktivovany ragdoll, nasetovane kolajdre
    //nakonci napojit animator a spustit run
    //odlisit co sa da pri tripe a bez tripu
    public void RevivePLayer() {
        // Stops every coroutine on this component, including trip recovery and pending revive
        // timers. refreshAfterTripping is therefore cleared below, so the next trip can start a
        // new recovery. ActivateInvulnerability(40) at the end resets a divider that a stopped
        // recovery left above 1.
        StopAllCoroutines();
        PLAYER_MOVEMENT_VAR = PLAYER_MOVEMENT.RUNNING;
        playerState = PLAYER_STATE.NONE;
        GameController.PLAYER_POSITION_ON_LINE = 0;
        for (int i = 1; i < bones.Length; i++) {
            bones[i].isKinematic = true;
            bones[i].constraints = RigidbodyConstraints.FreezePosition;
        }
        foreach (Collider collid in collidersInChildren) {
            collid.enabled = false;
        }
        ObjectivesController.Instance.AddValue(ObjectiveType.USE_REVIVE, 1);
        ObjectivesController.Instance.distanceWithoutRevive = UIController.Instance.distanceRun;
        ObjectivesController.Instance.reviveUsed++;
        refreshAfterTripping = null;
        _bMovingDown = false;
        _bMovingUp = false;
        // After all colliders are off, only the running collider returns, which reverses the
        // collider swap in PlayerDie.
        collidersInChildren[0].enabled = true;
        playerAnimator.enabled = true;
        playerAnimator.ResetTrigger("Burn");
        playerAnimator.SetTrigger("run");
        kingKong.SetActive(false);
        print("ozivuj tune");
        transform.GetChild(0).localPosition = _v3StarterChildPosition;
        hipsTransform.localPosition = hipsStarterPos;
        characterTransform.localPosition = new Vector3(characterTransform.localPosition.x, starterHeight,
            characterTransform.localPosition.z);
        print("asdasdafafafafa " + characterTransform.GetComponent<CapsuleCollider>().enabled);
        for (int i = 0; i < playerMaterials.Length; i++) {
            playerMaterials[i].color = new Color(1f, 1f, 1f, 1f);
        }
        // For a death inside a turn zone, the player is placed where the anchor would be if it sat
        // 2 units further along its local z. The anchor is moved there and read, then its local
        // position is restored. After that the player is turned onto the new direction, with the
        // same lane re-centring as RotatePlayer.
        if (diedAfterDidntRotate) {
            //outline kde sa boddla umiestnuje na 2m dozadu od rotacneho pruhu, aby
            //nezacyklil. rotacia podla toho, ci sa tuna presunula zo straneho pruhu
            //alebo uplne z hlavneho pruhu
            print("ozivuj abo az tuna");
            if (transformToPlaceOnRevive != null) {
                Vector3 localPos = new Vector3(transformToPlaceOnRevive.localPosition.x,
                    transformToPlaceOnRevive.localPosition.y, transformToPlaceOnRevive.localPosition.z);
                transformToPlaceOnRevive.localPosition = new Vector3(transformToPlaceOnRevive.localPosition.x,
                    transformToPlaceOnRevive.localPosition.y, transformToPlaceOnRevive.localPosition.z + 2);
                transform.position = transformToPlaceOnRevive.position;
                transformToPlaceOnRevive.localPosition = localPos;
            }
            // A 180-degree turn flips the orientation to its opposite, for example Forward to
            // Backward, so the lane offset changes sign along the same axis.
            if (rotate180degreesOnRevive) {
                print("ci tuna az ozivim");
                Vector3 oneEightyDegrees = new Vector3(0, 180f, 0);
                transform.Rotate(oneEightyDegrees);
                //position update
                GameController.PLAYER_POSITION_OF_MIDDLE = SpawningController.Instance.currentSpawnPlatform.endOfPlatformPosition[0].position;
                rotatePlayerOnColliderLeave = false;
                isInRotatePos = false;
                CameraMovementScript.ROTAION_STARTED = true;
                diedAfterDidntRotate = false;
                rotate180degreesOnRevive = false;
                //zistit akou otocku to ma dat
                switch (playerOrientation) {
                    case PLAYER_ORIENTATION.LEFT:
                        playerOrientation = PLAYER_ORIENTATION.RIGHT;
                        break;
                    case PLAYER_ORIENTATION.RIGHT:
                        playerOrientation = PLAYER_ORIENTATION.LEFT;
                        break;
                    case PLAYER_ORIENTATION.FORWARD:
                        playerOrientation = PLAYER_ORIENTATION.BACKWARD;
                        break;
                    case PLAYER_ORIENTATION.BACKWARD:
                        playerOrientation = PLAYER_ORIENTATION.FORWARD;
                        break;
                }

            } else {
                // A 90-degree turn uses the stored revive direction and the same orientation cycle
                // as RotatePlayer.
                Vector3 ninetyDegrees = new Vector3(0, 90f, 0);
                rotateLeft = rotateleftOnRevive;
                transform.Rotate(ninetyDegrees * (rotateLeft ? -1 : 1));
                //position update
                GameController.PLAYER_POSITION_OF_MIDDLE = SpawningController.Instance.currentSpawnPlatform.endOfPlatformPosition[0].position;
                rotatePlayerOnColliderLeave = false;
                isInRotatePos = false;
                CameraMovementScript.ROTAION_STARTED = true;
                diedAfterDidntRotate = false;
                //zistit akou otocku to ma dat
                if (rotateLeft) {
                    switch (playerOrientation) {
                        case PLAYER_ORIENTATION.LEFT:
                            playerOrientation = PLAYER_ORIENTATION.BACKWARD;
                            break;
                        case PLAYER_ORIENTATION.RIGHT:
                            playerOrientation = PLAYER_ORIENTATION.FORWARD;
                            break;
                        case PLAYER_ORIENTATION.FORWARD:
                            playerOrientation = PLAYER_ORIENTATION.LEFT;
                            break;
                        case PLAYER_ORIENTATION.BACKWARD:
                            playerOrientation = PLAYER_ORIENTATION.RIGHT;
                            break;
                    }
                } else {
                    switch (playerOrientation) {
                        case PLAYER_ORIENTATION.LEFT:
                            playerOrientation = PLAYER_ORIENTATION.FORWARD;
                            break;
                        case PLAYER_ORIENTATION.RIGHT:
                            playerOrientation = PLAYER_ORIENTATION.BACKWARD;
                            break;
                        case PLAYER_ORIENTATION.FORWARD:
                            playerOrientation = PLAYER_ORIENTATION.RIGHT;
                            break;
                        case PLAYER_ORIENTATION.BACKWARD:
                            playerOrientation = PLAYER_ORIENTATION.LEFT;
                            break;
                    }
                    diedAfterDidntRotate = false;
                }
            }
        }

        // Every revive ends with 40 units of sprint, so the player is invulnerable just after
        // coming back. The revive fields are then cleared so the next death starts without them.
        ActivateInvulnerability(40);
        transformToPlaceOnRevive = null;
        diedAfterDidntRotate = false;
        rotate180degreesOnRevive = false;
    }

    //nasTaventie od zera poschkym po game over
    public void ResetEverything() {
        // Restores the player, KingKong, the static GameController counters and the power-up
        // timers to the start-of-run values. If the object is inactive it stops after clearing
        // coroutines and time scale. PLAYER_MOVEMENT_VAR is left unchanged, and the caller sets
        // it.
        StopAllCoroutines();
        print("reset everything " + gameObject.name);
        Time.timeScale = 1;
        if (!gameObject.activeSelf) {
            print("reset everything neprebehlo na " + gameObject.name);
            return;
        }
        //pozicia kingkonga by uz mala byt set
        kingKong.transform.position = kingKongDistancePos.position;
        // The anchor is returned to its starting offset after KingKong has been moved onto it, so
        // KingKong takes the position the anchor had before this reset.
        kingKongDistancePos.localPosition = _v3StarterKinKongDistance;
        kingKong.SetActive(false);
        refreshAfterTripping = null;
        // Sets the revive counter back to 1. PlayerDie offers the revive screen while it is at
        // most 5.
        GameController.REVIVE_COUNT = 1;
        transform.position = _v3StarterPlayerPosition;
        transform.rotation = _qStarterPlayerRotation;

        GameController.PLAYER_ABILITY_ACTIVE = false;
        playerOrientation = PLAYER_ORIENTATION.FORWARD;
        GameController.PLAYER_POSITION_ON_LINE = 0;
        GameController.PLAYER_POSITION_OF_MIDDLE = new Vector3();
        translateKoeficient = 1.5f;
        speedOfPlayer = 0.2f;
        isInRotatePos = false;
        rotatePlayerOnColliderLeave = false;
        rotateLeft = false;
        transformToPlaceOnRevive = null;
        GameController.MAGNET_ON = false;
        GameController.MAGNET_ON_PLAYER_ABILITY = false;
        GameController.INVULNERABILITY_ON = false;
        GameController.INVULNERABILITY_ON_PLAYER_ABILITY = false;
        GameController.CURRENT_ENVIRONMENT = 1;
        GameController.SEGMENT_COUNTER = 0;
        GameController.CURRENT_PATTERN_TYPE = PatternType.CLASSIC;
        GameController.CURRENT_PLATFORM_THEME = PlatformTheme.NORMAL;
        GameController.NEXT_DIFFICULTY = GameController.DIFFICULTY_INCREMENTATOR;
        GameController.CURRENT_DIFFICULTY_COUNTER = 0;
        GameController.GAME_DIFFICULTY = 0;
        playerAnimator.ResetTrigger("jump");
        playerAnimator.ResetTrigger("Burn");
        _bMovingDown = false;
        _bMovingUp = false;
        for (int i = 0; i < playerMaterials.Length; i++) {
            playerMaterials[i].color = new Color(1f, 1f, 1f, 1f);
        }
        //acievements a timers reset
        GameController.DISTANCE_WITH_INVULNERABILITY = GameController.DISTANCE_WITH_INVULNERABILITY_STARTER;
        GameController.DISTANCE_WITH_MAGNET = GameController.DISTANCE_WITH_MAGNET_STARTER;
        ObjectivesController.Instance.distanceWithoutCoin =
            ObjectivesController.Instance.distanceWithoutPowerUp =
            ObjectivesController.Instance.distanceWithoutRevive =
            ObjectivesController.Instance.distanceWithoutTrip =
            0;
        CoinBarController.Instance.ResetBar();

        diedAfterDidntRotate = false;
        rotate180degreesOnRevive = false;
        //pickups and power ups deacivate
        DisableInvulnerability(true);
        DisableMagnet(true);

        kingKong.transform.position = kingKongDistancePos.transform.position;
        kingKongAnimator.SetTrigger("Run");
        playerAnimator.SetTrigger("idle");
        // Turns the running collider back on after any ragdoll swap.
        collidersInChildren[0].enabled = true;

    }

    /// <summary>
    /// Full restart: it takes the body out of the ragdoll at the starting transform and clears run
    /// state and static flags. Then it calls ResetEverything, starts running (with a headstart
    /// sprint or an opening trip) or idles, saves progress and spawns the starting platforms. The
    /// order matters because ResetEverything does not set the movement state, so it is set again
    /// afterwards.
    /// </summary>
    public void MovePlayerToStarterPos(bool startRunning) {
        print("move player to starter " + gameObject.name);
        playerAnimator.enabled = true;
        transform.position = _v3StarterPlayerPosition;
        transform.rotation = _qStarterPlayerRotation;
        transform.GetChild(0).transform.localPosition = _v3StarterChildPosition;
        hipsTransform.localPosition = hipsStarterPos;
        foreach (Collider colli in collidersInChildren) {
            colli.enabled = false;
        }
        foreach (Rigidbody bone in bones) {
            bone.isKinematic = true;
            bone.constraints = RigidbodyConstraints.FreezePosition;
            bone.velocity = Vector3.zero;
        }
        collidersInChildren[0].enabled = true;
        // Signals the camera to reset its rotation, since the player's rotation has just gone back
        // to the starter value.
        CameraMovementScript.RESET_ROTATION = true;
        //player

        if (startRunning) {
            PLAYER_MOVEMENT_VAR = PLAYER_MOVEMENT.RUNNING;
        } else {
            PLAYER_MOVEMENT_VAR = PLAYER_MOVEMENT.IDLE;
        }

        playerOrientation = PLAYER_ORIENTATION.FORWARD;
        GameController.PLAYER_POSITION_ON_LINE = 0;
        GameController.PLAYER_POSITION_OF_MIDDLE = new Vector3();
        translateKoeficient = 1.5f;
        speedOfPlayer = 0.2f;
        isInRotatePos = false;
        rotatePlayerOnColliderLeave = false;
        rotateLeft = false;
        GameController.MAGNET_ON = false;
        GameController.MAGNET_ON_PLAYER_ABILITY = false;
        GameController.INVULNERABILITY_ON = false;
        GameController.INVULNERABILITY_ON_PLAYER_ABILITY = false;
        GameController.CURRENT_ENVIRONMENT = 1;
        GameController.SEGMENT_COUNTER = 0;
        //PRESUNUTE DO RESET EVERITHING. TU BOLI TIENE HODNOTY UZ NASTAVENE NA ODPOCET OD ZACIATKU HODNOTAMI
        playerAnimator.ResetTrigger("idle");
        playerAnimator.ResetTrigger("run");
        playerAnimator.ResetTrigger("slide");
        playerAnimator.ResetTrigger("jump");
        playerAnimator.ResetTrigger("stumble");
        playerAnimator.ResetTrigger("Burn");
        //kingkong setup
        kingKongAnimator.SetTrigger("Run");
        kingKong.transform.position = kingKongDistancePos.position;
        kingKong.SetActive(false);
        kingkongKillPlayer = false;
        //barva
        for (int i = 0; i < playerMaterials.Length; i++) {
            playerMaterials[i].color = new Color(1f, 1f, 1f, 1f);
        }
        //particles
        playerAnimator.SetBool("InvulnerabilityOn", false);
        cameraMovement.Restart();
        // Clears any trip slowdown left over from the previous run.
        _fDivideMultiplierForSpeed = 1f;
        if (UIController.Instance.tutorialOn) {
            UIController.Instance.tutorialStage = 0;
        }
        if (UIController.Instance.tutorialOn && UIController.Instance.tutorialStage > 5) {
            UIController.Instance.tutorialOn = false;
            UIController.Instance.tutorialStage = 0;
        }
        ResetEverything();
        if (startRunning) {
            PLAYER_MOVEMENT_VAR = PLAYER_MOVEMENT.RUNNING;
            playerAnimator.ResetTrigger("idle");
            playerAnimator.SetTrigger("run");
            // The same start logic as StartRunning: a headstart gives a 500-unit sprint, and
            // otherwise the run opens with a trip.
            if (!GameController.HEADSTART_AVAILABLE) {
                PLayerTrip();
                playerAnimator.SetTrigger("run");
            } else {
                GameController.HEADSTART_AVAILABLE = false;
                UIController.Instance.UseHeadStart();
                ActivateInvulnerability(500);
            }
        } else {
            PLAYER_MOVEMENT_VAR = PLAYER_MOVEMENT.IDLE;
            playerAnimator.SetTrigger("idle");
        }
        // Progress is saved after the reset, and SpawnStarter runs last, once the player is back
        // at the start.
        UIController.Instance.SaveProgress();
        SpawningController.Instance.SpawnStarter();

    }



    /// <summary>
    /// Starts a sprint with the full starter distance. Unlike the overload that takes a length, it
    /// leaves the speed divider unchanged, so a trip slowdown already in progress continues.
    /// </summary>
    public void ActivateInvulnerability() {
        PLAYER_MOVEMENT_VAR = PLAYER_MOVEMENT.SPRINTING;
        GameController.DISTANCE_WITH_INVULNERABILITY = GameController.DISTANCE_WITH_INVULNERABILITY_STARTER;
        RefreshInvulnerabilityRoads();
        playerAnimator.SetTrigger("sprint");
        playerAnimator.SetBool("InvulnerabilityOn", true);
        invulnerabilityParticleGlow.gameObject.SetActive(true);
        invulnerabilityParticlesTrail.gameObject.SetActive(true);
        invulnerabilityParticleGlow.startColor = new Color32(83, 102, 197, 255);
        invulnerabilityMaterial.SetColor("_TintColor", invulnerabiltiyStarterColor);
    }

    /// <summary>
    /// Starts a sprint for the given distance, for example 500 on a headstart or 40 after a revive.
    /// It resets the divider to 1 so any trip slowdown ends at once. SPRINTING is set before the
    /// roads are refreshed, so they turn on.
    /// </summary>
    public void ActivateInvulnerability(float length) {
        _fDivideMultiplierForSpeed = 1f;
        PLAYER_MOVEMENT_VAR = PLAYER_MOVEMENT.SPRINTING;
        playerAnimator.SetTrigger("sprint");
        playerAnimator.SetBool("InvulnerabilityOn", true);
        GameController.DISTANCE_WITH_INVULNERABILITY = length;
        RefreshInvulnerabilityRoads();
        invulnerabilityParticleGlow.gameObject.SetActive(true);
        invulnerabilityParticlesTrail.gameObject.SetActive(true);
        invulnerabilityParticleGlow.startColor = new Color32(83, 102, 197, 255);
        invulnerabilityMaterial.SetColor("_TintColor", invulnerabiltiyStarterColor);
    }

    //refresh new visible road on sprint and invulnerability and reset on headstart and respawn after game over
    //apsolutne nepotrebujem udrzoat referencie v game controller
    public void RefreshInvulnerabilityRoads() {
        // Each referenced road is shown only while the state is SPRINTING, so callers set the
        // state before calling this.
        for (int i = 0; i < SpawningController.Instance.referancesToInvulnerabilityRoads.Count; i++) {
            if (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.SPRINTING) {
                SpawningController.Instance.referancesToInvulnerabilityRoads[i].SetActive(true);
            } else {
                SpawningController.Instance.referancesToInvulnerabilityRoads[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// With collected false, only the particles are shown, with the fixed start colour. The magnet
    /// flag and its remaining distance are left unchanged.
    /// </summary>
    public void ActivateMagnet(bool collected) {
        if (collected) {
            MAGNET_ON = true;
            GameController.DISTANCE_WITH_MAGNET = GameController.DISTANCE_WITH_MAGNET_STARTER;
        }
        magnetParticle.startColor = new Color32(255, 171, 146, 255);
        magnetParticle.gameObject.SetActive(true);
        magnetParticleIn.gameObject.SetActive(true);
    }

    /// <summary>
    /// With collected true, this clears the magnet and refills its counter to the starter value.
    /// With false, only the particles are hidden.
    /// </summary>
    public void DisableMagnet(bool collected) {
        if (collected) {
            MAGNET_ON = false;
            GameController.DISTANCE_WITH_MAGNET = GameController.DISTANCE_WITH_MAGNET_STARTER;
        }
        magnetParticle.gameObject.SetActive(false);
        magnetParticleIn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the sprint effects and roads. Unless inStart is true, it returns the state to RUNNING
    /// and, when grounded, fires the run trigger, so a jump or slide in progress finishes its own
    /// animation first.
    /// </summary>
    public void DisableInvulnerability(bool inStart) {
        if (!inStart) {
            PLAYER_MOVEMENT_VAR = PLAYER_MOVEMENT.RUNNING;
        }
        invulnerabilityParticleGlow.gameObject.SetActive(false);
        invulnerabilityParticlesTrail.gameObject.SetActive(false);
        playerAnimator.SetBool("InvulnerabilityOn", false);
        if (playerState == PLAYER_STATE.NONE && !inStart) {
            playerAnimator.SetTrigger("run");
        }
        RefreshInvulnerabilityRoads();
    }

    /// <summary>
    /// Trip recovery timeline: after 0.5 s the state becomes SLOW_RUN. Then every 0.1 s the divider
    /// drops by 0.01 and the KingKong anchor moves 0.021 back along its local z. From 1.35 that
    /// takes about 35 ticks, or 3.5 s, and moves the anchor about 0.735 back. Then the divider is
    /// clamped to 1 and the state returns to RUNNING.
    /// </summary>
    IEnumerator RefreshAfterTrippingCoroutine() {
        yield return new WaitForSeconds(0.5f);
        if (PLAYER_MOVEMENT_VAR != PLAYER_MOVEMENT.DEAD &&
            PLAYER_MOVEMENT_VAR != PLAYER_MOVEMENT.SPRINTING &&
            PLAYER_MOVEMENT_VAR != PLAYER_MOVEMENT.BURNED) {
            PLAYER_MOVEMENT_VAR = PLAYER_MOVEMENT.SLOW_RUN;
        }
        // The clamp after the loop removes the float error left by repeated 0.01 steps, so the
        // divider ends at exactly 1.
        while (_fDivideMultiplierForSpeed > 1f) {
            yield return new WaitForSeconds(0.1f);
            _fDivideMultiplierForSpeed -= 0.01f;
            kingKongDistancePos.localPosition = new Vector3(kingKongDistancePos.localPosition.x,
                kingKongDistancePos.localPosition.y, kingKongDistancePos.localPosition.z - 0.021f);
        }
        _fDivideMultiplierForSpeed = 1f;
        print("++++++++++TERAZ SOM SA REFRESHOL");
        // KingKong is hidden after a clean recovery, but stays visible if the kill has already
        // started.
        if (!kingkongKillPlayer) {
            kingKong.SetActive(false);
        }
        refreshAfterTripping = null;
        // A death, a burn or a sprint started during recovery keeps its own state.
        if (PLAYER_MOVEMENT_VAR != PLAYER_MOVEMENT.DEAD &&
            PLAYER_MOVEMENT_VAR != PLAYER_MOVEMENT.SPRINTING &&
            PLAYER_MOVEMENT_VAR != PLAYER_MOVEMENT.BURNED) {
            PLAYER_MOVEMENT_VAR = PLAYER_MOVEMENT.RUNNING;
        }
    }



    #region Animation_Events
    /// <summary>
    /// Called from animation clips. It marks the start of a fall and clears both jump direction
    /// flags.
    /// </summary>
    public void StartFalling() {
        _bMovingUp = false;
        _bMovingDown = false;
        _bFallingDown = true;
    }

    /// <summary>
    /// Called from the jump clip, to mark the jump state before JumpHeight turns positive.
    /// </summary>
    public void JumpStartedEvent() {
        print("jump started");
        playerState = PLAYER_STATE.JUMPING;
    }

    /// <summary>
    /// Called at the top of a jump, to switch the flags from moving up to moving down.
    /// </summary>
    public void EventEndOfMovingUp() {
        print("end of moving up");
        _bMovingUp = false;
        _bMovingDown = true;
        _bFallingDown = false;
    }

    public void JumpEndedEvent() {
        print("jump ended");
        jumpDust.Play();
    }

    /// <summary>
    /// Called from the slide clip, which sets SLIDING between physics steps.
    /// </summary>
    public void SlideStartedEvent() {
        playerState = PLAYER_STATE.SLIDING;
    }

    /// <summary>
    /// At the end of a slide, this returns to the run or sprint animation that matches the current
    /// state. Any other state fires no trigger.
    /// </summary>
    public void SlideEndedEvent() {
        playerState = PLAYER_STATE.NONE;
        if (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.RUNNING) {
            playerAnimator.SetTrigger("run");
        } else if (PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.SPRINTING) {
            playerAnimator.SetTrigger("sprint");
        }
    }
    #endregion
}
