/*
 * Holds the main menu's button handlers, each forwarding to the scene manager, the options panel
 * or the application.
 */
using UnityEngine;

public class MANAGER_MAINMENU : MonoBehaviour
{
    public static MANAGER_MAINMENU instance;


    private void Awake()
    {
        instance = this;
    }
    public void Button_Start()
    {
        MANAGER.instance.EnterGameScene();
        //load game scene and close main menu scene
    }
    public void Button_Options()
    {
        OPTIONS.instance.OpenMenu(true);
    }
    public void Button_Credits()
    {
        //load credits scene
        MANAGER.instance.LoadScene("Credits");
    }
    public void Button_Quit()
    {
        // Has no effect when running in the editor.
        Application.Quit();
    }
    public void Button_GameJolt()
    {
        // Opens an external web page in the default browser; the other link buttons below do the
        // same.
        Application.OpenURL("https://gamejolt.com/@TordeNix");
    }
    public void Button_Itch()
    {
        Application.OpenURL("https://tordenix.itch.io/");
    }
    public void Button_Patreon()
    {
        Application.OpenURL("https://www.patreon.com/TordeNix");
    }
}
