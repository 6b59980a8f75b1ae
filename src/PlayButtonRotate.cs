/*
 * Spins the object one degree per frame about the negative z axis.
 */
using UnityEngine;

public class PlayButtonRotate : MonoBehaviour {

	void Update () {

        this.transform.Rotate(Vector3.back);
	}
}
