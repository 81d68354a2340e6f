/*
 * Backs the options panel: slider callbacks copy their values into the global audio volume and the
 * lookSensitivity field, and OpenMenu shows or hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class OPTIONS : MonoBehaviour
{
    public static OPTIONS instance;

    [HideInInspector] public bool pauseMenuOpen;
    public GameObject pauseMenu;

    public Slider slider_vol;
    public Slider sensitivity;

    public float lookSensitivity = 2f;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Volume starts at 0.6 each time this runs, regardless of where the volume slider sits.
        AudioListener.volume = 0.6f;
    }

    public void OpenMenu(bool state)
    {
        if(state != pauseMenuOpen)
        {
            // pauseMenuOpen mirrors the last requested state.
            pauseMenuOpen = state;
        }
        pauseMenu.SetActive(state);
    }

    public void Button_ToggleFullscreen()
    {
        Screen.fullScreen = !Screen.fullScreen;
    }

    public void Slider_Volume()
    {
        AudioListener.volume = slider_vol.value;
    }

    public void Slider_Sensitivity()
    {
        lookSensitivity = sensitivity.value;
    }
}
