/*
 * Spins the object 2 degrees around its local back axis every physics step.
 */
using UnityEngine;

public class RotateIdleCrossPromo : MonoBehaviour {

	void FixedUpdate () {
        transform.Rotate(Vector3.back * 2);
	}
}
