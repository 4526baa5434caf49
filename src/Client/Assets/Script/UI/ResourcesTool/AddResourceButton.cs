/*
 * When clicked, opens the Addresourse panel for the resource type set on this button, passed as an
 * int. When that panel closes, a callback registered with SetCloseCallBack runs once.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;

public class AddResourceButton : MonoBehaviour
{
    public SourceType resType;
    public Text txtRes;

    private Callback mCallback;

    private void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnShowAddResourcePanel);
    }

    // 资产添加面板
    private void OnShowAddResourcePanel(GameObject go, UnityEngine.EventSystems.PointerEventData data)
    {
        MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.Addresourse, new DialogData((int)(resType)), new Callback(OnClose));        
    }

    private void OnClose()
    {
        // 关闭资产界面回调
        if (mCallback != null)
        {
            mCallback();
            // Cleared after running, so a registered callback fires for a single close only.
            mCallback = null;
        }

        // 资产数量更新通知
        RefreshText();
    }
    
    private void RefreshText()
    {
    }

    public void SetCloseCallBack(Callback pCallback)
    {
        mCallback = pCallback;
    }
}
