/*
 * Shows the disclaimer for at most 30 seconds, then unloads it and opens the main menu; after two
 * seconds a key or click closes it early.
 */
using UnityEngine;

public class MANAGER_DISCLAIMER : MonoBehaviour
{

    public static MANAGER_DISCLAIMER instance;
    bool canSkip;
    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Invoke(nameof(AllowSkip), 2f);
        Invoke(nameof(CloseDisclaimer), 30f);
    }

    void AllowSkip()
    {
        canSkip = true;
    }

    void Update()
    {
        if (!canSkip) { return; }

        // anyKey is true while a key is held, so a key already down when skipping unlocks closes
        // it at once.
        if (Input.anyKey || Input.GetMouseButtonDown(0))
        {
            CloseDisclaimer();
        }
    }


    void CloseDisclaimer()
    {
        MANAGER.instance.UnloadScene("Disclaimer");
        MANAGER.instance.LoadMainMenu();
    }

}
