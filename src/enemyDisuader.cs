/*
 * A trigger that turns back a chaser staying inside it, at most once every two seconds. While a
 * chaser is present, it plays knocks at random gaps of 0.4 to 2.2 seconds.
 */
using UnityEngine;

public class enemyDisuader : MonoBehaviour {
	private bool enemyAtDoor;
	private float cooldown = 2;
	private float knockCooldown = 0.5f;

	public AudioSource source;
	public AudioClip knockSfx;

	void Update () {
		if (cooldown > 0) cooldown -= Time.deltaTime;

		if (enemyAtDoor) {
			if (knockCooldown <= 0) {
				// make knock sound
				source.PlayOneShot (knockSfx);
				knockCooldown = Random.Range (0.4f, 2.2f);
			}
		}
		if (knockCooldown > 0) knockCooldown -= Time.deltaTime;

		// Cleared every frame, so knocking stops once OnTriggerStay no longer reports a chaser.
		enemyAtDoor = false;
	}

	void OnTriggerStay (Collider other) {
		if (other.GetComponent<enemy_chaser> ()) {
			enemyAtDoor = true;
			if (cooldown <= 0) {
				cooldown = 2;
				other.GetComponent<enemy_chaser> ().Disuaded ();
			}
		}
	}
}
