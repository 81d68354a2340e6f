/*
 * Lets the big raisin speak through its AudioSource, or removes it with a poof particle effect.
 */
using UnityEngine;

public class EndScares : MonoBehaviour {
	public GameObject bigRaisin;
	public Transform particle_poof;

	public void DeleteBigRaisin () {
		particle_poof.gameObject.SetActive (true);
		Destroy (bigRaisin);
	}

	public void BigRaisinTalk () {
		bigRaisin.GetComponent<AudioSource>().Play ();
	}
}
