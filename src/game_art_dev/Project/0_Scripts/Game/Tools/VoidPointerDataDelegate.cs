/*
 * Callback type that takes a GameObject and its PointerEventData and returns nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public delegate void VoidPointerDataDelegate(GameObject go, PointerEventData eventData);
