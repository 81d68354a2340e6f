/*
 * Coordinates enemies through a static instance set in Awake. ChasePlayerLock starts the final
 * sequence: it shows the end scares, opens the main and listed vaults, sets the flag that makes
 * the chaser hunt the player, and pulls a distant chaser closer. CloseMainVault later shuts and
 * locks the main vault and fades the chase music. The class also freezes enemies on a loss and
 * serves random waypoints, including the teleport routine that blockers use.
 */
using UnityEngine;

public class ENEMIES : MonoBehaviour {
	public static ENEMIES instance;

	[HideInInspector]public bool lockToPlayer;
	public vaultDoor[] openUponPlayerLock;
	public GameObject chaserSpawnUponPlayerLock;

	public GameObject endscares;

	public vaultDoor mainVault;
	public GameObject trigger_closeMainVault;
	public GameObject gongSfx;

	public GameObject chaser;

	public Transform waypointsParent_chaser;
	public Transform waypointsParent_blocker;

	public GameObject pref_particles;

	void Awake () {
		instance = this;
	}

	public void ChasePlayerLock () {
		endscares.SetActive (true);

		VaultBehavior_FinalSequence();

		lockToPlayer = true;
		foreach (var vault in openUponPlayerLock) {
			vault.OpenDoor ();
		}

		// Uses the first enemy_chaser found in the scene; if it is over 12 units from the player,
		// Warp moves its NavMeshAgent to the lock spawn point.
		var enemyChaser = GameObject.FindObjectOfType<enemy_chaser> ().transform;
		if (Vector3.Distance (enemyChaser.position, PLAYER.instance.PlayerT().position) > 12) {
			enemyChaser.GetComponent<UnityEngine.AI.NavMeshAgent> ().Warp (chaserSpawnUponPlayerLock.transform.position);
		}
	}

	void VaultBehavior_FinalSequence () {
		trigger_closeMainVault.SetActive (true);
		OpenMainVault ();
	}
	public void OpenMainVault () {
		mainVault.OpenDoor ();
	}
	public void CloseMainVault () {
		gongSfx.SetActive (true);
		endscares.SetActive (false);
		mainVault.CloseDoor ();
		mainVault.locked = true;

		PLAYER.instance.music_chase.GetComponent<Animator> ().SetTrigger ("fadeout");
	}

	public void FreezeEnemies () {
		// freeze chasers, grandmas and raisins
		for (int i = 0; i < transform.childCount; i++) {
			var child = transform.GetChild (i).transform;
			if (child.GetComponent<enemy_chaser>() || child.GetComponent<enemy_grandma>() || child.GetComponent<Enemy_raisin>()) {
				// Only direct children that are active get frozen, through a Freeze message that
				// each of those enemy scripts defines.
				if (child.gameObject.activeInHierarchy) 
					child.SendMessage ("Freeze");	
			}
		}
	}
	public void EnableChaser () {
		chaser.SetActive (true);
	}

	public Vector3 RandomWaypoint_Chaser () {
		var total = waypointsParent_chaser.childCount;
		// Integer Random.Range excludes the upper bound, so 5 waypoints give an index from 0 to 4.
		var rnd = Random.Range (0, total);
		return waypointsParent_chaser.GetChild (rnd).transform.position;
	}
	public Transform RandomWaypoint_Blocker () {
		var total = waypointsParent_blocker.childCount;
		var rnd = Random.Range (0, total);
		return waypointsParent_blocker.GetChild (rnd).transform;
	}

	public void Blocker_TryTeleport (Transform agentT, occupied currentlyOccupiedwaypoint) {
		Transform chosenWaypoint = null;
		bool goodDecision = true;
		Vector3 pos = new Vector3 ();

		// Makes up to 30 random picks and keeps one that is over 10 units from the player and not
		// occupied; if every pick fails, the agent stays where it is.
		for (int i = 0; i < 30; i++) {
			chosenWaypoint = ENEMIES.instance.RandomWaypoint_Blocker ();
			pos = chosenWaypoint.position;

			goodDecision = Vector3.Distance (pos, PLAYER.instance.PlayerT ().position) > 10;
			if (chosenWaypoint.GetComponent<occupied> ().isOccupied) goodDecision = false;

			if (goodDecision) break;
		}

		if (!goodDecision) return;

		// teleport
		Instantiate (pref_particles, agentT.position, Quaternion.Euler (-90,0,0));
		agentT.position = pos;
		if (currentlyOccupiedwaypoint != null) currentlyOccupiedwaypoint.isOccupied = false;
		chosenWaypoint.GetComponent<occupied> ().isOccupied = true;
		agentT.SendMessage ("SetCurrentlyOccupiedWaypoint", chosenWaypoint.GetComponent<occupied> ());
	}
}
