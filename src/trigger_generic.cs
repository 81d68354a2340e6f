/*
 * Calls the named method on recipient via SendMessage when a PlayerController collider enters, and
 * destroys its own object afterwards if singleUse is set.
 */
using UnityEngine;

public class trigger_generic : MonoBehaviour
{
    public GameObject recipient;
    public string message;
    public bool singleUse = true;

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.GetComponent<PlayerController>())
        {
            recipient.SendMessage(message);
            if (singleUse)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
