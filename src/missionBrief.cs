/*
 * Fills a popup's text and keeps it up for 0.07 seconds per character with a three-second floor,
 * then plays its close animation and destroys it two seconds later.
 */
using UnityEngine;

public class missionBrief : MonoBehaviour
{
    Animator animator;
    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void BriefMission(string text)
    {
        GetComponentInChildren<UnityEngine.UI.Text>().text = text;
        // For example, 20 characters give 1.4 s, raised to 3; 60 characters give 4.2 s.
        float openingTime = text.Length * 0.07f;
        if(openingTime < 3f)
        {
            openingTime = 3f;
        }
        Invoke(nameof(Close), openingTime);
    }

    void Close()
    {
        animator.SetTrigger("close");
        Destroy(gameObject, 2f);
    }
}
