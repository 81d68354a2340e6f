/*
 * Places the chocolate at a random spawn point, marks the same index on the map, and gives the
 * chocolate to the player on touch.
 */
using UnityEngine;

public class chocolate_pickup : MonoBehaviour {
	public Transform spawnpointsParent;

	void Start () {
		int id = Random.Range (0, spawnpointsParent.childCount);
		transform.position = spawnpointsParent.GetChild (id).transform.position;
		MAP.instance.PlaceMarker (id);
	}

	void OnTriggerEnter (Collider other) {
		if (other.GetComponent<PlayerController> ()) {
			PLAYER.instance.GainChocolate ();
			Destroy (gameObject);
		}
	}
}
