/*
 * Marks the player's own location on the big map. A tap on CanClickArea broadcasts
 * CLICK_MY_LOCATION with the world position of the no-defense icon. The click handler is attached
 * in Start and detached in OnDestroy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using NetProto;
using Common.Tools;
using Common.Base;

public class Map_SelfPoint : MonoBehaviour {

    public GameObject EffectOfHaveMainBaseDefense;
    public Image IconOfHaveMainBaseDefense;
    public Image IconOfHaveMainBaseDefense1;
    public Image IconOfNotHaveMainBaseDefense;
    public GameObject CanClickArea;

    // Use this for initialization
    void Start () 
    {
        EventTriggerManager.SetClickHandler(CanClickArea, OnClickEvent);
    }
    
    // Update is called once per frame
    void Update () 
    {
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(CanClickArea, null);
    }

    public void RefreshEventIcon()
    {
    }

    public void OnClickEvent(GameObject obj, PointerEventData eventData)
    {
        // Taps that end a camera drag are ignored, so dragging the map never triggers the
        // broadcast.
        if (MapCameraController.IsDraggedInCurClick)
        {
            return;
        }
        Messenger.Broadcast<Vector3>("CLICK_MY_LOCATION", IconOfNotHaveMainBaseDefense.gameObject.transform.position);
    }
}
