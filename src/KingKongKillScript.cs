using System.Collections;
using UnityEngine;

/// <summary>
/// On the chasing ape. After a second stumble it catches the player: once its kill jump is done,
/// the player dies.
/// </summary>
public class KingKongKillScript : MonoBehaviour {

    public PlayerController playerController;
    // Length of the kill jump, in seconds.
    public float killJumpTime = 0.5f;

    public void KillPlayer() {
        print("kingkong kill");
        StartCoroutine(KillPlayerCoroutine());
    }

    // Deactivating the ape (revive, reset) stops the jump before it kills.
    IEnumerator KillPlayerCoroutine() {
        yield return new WaitForSeconds(killJumpTime);
        playerController.PlayerDie();
    }
}
