/*
 * Declares a component type with no members.
 */
using UnityEngine;

public class enemy_jumpscareTrigger : MonoBehaviour {

}
