/*
 * Spins the object about its local Z axis at rotationSpeed degrees per second.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {

	public float rotationSpeed = 5.0f;

	// Update is called once per frame
	void Update () {
		transform.Rotate (0, 0, rotationSpeed * Time.deltaTime);
	}
}
