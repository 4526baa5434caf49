/*
 * Shows a day label and a lock marker, and on click broadcasts CLICK_DAYS with the stored day and
 * begin time. The lock marker is shown only when islock is false, and clicks only broadcast when
 * islock is true.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;


public class PromontionDaysItem : MonoBehaviour {

    public Text mDyasText;
    public GameObject mLock;

    private int day;
    private bool IsLock;
    private int time;
	// Use this for initialization
	void Start () {

        EventTriggerManager.SetClickHandler(gameObject, OnClickItem);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(int days,int begintime, bool islock)
    {
        mDyasText.text = string.Format(Lang.GetUIString(18945), days);
        mLock.SetActive(!islock);
        IsLock = islock;
        day = days;
        time = begintime;
    }

    void OnClickItem(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        if (!IsLock)
        {
            return;
        }
        Messenger.Broadcast<int,int>("CLICK_DAYS", day,time);
    }
}
