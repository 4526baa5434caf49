/*
 * Callback signature passing a Unity GameObject together with a float delta.
 */
using UnityEngine;

public delegate void FloatDelegate(GameObject go, float delta);
