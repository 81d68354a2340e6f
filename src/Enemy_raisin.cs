/*
 * A stationary enemy that turns toward the player and ends the game when the player is within 2.5
 * units and in sight. Unless neverMove is set, it also asks ENEMIES from time to time to teleport
 * it to a free waypoint. Freeze stops the turning, the kill check and the teleports.
 */
using UnityEngine;
using UnityEngine.AI;

public class Enemy_raisin : MonoBehaviour {
	public bool neverMove;

	private Transform lookCompass;
	public occupied currentlyOccupiedWaypoint;
	private bool frozen;

	public LayerMask layer_excludeEnemy;

	void Start () {
		lookCompass = new GameObject ().transform;
		lookCompass.SetParent (transform);
		lookCompass.localPosition = Vector3.zero;

		// The interval is drawn once per raisin, between 4 and 9 seconds, so raisins drift out of
		// step.
		InvokeRepeating ("ChangeLocation", 1, Random.Range (4.0f, 9.0f));
	}

	// look parent calls
	public void SetCurrentlyOccupiedWaypoint (occupied ocp) {
		currentlyOccupiedWaypoint = ocp;
	}
	public void Freeze () {
		frozen = true;
	}
	void FixedUpdate () {
		if (frozen) return;

		if (Vector3.Distance (transform.position, PLAYER.instance.PlayerT().position) <= 2.5f) TryKillPlayer ();

		var lookP = PLAYER.instance.PlayerT().position;
		lookP.y = transform.position.y;
		lookCompass.LookAt (lookP);
		// Offsets the target by -90 degrees of yaw; turning toward it is capped at 20 degrees per
		// second.
		lookCompass.Rotate (0, -90, 0);

		transform.rotation = Quaternion.RotateTowards (transform.rotation, lookCompass.rotation, Time.deltaTime * 20.0f);
	}

	void ChangeLocation () {
		if (frozen) return;

		if (neverMove) return;
		ENEMIES.instance.Blocker_TryTeleport (transform, currentlyOccupiedWaypoint);
	}

	void TryKillPlayer () {
		// raycast to player first
		bool clearLineOfSight = false;

		var headAdjustment = Vector3.up;
		var direction = (PLAYER.instance.PlayerT().position + Vector3.up) - transform.position;

		RaycastHit hit;
		if (Physics.Raycast (new Ray(transform.position + headAdjustment, direction), out hit, 10, layer_excludeEnemy)) {
			if (hit.transform.GetComponent<PlayerController>()) {
				clearLineOfSight = true;
			}
		}

		if (!clearLineOfSight) return;

		transform.GetChild (0).gameObject.SetActive (false);
		// Enemy type 1 is the index JUMPSCARE uses to pick the graphic it shows.
		GAME.instance.LoseGame (1);
	}
}
