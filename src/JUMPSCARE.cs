/*
 * Hides every enemy graphic, then shows the jumpscare camera and the graphic indexed by id.
 */
using UnityEngine;

public class JUMPSCARE : MonoBehaviour {
	public static JUMPSCARE instance;

	public GameObject[] enemyGraphics;
	public GameObject cam;

	public AudioClip[] jumpscares_granny;
	public AudioClip jumpscare_chaser;

	void Awake () {
		instance = this;
	}

	public void Jumpscare (int id = 0) {
		// disable all
		for (int i = 0; i < enemyGraphics.Length; i++) {
			enemyGraphics [i].SetActive (false);
		}

		// enable cam
		cam.SetActive (true);

		// enable chosen
		enemyGraphics[id].SetActive (true);
		// Only id 0 gets the chaser clip; ids 1 and 2 each draw a random granny clip.
		if (id == 0) {
			// chaser
			GetComponent<AudioSource>().PlayOneShot (jumpscare_chaser);
		} else {
			// granny / raisin
			GetComponent<AudioSource>().PlayOneShot (jumpscares_granny [Random.Range (0, jumpscares_granny.Length)]);
		}
	}
}
