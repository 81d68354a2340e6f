/*
 * A NavMesh chaser that heads for the player when within 12 units, or at all times once ENEMIES
 * locks onto the player. Otherwise it heads for a roam target refreshed every 3 to 7 seconds.
 * Being turned back suppresses chasing for 4 seconds. Getting within 2.5 units with a clear line
 * of sight loses the game.
 */
using UnityEngine;
using UnityEngine.AI;

public class enemy_chaser : MonoBehaviour {
	private NavMeshAgent _agent;
	private bool chasingPlayer;
	private Vector3 idealRoamSpot;
	private float waitToChasePlayer;
	private float chaseCooldown;

	private float chaseDist = 12;

	private bool frozen;

	public Animator animator;
	public LayerMask layer_excludeEnemy;

	void Start () {
		_agent = GetComponent<NavMeshAgent> ();
		Roam ();
	}

	void Roam () {
		if (frozen) return;

		// Three times out of four, the roam target is the player's current position; otherwise it
		// is a random chaser waypoint.
		if (Random.Range (0, 4) != 0) {
			idealRoamSpot = PLAYER.instance.PlayerT().position;
		} else {
			idealRoamSpot = ENEMIES.instance.RandomWaypoint_Chaser();
		}

		var duration = Random.Range (3.0f, 7.0f);
		// Cancelling first keeps only one Roam pending, even when Disuaded calls it early.
		CancelInvoke ("Roam");
		Invoke ("Roam", duration);
	}
	public void Disuaded () {
		if (frozen) return;

		waitToChasePlayer = 4;
		chasingPlayer = false;
		Roam ();
	}

	public void Freeze () {
		frozen = true;
	}
	void FixedUpdate () {
		if (frozen) return;

		var dist = Vector3.Distance (transform.position, PLAYER.instance.PlayerT().position);
		chasingPlayer = dist <= chaseDist;

		if (ENEMIES.instance.lockToPlayer) {
			chasingPlayer = true;
			_agent.speed = 5.30f;
		}

		if (waitToChasePlayer > 0) {
			chasingPlayer = false;
			waitToChasePlayer -= Time.deltaTime;
		}

		if (chasingPlayer) {
			_agent.SetDestination (PLAYER.instance.PlayerT().position);
		} else {
			_agent.SetDestination (idealRoamSpot);
		}

		// kill player
		if (dist < 2.5f) TryKillPlayer ();

		// set animator
		if (_agent.velocity.magnitude > 0.3f) {
			// Sets animId to 1 while the agent moves faster than 0.3, and to 0 otherwise.
			animator.SetInteger ("animId", 1);
		} else {
			animator.SetInteger ("animId", 0);
		}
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
		GAME.instance.LoseGame (0);
	}
}
