/*
 * A stationary enemy that turns toward the player at 14 degrees per second and ends the game when
 * the player is within 2.5 units and in sight. Unless neverMove is set, it tries to teleport to a
 * free waypoint through ENEMIES every 3 to 8 seconds. Freeze halts all of this.
 */
using UnityEngine;
using UnityEngine.AI;

public class enemy_grandma : MonoBehaviour {
	public bool neverMove;

	private Transform lookCompass;
	public occupied currentlyOccupiedWaypoint;

	private bool frozen;
	public LayerMask layer_excludeEnemy;

	void Start () {
		lookCompass = new GameObject ().transform;
		lookCompass.SetParent (transform);
		lookCompass.localPosition = Vector3.zero;

		InvokeRepeating ("ChangeLocation", 1, Random.Range (3.0f, 8.0f));
	}

	// look parent calls
	public void SetCurrentlyOccupiedWaypoint (occupied ocp) {
		currentlyOccupiedWaypoint = ocp;
	}

	public void Freeze () {
		frozen = true;
	}

	void ChangeLocation () {
		if (frozen) return;

		if (neverMove) return;
		ENEMIES.instance.Blocker_TryTeleport (transform, currentlyOccupiedWaypoint);
	}

	void FixedUpdate () {
		if (frozen) return;

		if (Vector3.Distance (transform.position, PLAYER.instance.PlayerT().position) <= 2.5f) TryKillPlayer ();

		var lookP = PLAYER.instance.PlayerT().position;
		lookP.y = transform.position.y;
		lookCompass.LookAt (lookP);
		lookCompass.Rotate (0, -90, 0);

		transform.rotation = Quaternion.RotateTowards (transform.rotation, lookCompass.rotation, Time.deltaTime * 14.0f);
	}

	void TryKillPlayer () {
		// raycast to player first
		bool clearLineOfSight = false;

		var headAdjustment = Vector3.up;
		var direction = (PLAYER.instance.PlayerT().position + Vector3.up) - transform.position;

		RaycastHit hit;
		// The ray starts one unit above the grandma, aims one unit above the player and reaches 10
		// units on the mask; only a PlayerController hit counts.
		if (Physics.Raycast (new Ray(transform.position + headAdjustment, direction), out hit, 10, layer_excludeEnemy)) {
			if (hit.transform.GetComponent<PlayerController>()) {
				clearLineOfSight = true;
			}
		}

		if (!clearLineOfSight) return;

		transform.GetChild (0).gameObject.SetActive (false);
		// Loses with enemy type 2, the index JUMPSCARE uses for its graphic.
		GAME.instance.LoseGame (2);
	}
}
