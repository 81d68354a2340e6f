/*
 * A music toggle button whose label reads "unmute music" or "mute music" from MANAGER's
 * allowMusic; each refresh also refreshes every other such button.
 */
using UnityEngine;
using UnityEngine.UI;

public class button_mutemusic : MonoBehaviour {
	private bool muted;
	private bool ignoreUpdateCall;

	public void Pressed () {
		muted = !muted;
		MANAGER.instance.AllowMusic (!muted);
		UpdateText ();
	}

	void Start () {
		UpdateText ();
	}
	public void UpdateText () {
		muted = !MANAGER.instance.allowMusic;

		if (!MANAGER.instance.allowMusic) {
			GetComponentInChildren<Text> ().text = "unmute music";
		} else {
			GetComponentInChildren<Text> ().text = "mute music";
		}

		// update all buttons
		if (!ignoreUpdateCall) {
			// The flag blocks re-entry for 0.1 seconds, so buttons that refresh each other don't
			// recurse endlessly.
			ignoreUpdateCall = true;
			Invoke ("AllowUpdateCalls", 0.1f); 

			var all_scripts = GameObject.FindObjectsOfType<button_mutemusic> ();
			foreach (var script in all_scripts) {
				if (script != this) script.UpdateText ();
			}
		}
	}
	void AllowUpdateCalls () {
		ignoreUpdateCall = false;
	}
	void OnEnable () {
		Invoke ("UpdateText", 0.1f);
	}
}
