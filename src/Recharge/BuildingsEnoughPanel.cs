/*
 * Shows a confirmation panel whose title and description are both formatted from the same string
 * array. The stored callback runs only when the continue button is pressed; close and cancel just
 * hide the panel. Every exit deactivates the panel and unbinds all three click handlers, so each
 * use needs a fresh Show call to rebind them.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BuildingsEnoughPanel : MonoBehaviour
{
    public Text txtTitel;
    public Text txtDesc;
    public GameObject goClose;
    public GameObject goGoon;
    public GameObject goCancel;
    private Callback mCallBack;
    public void Show(string[] str, Callback callback)
    {
        gameObject.SetActive(true);
        mCallBack = callback;
        txtTitel.text = string.Format(Lang.GetUIString(210514), str);
        txtDesc.text = string.Format(Lang.GetUIString(210515), str);
        EventTriggerManager.SetClickHandler(goClose, Hide);
        EventTriggerManager.SetClickHandler(goCancel, Hide);
        EventTriggerManager.SetClickHandler(goGoon, OnGoOn);
    }

    private void Hide(GameObject go, PointerEventData data)
    {
        Remove(0);
    }

    private void OnGoOn(GameObject go, PointerEventData data)
    {
        Remove(1);
    }

    private void Remove(int type)
    {
        gameObject.SetActive(false);
        EventTriggerManager.SetClickHandler(goClose, null);
        EventTriggerManager.SetClickHandler(goCancel, null);
        EventTriggerManager.SetClickHandler(goGoon, null);
        // The callback is cleared after it runs, so it fires once per Show.
        if (type == 1 && mCallBack != null)
        {
            mCallBack();
            mCallBack = null;
        }
    }
}
