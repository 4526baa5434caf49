/*
 * Logout confirmation view: Show stores a callback and binds OK and Cancel. Either click unbinds
 * both, calls the callback once with true or false, clears it and hides the view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SetLogOutView : MonoBehaviour
{
    public Text txtDesc;

    public GameObject goOk;
    public GameObject goCancel;
    

    Callback<bool> mCallBack;
    

    public void Show(Callback<bool> callBack)
    {
        gameObject.SetActive(true);
        mCallBack = callBack;

        EventTriggerManager.SetClickHandler(goOk, OnOk);
        EventTriggerManager.SetClickHandler(goCancel, OnCancel);

    }

    void OnOk(GameObject go, PointerEventData data)
    {
        Remove(true);
    }

    void OnCancel(GameObject go, PointerEventData data)
    {
        Remove(false);
    }

    /// <summary>
    /// Unbinding first and clearing the callback after calling it means each Show produces at most
    /// one callback.
    /// </summary>
    void Remove(bool ok)
    {
        EventTriggerManager.SetClickHandler(goOk, null);
        EventTriggerManager.SetClickHandler(goCancel, null);

        if (mCallBack != null)
        {
            mCallBack(ok);
            mCallBack = null;
        }
        gameObject.SetActive(false);
    }
}
