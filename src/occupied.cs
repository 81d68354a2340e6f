/*
 * Marks an object with a public occupied flag; it holds no logic.
 */
using UnityEngine;




public class occupied : MonoBehaviour
{
   
    public bool isOccupied;
}
