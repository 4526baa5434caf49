/*
 * Displays one entry of the map battle log and keeps its selected look in step with the other
 * entries. LogPanel creates an item per log and calls Init. Init stores the network record and the
 * log struct, then UpdataInfo fills in the title, banner, icon and age. A click broadcasts either
 * CLICK_MAP_LOG or SHOW_LOG_RAMDOM_EVENT, depending on the log type. Every enabled item receives
 * that broadcast and turns on its highlight only when the payload is its own data, while LogPanel
 * opens the matching detail view.
 */
using System;
using Common.Tools;
using Common.Base;
using UnityEngine;
using NetProto;
using Common.Utils;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ClickMapLogEventArgs : EventArgs
{
    public int PositionOfClickMapLog;
    public float OffsetY;
    public GameObject LogTipPanel;
}

public class Log : MonoBehaviour {

    public UnityEngine.UI.Image LogIcon;
    public AtlasImage mWinImg;
    public Text LogName;
    public Text LogTime;
    public Text mInfoText;
    /// <summary>
    /// mBg1 is the normal background and mBg2 the highlighted one; every state change in this class
    /// turns one on and the other off.
    /// </summary>
    public GameObject mBg1;
    public GameObject mBg2;
    /// <summary>
    /// Marker shown only for pvp_point_defend results; the null checks around it let prefabs
    /// without the marker still work.
    /// </summary>
    public GameObject mIsAtt;
    public AtlasImage mIcon;

    private GameObject mMapPointGameObject;
    
    private MapLogStruct LogStruct;
    private msg_LogInfos mData;

    /// <summary>
    /// Handlers are added only while enabled, so hidden items stop reacting to selection
    /// broadcasts.
    /// </summary>
    void OnEnable()
    {
        Messenger.AddListener<msg_LogInfos>("CLICK_MAP_LOG", UpdataClickType);
        Messenger.AddListener<MapLogStruct>("SHOW_LOG_RAMDOM_EVENT", UpdataClickType);
        EventTriggerManager.SetClickHandler(gameObject, OnClick);
    }
    
    void OnDisable()
    {
        Messenger.RemoveListener<msg_LogInfos>("CLICK_MAP_LOG", UpdataClickType);
        Messenger.RemoveListener<MapLogStruct>("SHOW_LOG_RAMDOM_EVENT", UpdataClickType);
        EventTriggerManager.SetClickHandler(gameObject, OnClick);
    }
	
	void Update ()
    {
	}

    /// <summary>
    /// The log type picks the channel: PvP-point logs broadcast the network record and event logs
    /// broadcast the struct. Any other type broadcasts nothing, so a click on it neither highlights
    /// the item nor opens a panel.
    /// </summary>
    public void OnClick(GameObject go, PointerEventData eventData)
    {
        if (LogStruct.Type == MapLogType.PVP_POINT_LOG)
        {
            Messenger.Broadcast<msg_LogInfos>("CLICK_MAP_LOG", mData);
        }
        else if (LogStruct.Type == MapLogType.EVENT_LOG)
        {
            Messenger.Broadcast<MapLogStruct>("SHOW_LOG_RAMDOM_EVENT", LogStruct);
        }
    }

    /// <summary>
    /// Both arguments are kept because OnClick branches on logstruct.Type while UpdataInfo reads
    /// the record. The item starts unhighlighted until a matching broadcast arrives.
    /// </summary>
    public void Init(msg_LogInfos data,MapLogStruct logstruct)
    {
        mData = data;
        LogStruct = logstruct;
        mBg1.SetActive(true);
        mBg2.SetActive(false);
        UpdataInfo();
    }

    /// <summary>
    /// Compares the broadcast record with this item's own using ==. A match shows the highlight;
    /// any other record, which means another item was clicked, restores the normal background.
    /// </summary>
    public void UpdataClickType(msg_LogInfos data)
    {
        if (data == mData)
        {
            mBg1.SetActive(false);
            mBg2.SetActive(true);
        }
        else
        {
            mBg1.SetActive(true);
            mBg2.SetActive(false);
        }
    }

    /// <summary>
    /// Same highlight rule for event logs, matched against the stored struct instead of the record.
    /// </summary>
    public void UpdataClickType(MapLogStruct data)
    {
        if (data == LogStruct)
        {
            mBg1.SetActive(false);
            mBg2.SetActive(true);
        }
        else
        {
            mBg1.SetActive(true);
            mBg2.SetActive(false);
        }
    }
    
    public void UpDataEventInfo()
    {

        if (mIsAtt != null)
        {
            mIsAtt.SetActive(false);
        }
    }

    /// <summary>
    /// Chooses the title text, banner sprite and icon from the result value. A result that matches
    /// no branch keeps whatever the prefab already shows. The marker is hidden first, so only the
    /// pvp_point_defend branch can end with it visible.
    /// </summary>
    public void UpdataInfo()
    {
        if (mIsAtt != null)
        {
            mIsAtt.SetActive(false);
        }
        if (mData != null)
        {
            if (mData.result == 0)
            {
                LogName.text = Common.Base.Lang.GetUIString(13503);
                mWinImg.spriteName = "bg_title01";
                mIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Bigmap);
                mIcon.spriteName = "dcb_01";
            }
            else if (mData.result == msg_LogInfos.status.main_defended)
            {
                LogName.text = Common.Base.Lang.GetUIString(13505);
                mWinImg.spriteName = "bg_title02";
                mIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Bigmap);
                mIcon.spriteName = "dcb_01";
            }
            else if (mData.result == msg_LogInfos.status.pvp_refresh)
            {
                LogName.text = Common.Base.Lang.GetUIString(13507);
                mWinImg.spriteName = "bg_title00";
                mIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.BigmapHero);
                // For PvP results, the icon is the enemy's head picture, looked up in the user
                // head table by enemy_ph and drawn from the hero atlas.
                string spriteName = Singleton<TableDataManager>.GetInstance().userHeadTable.GetString((int)mData.enemy_ph, "bigmaphero");
                mIcon.spriteName = spriteName;
                
            }
            else if (mData.result == msg_LogInfos.status.throne_raided)
            {
                LogName.text = Common.Base.Lang.GetUIString(13518);
                mWinImg.spriteName = "bg_title01";
                mIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Bigmap);
                mIcon.spriteName = "activity_zdz";
            }
            else if (mData.result == msg_LogInfos.status.throne_defended)
            {
                LogName.text = Common.Base.Lang.GetUIString(13518);
                mWinImg.spriteName = "bg_title02";
                mIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Bigmap);
                mIcon.spriteName = "activity_zdz";
            }
            else if (mData.result == msg_LogInfos.status.pvp_point_defend)
            {
                LogName.text = Common.Base.Lang.GetUIString(13507);
                mWinImg.spriteName = "bg_title00";
                mIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.BigmapHero);
                string spriteName = Singleton<TableDataManager>.GetInstance().userHeadTable.GetString((int)mData.enemy_ph, "bigmaphero");
                mIcon.spriteName = spriteName;
                if (mIsAtt != null)
                {
                    mIsAtt.SetActive(true);
                }
            }
        }
        // event_time is multiplied by 1000 to match the server clock's unit. For example, a server
        // time of 5,000,000 and an event_time of 4,000 give an age of 1,000,000.
        ulong serverTime = Singleton<ServerTimer>.GetInstance().GetServerTime() - mData.event_time * 1000ul;
        // An event stamped later than the server clock makes the ulong subtraction wrap to a huge
        // value, so it takes this branch too.
        if (serverTime > 300000000)
        {
            LogTime.text = "Unknow";
        }
        else
        {
            LogTime.text = string.Format(Common.Base.Lang.GetUIString(13508), Util.GetNeedTimeStr(serverTime));
        }
    }
}
