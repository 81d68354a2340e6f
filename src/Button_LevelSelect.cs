/*
 * Scales the button's first child to 1.2 while hovered and back to 1 otherwise, starting
 * unselected; a press on a social-media button returns at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Button_LevelSelect : MonoBehaviour {
	public bool isSocialMedia;
	public int levelId;

	public AudioClip sfx_hover;

	public void ButtonPressed () {
		if (isSocialMedia) return;
	}

	void Start () {
		SelectedSelf (false);
	}

	public void Hover_Enter () {
		SelectedSelf (true);
	}

	public void Hover_Exit () {
		SelectedSelf (false);
	}

	public void SelectedSelf (bool state) {
		if (state) transform.GetChild (0).transform.localScale = Vector3.one * 1.2f;
		else transform.GetChild (0).transform.localScale = Vector3.one * 1;
	}
}
