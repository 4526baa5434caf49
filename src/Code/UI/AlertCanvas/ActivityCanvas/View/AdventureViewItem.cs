/*
 * Shows one adventure building card. Init(vo) fills in the icon, title, gain text and open
 * weekdays, and greys out and locks the card when the building is closed today. Init(int) stores
 * today's count in that same data object, so Init(vo) must run first. It shows the count plain
 * when above 0, red at 0, or a not-open notice when closed. A click shows an alert when no count
 * is left; otherwise it passes the data to the callback if the building is open.
 */
using Common.Base;
using Common.Tools;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AdventureViewItem : MonoBehaviour,IPointerClickHandler
{
    public AtlasImage imgBuilding;
	public Text txtTitel;
    public Text txtGainDesc;
    public Text txtOpenTime;
    public Text txtTodayTimes;
    public Image imgLock;
    private AdventureViewItemVo mData;

    public void Init(AdventureViewItemVo vo)
    {
        mData = vo;
        imgBuilding.spriteName = mData.BuildingIcon;
        txtTitel.text = mData.Title;
        txtGainDesc.text = mData.GainDesc;
        // Puts the weekday list, already joined by AdventureView, in green under a fixed header.
        txtOpenTime.text = string.Format("开放时间\n<color=#00ff1e>{0}</color>",mData.OpenTime);
        if (!mData.RightTime)
        {
            imgLock.enabled = true;
            imgBuilding.material = Util.LoadResource<Material>("Materials/ImageGray");
        }
        else
        {
            imgLock.enabled = false;
            imgBuilding.material = null;
        }
    }

    public void Init(int times)
    {
        mData.Times = times;
        // A closed building shows the not-open text whatever count it stores.
        if (mData.RightTime)
        {
            if (times > 0)
            {
                txtTodayTimes.text = string.Format("今日剩余次数：{0}", times);
            }
            else
            {
                txtTodayTimes.text = string.Format("今日剩余次数：<color=#ff0000>{0}</color>", times);
            }
        }
        else
        {
            txtTodayTimes.text = "未到开放时间";
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The zero-count check comes before the open check, so a closed card with 0 left also
        // shows the centre alert.
        if (mData.Times == 0)
        {
            Common.Base.MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert("没有可探索次数了",MessageAlertType.CENTRE);
            return;
        }
        if (mData != null && mData.RightTime && mData.CallBack != null)
        {
            mData.CallBack(mData);
        }
    }

    public void OnDipsoe()
    {
        mData = null;
    }
}

public class AdventureViewItemVo
{
    public string BuildingIcon;
    public string Title;
    public int Chaptertype;
    public string GainDesc;
    public string OpenTime;
    public bool RightTime;
    public int Times;
    public Callback<AdventureViewItemVo> CallBack;
}
