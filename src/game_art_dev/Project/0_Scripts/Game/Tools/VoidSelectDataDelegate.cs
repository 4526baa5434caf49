/*
 * Callback type that takes a GameObject and its BaseEventData and returns nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public delegate void VoidSelectDataDelegate(GameObject go, BaseEventData eventData);
