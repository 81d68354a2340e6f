/*
 * Drives the in-game HUD: it turns on the jumpscare overlay, spawns mission brief popups, and
 * shows or hides the dialogue box and its text.
 */
using UnityEngine;
using UnityEngine.UI;


public class PLAYER_CANVAS : MonoBehaviour
{

   
    public static PLAYER_CANVAS instance;

    public GameObject jumpscare;

    public GameObject missionBriefPref;
    public Transform missionBriefParent;

    public GameObject dialogueScreen;
    public Text dialogueText;
    public Animator dialogueAnim;
    void Awake()
    {
        instance = this;
    }

    public void Jumpscare()
    {
        jumpscare.SetActive(true);
    }

    public void MissionBrief(string text)
    {
        // Briefs are always shown in lower case.
        text = text.ToLower();
        Instantiate(missionBriefPref, missionBriefParent).GetComponent<missionBrief>().BriefMission(text);
    }

    public void DialogueScreen(bool state)
    {
        if (state)
        {
            // Only entering activates the panel; leaving just fires the exit trigger and leaves
            // the panel's active flag as it is.
            dialogueScreen.SetActive(state);
            dialogueAnim.SetTrigger("enter");
        }
        else
        {
            dialogueAnim.SetTrigger("exit");
        }
    }

    public void SetDialogueText(string text)
    {
        dialogueText.text = text;
    }
}
