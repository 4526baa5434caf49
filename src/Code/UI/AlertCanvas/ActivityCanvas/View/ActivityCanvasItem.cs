/*
 * Shows one hub entry. Init stores the entry data, locks the entry when the base building level is
 * below OpenLevel, and fills in the text and icon. SetTimes reads this type's count from
 * PlayerManager, so the owner calls it again after those values change. A click passes the entry
 * type to the callback only while the entry is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using UnityEngine.EventSystems;
using Common.Base;
using System;


public class ActivityCanvasItem : MonoBehaviour,IPointerClickHandler
{
    public GameObject goLock;
    public Text txtLockDesc;
    public Text txtItemDesc;
    public AtlasImage imgBg;
    public Text txtCanRest;
    private ActivityCanvasItemVo mData;

    public void Init(ActivityCanvasItemVo data)
    {
        mData = data;
        // Equal levels unlock the entry: with OpenLevel 10 and a building at level 10, the lock is
        // hidden.
        if (Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() >= data.OpenLevel)
        {
            goLock.SetActive(false);
        }
        else
        {
            goLock.SetActive(true);
            txtLockDesc.text = string.Format("主基地等级到达{0}级开启",data.OpenLevel);
        }
        txtItemDesc.text = data.ItemDesc;
        imgBg.spriteName = data.Icon;
        SetTimes();
    }

    /// <summary>
    /// Any type other than the three activities keeps num at 0 and empty tips. Because num is a
    /// uint, num &lt;= 0 is true only for 0: a count of 0 shows red, and a count of 3 shows green.
    /// </summary>
    public void SetTimes()
    {
        uint num = 0;
        string tips = string.Empty;
        if (mData.Type == ActivityCanvas.ActivityView.EXPEDITION)
        {
            num = PlayerManager.GetInstance().ActivityExTimes;
            tips = "可重置次数：";
        }
        else if (mData.Type == ActivityCanvas.ActivityView.DEFENCE)
        {
            num = PlayerManager.GetInstance().ActivityKdTimes;
            tips = "剩余防守次数：";
        }
        else if(mData.Type == ActivityCanvas.ActivityView.ADVENTURE)
        {
            tips = "剩余进攻次数：";
            num = PlayerManager.GetInstance().ActivityAdTimes;
        }
        txtCanRest.text = num <= 0 ? string.Format("{0}<color=#ff0000>{1}</color>",tips,num) : string.Format("{0}<color=#0fff00>{1}</color>",tips,num);
        
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The lock overlay also gates clicks, and after OnDispse clears mData a click does
        // nothing.
        if (!goLock.activeSelf && mData!= null && mData.CallBack != null)
        {
            mData.CallBack(mData.Type);
        }
    }

    public void OnDispse()
    {
        mData = null;
    }
}

public class ActivityCanvasItemVo
{
    public ActivityCanvas.ActivityView Type;
    public string ItemDesc;
    public int OpenLevel;
    public string Icon;
    public uint Times;
    public Callback<ActivityCanvas.ActivityView> CallBack;
}
