/*
 * Each physics step, turns this object to face a point two units above the player.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {
	void FixedUpdate () {
		transform.LookAt (PLAYER.instance.PlayerT ().position + Vector3.up * 2);
	}
}
