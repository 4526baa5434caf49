/*
 * Callback signature passing two Unity GameObjects, go first and obj second.
 */
using UnityEngine;

public delegate void ObjectDelegate(GameObject go, GameObject obj);
