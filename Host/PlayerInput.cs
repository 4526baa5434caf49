// The player's finger. A tap or a drag is one touch over frames, as on the phone: the down frame, a frame per move
// step, the up frame. Input shows the touch (and the mouse it simulates) to code that polls it; a UI object gets it
// through the EventSystem as Unity's input module sends it (enter, down up the hierarchy, initializePotentialDrag,
// begin drag / drag, up, click, end drag, exit); an object of the world (a collider or OnMouse* handlers, not under a
// Canvas) gets OnMouseDown / OnMouseDrag / OnMouseUp(AsButton) as Unity sends them, the UI not being under
// the finger.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class PlayerInput
{
    const float DragThreshold = 10f, StepLength = 25f;

    static EventSystem System
    {
        get
        {
            if (EventSystem.current != null) return EventSystem.current;
            var go = new GameObject("EventSystem");
            Object.DontDestroyOnLoad(go);
            return go.AddComponent<EventSystem>();
        }
    }

    public static void Click(GameObject go) => Touch(go, Vector2.zero, true);

    public static void Drag(GameObject go, float dx, float dy) => Touch(go, new Vector2(dx, dy), false);

    // Typing into an InputField: a tap focuses it and selects all it held; each key replaces it with the text so far
    // (onValueChanged each time); Enter ends the edit (onEndEdit).
    public static void Type(GameObject go, string text)
    {
        Click(go);
        var field = go.GetComponent<InputField>();
        if (field == null) return;
        if (text.Length == 0) field.text = "";
        for (int i = 1; i <= text.Length; i++) field.text = text.Substring(0, i);
        field.onEndEdit.Invoke(field.text);
    }

    static readonly string[] mouseMessages = { "OnMouseDown", "OnMouseDrag", "OnMouseUp", "OnMouseUpAsButton" };

    static bool IsWorld(GameObject go)
    {
        if (go.transform is RectTransform || go.GetComponentInParent<Canvas>() != null) return false;
        return go.GetComponents<Component>().Any(c => c is Collider || c is Collider2D
            || (c is MonoBehaviour && mouseMessages.Any(m => c.GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)));
    }

    static void Finger(Vector2 position, TouchPhase phase)
    {
        Input.mousePosition = position;
        Input.SetTouches(new Touch { position = position, phase = phase });
    }

    // full-screen popups whose canvas lies above the others: while one is up, a touch reaches only its own canvas
    static readonly string[] Popups = { "GeneralGetObjsCanvas/MGeneralGetObjsPanel" };

    // the open popup that takes a touch meant for go (null: none)
    public static GameObject Cover(GameObject go) =>
        Popups.Select(Game.Find).FirstOrDefault(p => p != null && p.activeInHierarchy && !go.transform.IsChildOf(p.transform.parent));

    static void Touch(GameObject go, Vector2 move, bool click)
    {
        var es = System;
        bool world = IsWorld(go);
        var top = go.transform;
        while (top.parent != null) top = top.parent;
        bool hung = !world && go.GetComponentInParent<Canvas>() == null && !(top is RectTransform);   // UI hung on a world object (the commander's skill image)
        var pos = (world || hung) && Camera.main != null ? (Vector2)Camera.main.WorldToScreenPoint(go.transform.position) : (Vector2)go.transform.position;
        es.SetPointer(pos, world ? null : go);
        Finger(pos, TouchPhase.Began);
        Input.SetMouseButton(0, true);
        var e = world ? null : Press(es, go, pos);
        if (world) go.SendMessage("OnMouseDown");
        PlayerLoop.Frame();

        int steps = Mathf.CeilToInt(move.magnitude / StepLength);
        for (int i = 0; i < steps; i++)
        {
            var d = move / steps;
            pos += d;
            es.SetPointer(pos, world ? null : go);
            Finger(pos, TouchPhase.Moved);
            if (world) go.SendMessage("OnMouseDrag"); else Move(e, pos, d);
            PlayerLoop.Frame();
        }

        Finger(pos, TouchPhase.Ended);
        if (steps > 0) es.SetPointer(pos, null);   // a finger dragged away is lifted over what lies there, not over the thing it dragged
        Input.SetMouseButton(0, false);
        if (world) { go.SendMessage("OnMouseUp"); if (click) go.SendMessage("OnMouseUpAsButton"); }
        else PlayerLoop.EarlyUpdate = () => Release(go, e);   // up and click first in the up frame: what they enable updates from the next
        PlayerLoop.Frame();
        Input.SetTouches();
    }

    static PointerEventData Press(EventSystem es, GameObject go, Vector2 position)
    {
        var e = new PointerEventData(es)
        {
            pointerId = 0, position = position, pressPosition = position, delta = Vector2.zero, button = PointerEventData.InputButton.Left,
            eligibleForClick = true, dragging = false, useDragThreshold = true, clickCount = 1, clickTime = Time.realtimeSinceStartup,
            pointerCurrentRaycast = new RaycastResult { gameObject = go, screenPosition = position },
        };
        e.pointerPressRaycast = e.pointerCurrentRaycast;
        if (ExecuteEvents.GetEventHandler<ISelectHandler>(go) != es.currentSelectedGameObject) es.SetSelectedGameObject(null, e);
        e.pointerEnter = go;
        for (var t = go.transform; t != null; t = t.parent) ExecuteEvents.Execute(t.gameObject, e, ExecuteEvents.pointerEnterHandler);
        var pressed = ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerDownHandler);
        if (pressed == null) pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
        e.pointerPress = pressed;
        e.rawPointerPress = go;
        e.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(go);
        if (e.pointerDrag != null) ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.initializePotentialDrag);
        return e;
    }

    static void Move(PointerEventData e, Vector2 position, Vector2 delta)
    {
        e.position = position;
        e.delta = delta;
        if (e.pointerDrag == null) return;
        if (!e.dragging && (!e.useDragThreshold || (e.pressPosition - e.position).sqrMagnitude >= DragThreshold * DragThreshold))
        {
            ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.beginDragHandler);
            e.dragging = true;
        }
        if (!e.dragging) return;
        if (e.pointerPress != e.pointerDrag)
        {
            ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerUpHandler);
            e.eligibleForClick = false;
            e.pointerPress = null;
            e.rawPointerPress = null;
        }
        ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.dragHandler);
    }

    static void Release(GameObject go, PointerEventData e)
    {
        e.delta = Vector2.zero;
        var under = new List<RaycastResult>();   // what lies under the finger: a drop's target
        System.RaycastAll(e, under);
        ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerUpHandler);
        var clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
        if (e.pointerPress == clickHandler && e.eligibleForClick) ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerClickHandler);
        else if (e.pointerDrag != null && e.dragging) ExecuteEvents.ExecuteHierarchy(under.Select(r => r.gameObject).FirstOrDefault(), e, ExecuteEvents.dropHandler);
        e.eligibleForClick = false;
        e.pointerPress = null;
        e.rawPointerPress = null;
        if (e.pointerDrag != null && e.dragging) ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.endDragHandler);
        e.dragging = false;
        e.pointerDrag = null;
        for (var t = go.transform; t != null; t = t.parent) ExecuteEvents.Execute(t.gameObject, e, ExecuteEvents.pointerExitHandler);
        e.pointerEnter = null;
    }
}
