/*
 * Callback type that takes only a GameObject and returns nothing.
 */
using UnityEngine;
public delegate void VoidDelegate(GameObject go);
