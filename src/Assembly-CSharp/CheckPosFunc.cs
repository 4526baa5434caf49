/*
 * Predicate signature taking a Unity Vector2 and returning a boolean.
 */
using UnityEngine;

public delegate bool CheckPosFunc(Vector2 vec);
