/*
 * Represents one way to obtain something: InitAccess sets its label and shows either the go button
 * or the lock button, and both buttons run the same callback from the AccessData.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageAccessItem : MonoBehaviour
{
    public Text TextAccess;
    public Button ButtonGo;
    public Button ButtonLock;



   AccessData mAccessData;

    void Start()
    {
        EventTriggerManager.SetClickHandler(ButtonGo.gameObject, OnButtonGoClick);
        EventTriggerManager.SetClickHandler(ButtonLock.gameObject, OnButtonLockClick);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonGo.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonLock.gameObject, null);
    }

    void OnButtonLockClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Both buttons call mCallBack, so InitAccess must have run with a callback before any
        // click.
        mAccessData.mCallBack();
    }
    void OnButtonGoClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        mAccessData.mCallBack();
    }

    void Update()
    {

    }

    internal void InitAccess(AccessData accessData)
    {
        mAccessData = accessData;
        TextAccess.text = mAccessData.access_Str;
        // iflock picks which of the two buttons is visible; exactly one of them is shown.
        ButtonLock.gameObject.SetActive(mAccessData.iflock);
        ButtonGo.gameObject.SetActive(!mAccessData.iflock);
    }
}
