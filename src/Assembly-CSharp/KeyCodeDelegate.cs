/*
 * Callback signature passing a Unity GameObject together with a Unity KeyCode.
 */
using UnityEngine;

public delegate void KeyCodeDelegate(GameObject go, KeyCode key);
