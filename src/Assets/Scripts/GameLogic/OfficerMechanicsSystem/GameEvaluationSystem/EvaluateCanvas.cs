/*
 * Asks the player whether to leave a rating. No only closes the panel. Yes calls the SDK's comment
 * page and leaves the panel open. The click handlers are attached and detached through the base
 * class's add and remove overrides.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class EvaluateCanvas : UIPanel {

    public GameObject btnNo;
    public GameObject btnYes;

    protected override void OnOpenPanel()
    {

    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(btnNo, ClosePanel);
        EventTriggerManager.SetClickHandler(btnYes, OnYesHandler);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(btnNo, null);
        EventTriggerManager.SetClickHandler(btnYes, null);
    }

    void OnYesHandler(GameObject go, PointerEventData data)
    {
        print("伪装评论引导接口");
        SDKFactory.GetInterface.GoToComment();
    }

    protected override void OnClosePanel()
    {

    }
}
