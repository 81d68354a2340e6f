/*
 * Controls the character the player reports back to: it turns its model to face the player and
 * plays lines from dialogueGroups one at a time while the player is frozen. Group 0 is used first;
 * MoveToFinalLocation moves on to group 1 and re-arms the dialogue trigger, and closing group 1
 * wins the game. Space steps through lines only while a dialogue is open.
 */
using UnityEngine;

public class mr_krabs : MonoBehaviour
{
    Transform lookCompass; //for the krabs model to look at the player
    Transform krabsGraphic; //for the krabs model to look at the player

    public Transform finalLocationMarker; //for when our dialogued player finally climbs the gates
    public SkinnedMeshRenderer meshRenderer;
    public Material krabsMaterial_happy;
    
    public GameObject dialogueTrigger;
    public dialogueGroup[] dialogueGroups;
    int currentDialogueGroup; //switch when last line of dialogue completes
    int currentDialogueElement;

    bool inDialogue;

    public AudioSource source_dialogue;
    void Start()
    {
        krabsGraphic = transform.GetChild(0).transform;

        // An empty child at the origin, used only to work out the facing rotation.
        lookCompass = new GameObject().transform;
        lookCompass.SetParent(this.transform);
        lookCompass.localPosition = Vector3.zero;
    }

    void FixedUpdate()
    {
        Vector3 targetPos = PLAYER.instance.PlayerT().position;
        // Flattening the target to the model's height limits the turn to yaw.
        targetPos.y = krabsGraphic.position.y;
        lookCompass.LookAt(targetPos);
        lookCompass.Rotate(0, 0, 0);


        // Turns at most 50 degrees per second toward the player.
        krabsGraphic.rotation = Quaternion.RotateTowards(krabsGraphic.rotation, lookCompass.rotation, Time.deltaTime * 50f);

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            AdvanceDialogue();
            
        }
    }

    public void MoveToFinalLocation()
    {
        transform.position = finalLocationMarker.position;
        transform.rotation = finalLocationMarker.rotation;
        dialogueTrigger.SetActive(true);
        currentDialogueElement = 0;
        currentDialogueGroup++;

        SwitchToHappyMaterial();
    }

    void SwitchToHappyMaterial()
    {
        meshRenderer.material = krabsMaterial_happy;
    }

    public void EngageDialogue()
    {
        inDialogue = true;
        // The trigger stays off until MoveToFinalLocation turns it back on.
        dialogueTrigger.SetActive(false);
        PLAYER.instance.FreezePlayer(true);
        PLAYER_CANVAS.instance.DialogueScreen(true);
        SetDialogueText();
        // Pausing stays off until the dialogue closes.
        GAME.instance.AllowPausing(false);
    }

    void CloseDialogue()
    {
        inDialogue = false;
        PLAYER.instance.FreezePlayer(false);
        PLAYER_CANVAS.instance.DialogueScreen(false);

        // currentDialogueGroup is 1 only after MoveToFinalLocation, so closing the first
        // conversation does not win.
        if(currentDialogueGroup == 1)
        {
            //win game
            GAME.instance.WinGame();
        }
        GAME.instance.AllowPausing(true);
    }

    void AdvanceDialogue()
    {
        if (!inDialogue) { return; }

        // With three elements, engaging shows element 0, presses show 1 and 2, and the third press
        // reaches 3 and closes.
        currentDialogueElement++;

        bool dialogueEnd = false; //when there are no more elements/groups to play in the dialogue

        if(currentDialogueElement >= dialogueGroups[currentDialogueGroup].elements.Length)
        {
            dialogueEnd = true;
        }

        if (dialogueEnd)
        {
            CloseDialogue();
        }
        else
        {
            SetDialogueText();
        }

    }

    void SetDialogueText()
    {
        PLAYER_CANVAS.instance.SetDialogueText(dialogueGroups[currentDialogueGroup].elements[currentDialogueElement].content);

        var vc = dialogueGroups[currentDialogueGroup].elements[currentDialogueElement].voiceClip;
        // Lines without a voice clip just show text.
        if(vc != null)
        {
            source_dialogue.PlayOneShot(vc);
        }
    }
}
