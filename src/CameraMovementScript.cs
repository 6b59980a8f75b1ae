using System.Collections;
using UnityEngine;

/// <summary>
/// The game camera. The menu animation moves it until PlayGame; from then on it keeps behind the
/// player, turns with him at corners and shakes on a death or a second stumble.
/// </summary>
public class CameraMovementScript : MonoBehaviour {

    //set by the player on a turn and on a reset, cleared here
    public static bool ROTAION_STARTED = false, RESET_ROTATION = false;
    public static bool IS_UNDER_OBSTACLE = false;

    [Header("Menu camera animation")]
    public Animator animator;
    [Header("Player to follow")]
    public PlayerController player;
    public float rotationSpeed = 5f;

    private bool _bFollowPlayer;
    //offset and rotation taken at PlayGame, in the player's own axes
    private Vector3 _v3Offset;
    private Quaternion _qRotationOffset;
    private Quaternion _qStarterRotation;
    //the player's rotation the camera turns to, and the one it has reached
    private Quaternion _qTargetRotation;
    private Quaternion _qFollowRotation;
    private Vector3 _v3Shake = Vector3.zero;

    void LateUpdate() {
        // While the menu animation runs, it moves the camera.
        if (!_bFollowPlayer || animator.enabled) {
            return;
        }
        if (ROTAION_STARTED) {
            ROTAION_STARTED = false;
            _qTargetRotation = player.transform.rotation;
        }
        if (RESET_ROTATION) {
            RESET_ROTATION = false;
            _qTargetRotation = _qFollowRotation = _qStarterRotation;
        }
        _qFollowRotation = Quaternion.Slerp(_qFollowRotation, _qTargetRotation, Time.deltaTime * rotationSpeed);
        FollowPlayer();
    }

    private void FollowPlayer() {
        transform.position = player.transform.position + _qFollowRotation * _v3Offset + _v3Shake;
        transform.rotation = _qFollowRotation * _qRotationOffset;
    }

    /// <summary>
    /// Called when the menu's animation hands over to the run: the camera keeps the offset it has
    /// now as "behind the player" and the player starts running.
    /// </summary>
    public void PlayGame() {
        print("camera play game");
        animator.enabled = false;
        _qStarterRotation = player.transform.rotation;
        _v3Offset = Quaternion.Inverse(_qStarterRotation) * (transform.position - player.transform.position);
        _qRotationOffset = Quaternion.Inverse(_qStarterRotation) * transform.rotation;
        _qTargetRotation = _qFollowRotation = _qStarterRotation;
        ROTAION_STARTED = false;
        RESET_ROTATION = false;
        _bFollowPlayer = true;
        player.StartRunning();
    }

    /// <summary>
    /// Back behind the player at the start of a run, with no shake left.
    /// </summary>
    public void Restart() {
        StopAllCoroutines();
        _v3Shake = Vector3.zero;
        if (!_bFollowPlayer) {
            return;
        }
        _qTargetRotation = _qFollowRotation = _qStarterRotation;
        FollowPlayer();
    }

    public void BigCameraShake() {
        StopAllCoroutines();
        StartCoroutine(ShakeCoroutine(0.1f, 0.4f));
    }

    public void SmallCameraShake() {
        StopAllCoroutines();
        StartCoroutine(ShakeCoroutine(0.04f, 0.25f));
    }

    IEnumerator ShakeCoroutine(float strength, float time) {
        float t = 0;
        while (t < time) {
            _v3Shake = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * strength;
            t += Time.deltaTime;
            yield return null;
        }
        _v3Shake = Vector3.zero;
    }
}
