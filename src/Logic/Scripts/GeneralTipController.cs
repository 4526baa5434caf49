/*
 * Shows a hint while the pointer is held on this object: pressing asks GeneralAccessCanvas to show
 * the stored description and name at this object's position, and releasing closes it. SetTips must
 * supply a description first, or a press shows nothing.
 */
using Common.Base;
using UnityEngine;

public class GeneralTipController : MonoBehaviour
{

    [HideInInspector]
    private string tipName = string.Empty;

    [HideInInspector]
    private string tipDes = string.Empty;

    void Start()
    {
        EventTriggerManager.SetUpHandler(this.gameObject, OnImageItemKuangUp);
        EventTriggerManager.SetDownHandler(this.gameObject, OnImageItemKuangDown);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetUpHandler(this.gameObject, null);
        EventTriggerManager.SetDownHandler(this.gameObject, null);
    }

    /// <summary>
    /// Parameters come in the order description, then name.
    /// </summary>
    public void SetTips(string pDes, string pName)
    {
        tipName = pName;
        tipDes = pDes;
    }

    void OnImageItemKuangDown(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        // With no description the press shows nothing, but release still calls CloseTip.
        if (tipDes == string.Empty)
        {
            return;
        }
        MonoSceneSingleton<GeneralAccessCanvas>.GetInstance().ShowTip(tipDes, tipName, this.transform.position);
    }

    void OnImageItemKuangUp(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        MonoSceneSingleton<GeneralAccessCanvas>.GetInstance().CloseTip();
    }
}
