/*
 * Each physics step, rotates by the given degrees per second in the chosen space.
 */
using UnityEngine;

public class constant_rotate : MonoBehaviour {
	public Vector3 rotation;
	public Space space;
	void FixedUpdate () {
		transform.Rotate (rotation * Time.deltaTime, space);
	}
}
