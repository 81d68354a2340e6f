/*
 * Runs the game flow through a static instance. Start gives the lantern, briefs the player after
 * three seconds and opens the office door two seconds later, and copies the look sensitivity from
 * options after one second. Escape toggles pause, which freezes the player, frees the cursor and
 * stops time. LoseGame and WinGame turn off pausing, play their effects, and after 4 or 7 seconds
 * reset the game or return to the menu.
 */
using UnityEngine;
using System.Collections;

public class GAME : MonoBehaviour {
	public static GAME instance;
	bool allowPause = true;

	private bool gamePaused;
	public GameObject pauseMenu;

	public door_krabsOffice krabsDoor;

	private bool gameLost;

	// win game
	public GameObject winScreen;
	public AudioClip winsound;

	void Awake () {
		instance = this;
	}
	void Start () {
		StartCoroutine (IntroSequence ());
		Invoke ("SetPlayerSensitivity", 1.0f);
	}

	public void PlayerLeftKrabsRoom () {
		krabsDoor.Close ();
		PLAYER_CANVAS.instance.MissionBrief ("find the chocolate bar.");

		// Shows one reminder 30 seconds later, and only if the player still lacks the chocolate.
		Invoke ("RemindGoal", 30.0f);
	}
	void RemindGoal () {
		if (!PLAYER.instance.HasChocolate ()) {
			PLAYER_CANVAS.instance.MissionBrief ("find the chocolate bar.");
		}
	}

	void Update () {
		U_Pausing ();
	}

	void SetPlayerSensitivity () {
		PLAYER.instance.PlayerT().GetComponent<PlayerController> ().lookSensitivityX = OPTIONS.instance.lookSensitivity;
		PLAYER.instance.PlayerT().GetComponent<PlayerController> ().lookSensitivityY = OPTIONS.instance.lookSensitivity;
	}

	public void PauseGame (bool state, bool ignoreAllow = false) {
		// The call is ignored while the options menu is open or when the game is already in the
		// requested state. ignoreAllow turns pausing back on first, so quitting to the menu
		// unpauses even after a win or loss.
		if (gamePaused == state) return;
		if (OPTIONS.instance.pauseMenuOpen) return;

		if (ignoreAllow) allowPause = true;
		if (!allowPause) return;
		gamePaused = state;

		// pause
		// freeze player
		// unlock mouse
		PLAYER.instance.FreezePlayer(state);
		MANAGER.instance.CursorLock (!state);
		pauseMenu.SetActive (state);

		// pause time
		Time.timeScale = 0;
		if (!state) Time.timeScale = 1;

		// pause music
		if (!gamePaused) GameObject.FindObjectOfType<music_muter> ().CheckMuteStatus ();

		// Sensitivity is reapplied on resume, so changes made in options while paused take effect.
		if (!state) SetPlayerSensitivity ();
	}

	void U_Pausing () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			PauseGame (!gamePaused);
		}
	}
	public void AllowPausing (bool state) {
		allowPause = state;
	}

	// buttons
	public void Button_UnPause () {
		PauseGame (false);
	}
	public void Button_Options () {
		OPTIONS.instance.OpenMenu (true);
	}
	public void Button_QuitToMenu () {
		PauseGame (false, true);
		MANAGER.instance.LoadMainMenu ();
	}

	IEnumerator IntroSequence () {
		GivePlayerLantern ();

		yield return new WaitForSeconds (3);

		PLAYER_CANVAS.instance.MissionBrief ("Go down and talk with Mr. Krabs.");

		yield return new WaitForSeconds (2);

		OpenKrabsDoor ();
	}

	void GivePlayerLantern () {
		PLAYER.instance.GainLantern ();
	}
	public void OpenKrabsDoor () {
		krabsDoor.Open ();
	}

	public void LoseGame (int enemyType) {  // 0 == chaser
		// Several enemies may report a kill; this flag lets only the first one run the loss.
		if (gameLost) return;
		gameLost = true;

		instance.AllowPausing (false);
		JUMPSCARE.instance.Jumpscare (enemyType);
		PLAYER.instance.FreezePlayer (true);
		ENEMIES.instance.FreezeEnemies ();
		PLAYER_CANVAS.instance.Jumpscare ();
		Invoke ("RestartGame", 4);
	}

	void RestartGame () {
		MANAGER.instance.ResetGame ();
	}

	public void WinGame () {
		instance.AllowPausing (false);

		PlayWinSound ();
		PlayWinScreen ();

		Invoke ("GoToMainMenu", 7);
	}

	public void PlayWinScreen () {
		winScreen.SetActive (true);
	}

	void PlayWinSound () {
		var g = new GameObject ().AddComponent<AudioSource> ();
		g.clip = winsound;
		g.Play ();
	}

	void GoToMainMenu () {
		MANAGER.instance.FinishGame_ReturnToMenu ();
	}
}
