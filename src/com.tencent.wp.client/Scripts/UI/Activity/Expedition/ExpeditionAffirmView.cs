/*
 * Hides a confirmation panel: cancelling clears the click handlers on the ok and cancel objects,
 * then deactivates the panel's GameObject.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ExpeditionAffirmView: MonoBehaviour
{
    public GameObject goOk;

    public GameObject goCancel;

    private void OnCancel(GameObject go, PointerEventData data)
    {
        DoCloseView();
    }

    private void DoCloseView()
    {
        EventTriggerManager.SetClickHandler(goOk, null);
        EventTriggerManager.SetClickHandler(goCancel, null);
        gameObject.SetActive(false);
    }
}
