/*
 * Notice panel with a single close button, wired in Start. Closing runs the callback and hides the
 * panel instead of destroying it, so Init can refill it for reuse.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MessageBoxMaintainCanvas : MonoBehaviour
{
    public Text mInfo;
    public GameObject mCloseBtn;
    private Callback mCallBack;

    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, CloseBtn);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Init(string info, Callback callback)
    {
        mInfo.text = info;
        mCallBack = callback;
    }

    void CloseBtn(GameObject go, PointerEventData eventdata)
    {
        if (mCallBack != null)
        {
            mCallBack();
        }
        gameObject.SetActive(false);
    }
}
