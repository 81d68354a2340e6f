/*
 * Runs the credits: input is ignored for two seconds, then any key press or left click unloads the
 * credits scene, which also closes on its own after 30 seconds.
 */
using UnityEngine;

public class MANAGER_CREDITS : MonoBehaviour
{

    bool canSkip;
    void Start()
    {
        Invoke(nameof(AllowSkip), 2f);
        Invoke(nameof(CloseCredits), 30f);
    }

    void AllowSkip()
    {
        canSkip = true;
    }

    void Update()
    {
        if (!canSkip) { return; }

        if(Input.anyKeyDown || Input.GetMouseButtonDown(0))
        {
            CloseCredits();
        }
    }


    void CloseCredits()
    {
        MANAGER.instance.UnloadScene("Credits");
    }
}
