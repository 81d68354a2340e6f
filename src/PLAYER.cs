/*
 * Acts as the player hub: it remembers the player body's transform, whether the chocolate is held
 * and whether input is frozen, and passes gameplay events on to doors, enemies, the HUD and the
 * game singleton. playerT is found in Start from the child carrying PlayerController, so PlayerT
 * returns null until Start has run. Any left click or Space press plays the click sound.
 */
using UnityEngine;

public class PLAYER : MonoBehaviour
{

    public static PLAYER instance;

    //top level, events that necessitate communicating to an unknown amount of object or propogate game logic

    public GameObject player_canvas;

    public AudioSource clickSoundSource;


    //both of these objects are equipped in separate sections
    public GameObject chocolateInHand;
    bool hasChocolate;
    public vaultDoor[] doorCloseUponChocolate;
    public GameObject trigger_ChasePlayerLock; //gets unlocked when player gets an item
    public GameObject finalPathBlockage;
    public GameObject music_chase; //gets enabled when player gets an item, basically to signal the items have been colledcted
    bool hasLantern;
    public GameObject[] lanternParts;

    bool playerFrozen;

    Transform playerT;

    private void Awake()
    {
        instance = this;

        // Activated here so the player UI is on from the first frame, whatever its saved state.
        player_canvas.SetActive(true);
    }

    public bool PlayerFrozen()
    {
        return playerFrozen;
    }

    private void Update()
    {
        //cheats
        if (Application.isEditor)
        {
            if (Input.GetKeyDown(KeyCode.F1))
            {
                // Editor-only shortcuts: F1 drops the chocolate three units in front of the
                // player, F2 removes the chaser, F3 triggers jumpscare 0 and F4 wins the game.
                FindObjectOfType<chocolate_pickup>().transform.position = playerT.position + playerT.forward * 3f;
            }
            if (Input.GetKeyDown(KeyCode.F2))
            {
                Destroy(FindObjectOfType<enemy_chaser>().gameObject);
            }
            if (Input.GetKeyDown(KeyCode.F3))
            {
                JUMPSCARE.instance.Jumpscare(0);
            }
            if (Input.GetKeyDown(KeyCode.F4))
            {
                GAME.instance.WinGame();
            }
        }

        if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space))
        {
            ClickSound();
        }
    }

    void ClickSound()
    {
        clickSoundSource.Play();
    }

    public void GainChocolate()
    {
        // Picking up the chocolate starts the chase: listed doors shut, the chase music, chase
        // trigger and final blockage switch on, and the mr_krabs object moves to its final
        // location and advances its dialogue group.
        chocolateInHand.SetActive(true);
        ENEMIES.instance.EnableChaser();
        hasChocolate = true;

        foreach(vaultDoor vd in doorCloseUponChocolate)
        {
            // CloseDoor ignores a door that is busy, so a door still opening is left to finish
            // opening.
            vd.CloseDoor();
        }

        music_chase.SetActive(true);
        trigger_ChasePlayerLock.SetActive(true);
        finalPathBlockage.SetActive(true);
        GAME.instance.OpenKrabsDoor();

        PLAYER_CANVAS.instance.MissionBrief("Return to Mr. Krabs!");
        FindObjectOfType<mr_krabs>().MoveToFinalLocation();
    }

    public void GainLantern()
    {   
        foreach(GameObject go in lanternParts)
        {
            go.SetActive(true);
        }
    }

    public bool HasChocolate()
    {
        return hasChocolate;
    }

    public void FreezePlayer(bool state = true)
    {
        playerFrozen = state;

        // Freezing disables the controller and every WeaponSway in the scene; unfreezing
        // re-enables them.
        playerT.GetComponent<PlayerController>().enabled = !state;
        foreach (WeaponSway ws in FindObjectsOfType<WeaponSway>())
        {
            ws.enabled = !state;
        }
    }

    private void Start()
    {
        playerT = GetComponentInChildren<PlayerController>().transform;
    }

    public Transform PlayerT()
    {
        return playerT;
    }
}
