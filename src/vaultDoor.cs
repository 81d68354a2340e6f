/*
 * Runs a sliding vault door: Update toggles it on Space or left click when the player is within
 * three units, and FixedUpdate refreshes the prompt and moves the door and handle. isBusy blocks
 * new commands while a move is under way; locked stops opening but not closing. The door counts as
 * open, and stops blocking players and enemies, only when FinishOpening runs three seconds after
 * opening starts.
 */
using UnityEngine;

public class vaultDoor : MonoBehaviour
{

    
    AudioSource source;
    bool playerInrange;

    public Transform doorGraphic;
    public Transform handleGraphic;
    bool doorOpen; //lets player go through
    bool isOpening; //for moving
    bool isClosing; //for moving
    bool isBusy;

    public bool locked;

    public GameObject collider_doorclosed; //should be inactive when open 
    public GameObject enemyDisuader; //should be inactive when open
    public GameObject interactPrompt;


    public AudioClip sfx_open, sfx_close;
    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        U_Inputs();
    }

    private void FixedUpdate()
    {
        FU_Distance();
    }

    void FU_Distance()
    {
        float distanceToPlayer = Vector3.Distance(transform.position, PLAYER.instance.PlayerT().position);
        playerInrange = distanceToPlayer <= 3f;


        // The prompt is cleared each step and shown only when the door can be used.
        interactPrompt.GetComponent<TextMesh>().text = "";
        if (playerInrange && !isBusy && !locked)
        {
            interactPrompt.GetComponent<TextMesh>().text = "press \n SPACE";
        }

        if (isOpening)
        {
            // Rising at one unit per second, the 2.3 cap is reached in roughly 2.3 s, before
            // FinishOpening fires.
            if (doorGraphic.transform.localPosition.y < 2.3f)
            {
                doorGraphic.transform.position += (Vector3.up * Time.deltaTime * 1f);
                handleGraphic.Rotate(new Vector3(180, 0, 0) * Time.deltaTime, Space.Self);
            }
        }
        else if (isClosing)
        {
            if (doorGraphic.transform.localPosition.y > 0)
            {
                handleGraphic.Rotate(new Vector3(-720, 0, 0) * Time.deltaTime, Space.Self);
                // Closing falls ten times faster than opening, and any overshoot below 0 is
                // snapped back to exactly 0.
                doorGraphic.transform.position -= (Vector3.up * Time.deltaTime * 10f);
                Vector3 equalizer = doorGraphic.transform.localPosition;
                if (doorGraphic.transform.localPosition.y < 0)
                {
                    doorGraphic.transform.localPosition = new Vector3(equalizer.x, 0, equalizer.z);
                }
            }
        }
    }

    void U_Inputs()
    {
        if (playerInrange)
        {
            // Every door in range reacts to the same press.
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
            {
                ToggleDoor();
            }
        }
    }

    public void OpenDoor()
    {
        if (isBusy) { return; }
        if (locked) { return; }

        //play sound
        isBusy = true;
        source.PlayOneShot(sfx_open);
        isClosing = false;
        isOpening = true;

        Invoke(nameof(FinishOpening), 3f);
    }

    void FinishOpening()
    {
        doorOpen = true;
        collider_doorclosed.SetActive(false);
        this.enemyDisuader.SetActive(false);
        this.isBusy = false;
    }

    public void CloseDoor()
    {
        // A door still opening ignores close requests, including those from PLAYER.GainChocolate.
        if (isBusy) { return; }

        isBusy = true;

        isOpening = false;
        isClosing = true;
        source.PlayOneShot(sfx_close);
        doorOpen = false;
        // Unlike opening, the blockers return at once; isBusy clears after 0.5 s, while the drop
        // from 2.3 takes about 0.23 s.
        collider_doorclosed.SetActive(true);
        this.enemyDisuader.SetActive(true);
        Invoke(nameof(BecomeNotBusy), 0.5f);
    }

    void ToggleDoor()
    {
        if (isBusy) { return; }
        // doorOpen is set only in FinishOpening, and until then isBusy has already returned from
        // this call.
        if (doorOpen)
        {
            CloseDoor();
        }
        else
        {
            OpenDoor();
        }
    }

    void BecomeNotBusy()
    {
        isBusy = false;
    }
}
