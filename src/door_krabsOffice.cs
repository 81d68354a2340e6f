using UnityEngine;

public class door_krabsOffice : MonoBehaviour {
	public GameObject collider_closed;
	void Start () {
		Open ();
	}

	public void Open () {
		// Opening only turns off the blocking collider, and Close turns it back on.
		collider_closed.SetActive (false);
	}
	public void Close () {
		collider_closed.SetActive (true);
	}
}
