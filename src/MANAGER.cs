/*
 * Loads and unloads scenes additively on top of the scene holding this object, which none of these
 * methods unload, so it persists while the disclaimer, main menu, credits and game scene come and
 * go. Other classes reach it through the static instance and call the public scene methods. Each
 * load runs as a coroutine that shows the loading screen until the operation finishes. Cursor
 * state follows the scene changes: menus unlock it and entering the game locks it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MANAGER : MonoBehaviour
{
    public static MANAGER instance;

    private string gameScene = "SampleScene";

    public GameObject loadingscreen;
    public bool allowMusic = true;

    void Awake()
    {
        instance = this;
    }

    public void AllowMusic(bool state)
    {
        allowMusic = state;

        var m = FindObjectOfType<music_muter>();
        if (m != null)
        {
            m.CheckMuteStatus();
        }
    }

    private void Start()
    {

        // The editor skips the disclaimer and opens the main menu directly; builds start on the
        // disclaimer.
        string targetScene = "MainMenu";
        if (!Application.isEditor)
        {
            targetScene = "Disclaimer";
        }

        if (!SceneManager.GetSceneByName(targetScene).isLoaded)
        {
            LoadScene(targetScene);
        }
        
    }

    void UnlockCursor()
    {
        CursorLock(false);
    }

    public void CursorLock(bool state)
    {
        // true hides the cursor and locks it; false shows it and releases the lock set just above.
        Cursor.visible = !state;
        Cursor.lockState = CursorLockMode.Locked;
        if (state == false)
        {
            Cursor.lockState = CursorLockMode.None;
        }
    }

    public void LoadMainMenu()
    {
        UnloadScene(gameScene);
        LoadScene("MainMenu");
        CursorLock(false);
    }

    public void FinishGame_ReturnToMenu()
    {
        UnloadScene(gameScene);
        LoadScene("MainMenu");
        CursorLock(false);
        // Credits loads alongside the menu and is never made the active scene, so it sits on top
        // of the menu.
        LoadScene("Credits");
    }

    public void ResetGame()
    {
        UnloadScene(gameScene);
        // The game scene is reloaded one second after the unload is requested, not in the same
        // frame.
        Invoke(nameof(LoadGameScene), 1f);
    }

    void LoadGameScene()
    {
        LoadScene(gameScene);

        CursorLock(true);
        // Pausing is switched back on only after a one-second delay.
        Invoke(nameof(AllowPausing), 1f);
    }

    void AllowPausing()
    {
        GAME.instance.AllowPausing(true);
    }

    public void EnterGameScene()
    {
        UnloadScene("MainMenu");
        LoadGameScene();
    }

    public void LoadScene(string sceneName, bool fade = true)
    {
        // Stops a second additive copy of a scene that is already loaded.
        if (!SceneManager.GetSceneByName(sceneName).isLoaded)
        {
            StartCoroutine(SceneLoadCoroutine(sceneName, fade));
        }

    }

    IEnumerator SceneLoadCoroutine(string sceneName, bool fade)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
        loadingscreen.SetActive(true);
        while (!async.isDone)
        {
            yield return null;
        }
        loadingscreen.SetActive(false);

        // Credits is kept out of the active-scene role so the scene beneath keeps it.
        if(sceneName != "Credits")
        {
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(sceneName));
        }
    }

    public void UnloadScene(string sceneName)
    {
       // The unload is requested without waiting for it to finish.
       if(SceneManager.GetSceneByName(sceneName).isLoaded)
       {
            SceneManager.UnloadSceneAsync(sceneName);
       } 
    }

    IEnumerator UnloadSceneCoroutine(string sceneName, bool fade)
    {
        yield return new WaitForSeconds(0);
        if (SceneManager.GetSceneByName(sceneName).isLoaded)
        {
            SceneManager.UnloadSceneAsync(sceneName);
        }
    }

}
