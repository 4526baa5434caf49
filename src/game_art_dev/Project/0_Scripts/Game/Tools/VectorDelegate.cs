/*
 * Callback type that takes a GameObject and a Vector2 delta and returns nothing.
 */
using UnityEngine;

public delegate void VectorDelegate(GameObject go, Vector2 delta);
