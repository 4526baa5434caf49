/*
 * MonoBehaviour for an enemy stronghold panel with no members.
 */
using UnityEngine;
public class EnemyStrongholdPanel : MonoBehaviour {
}
