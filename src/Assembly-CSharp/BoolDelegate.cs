/*
 * Callback signature passing a Unity GameObject together with a boolean state.
 */
using UnityEngine;

public delegate void BoolDelegate(GameObject go, bool state);
