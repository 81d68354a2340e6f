/*
 * Reveals map markers: PlaceMarker activates the child of markersParent at the given index, which
 * must exist.
 */
using UnityEngine;

public class MAP : MonoBehaviour
{

    public static MAP instance;

    public Transform markersParent;

    private void Awake()
    {
        instance = this;
    }
    public void PlaceMarker(int id)
    {
        markersParent.GetChild(id).gameObject.SetActive(true);
    }

}
