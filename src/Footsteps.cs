/*
 * Plays a random footstep clip every 0.6 seconds while the controller is grounded, moving faster
 * than 0.8, and the player isn't frozen.
 */
using UnityEngine;

public class Footsteps : MonoBehaviour {
	public CharacterController cc;
	private bool sprinting;
	private bool walking;

	private AudioSource _source;
	private float stepTime = 0.6f;

	public AudioClip[] footstepFxs;

	void FixedUpdate () {
		// walking
		if (cc.velocity.magnitude > 0.8f && cc.isGrounded) {
			walking = true;
		} else {
			walking = false;
		}
		if (PLAYER.instance.PlayerFrozen ()) {
			walking = false;
		}

		// sprinting
		if (Input.GetKey (KeyCode.LeftShift)) {
			sprinting = walking;
		}
	}

	void Start () {
		_source = GetComponent<AudioSource> ();

		InvokeRepeating ("Step", 0.3f, stepTime);
	}

	void Step () {
		if (walking) {
			int rnd = Random.Range (0, footstepFxs.Length);

			float vol = 1;
			// Volume is 0.062 per unit of speed, clamped to 1, then scaled by 0.3; a speed of 8
			// gives 0.496, then about 0.15.
			vol = Mathf.Clamp (cc.velocity.magnitude * 0.062f, 0, 1);

			_source.volume = vol * 0.3f;
			_source.PlayOneShot (footstepFxs [rnd]);
		}
	}
}
