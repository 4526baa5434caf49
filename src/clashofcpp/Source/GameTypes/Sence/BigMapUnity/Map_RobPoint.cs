/*
 * Declares an empty map point component with no fields or behaviour.
 */
using UnityEngine;

public class Map_RobPoint : MonoBehaviour {
}
