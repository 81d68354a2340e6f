/*
 * Plays a random lure clip before the player has the chocolate and a random chase clip after it.
 * The first clip comes within 1 to 10 seconds, then every 4 to 20.
 */
using UnityEngine;

public class chatter_blockers : MonoBehaviour {
	public AudioSource source;

	public AudioClip[] lure;
	public AudioClip[] chase;

	void Start () {
		Invoke ("Chatter", Random.Range (1.0f, 10.0f));
	}

	void Chatter () {
		AudioClip clip = null;
		if (PLAYER.instance.HasChocolate ()) {
			clip = chase [Random.Range (0, chase.Length)];
		} else {
			clip = lure [Random.Range (0, lure.Length)];
		}

		source.PlayOneShot (clip);

		Invoke ("Chatter", Random.Range (4.0f, 20.0f));
	}
}
