/*
 * Plays or pauses the attached AudioSource according to MANAGER.allowMusic, checking on start and
 * again each time the object is enabled.
 */
using UnityEngine;

public class music_muter : MonoBehaviour
{
    private void Start()
    {
        CheckMuteStatus();
    }

    private void OnEnable()
    {
        CheckMuteStatus();
    }

    public void CheckMuteStatus()
    {
        if (MANAGER.instance.allowMusic)
        {
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().Pause();
        }
    }

}
