/*
 * Shows a daily sign-in reward list and claims its rewards through two gateway messages. InitData
 * locks the screen and sends the load request. OnLoadNewSignResponse builds one NewSignItemVo per
 * sign-in table id, works out whether each day is claimed, claimable or not reached, and ShowList
 * turns each into a NewSignItem row. A row's claim button sends the award request itself, and
 * OnNewSigninAward marks the returned day claimed, updates PlayerManager, shows the reward popup
 * and hands the rewards to the managers. mCacheList holds the rows from the load reply until
 * OnClosePanel disposes them.
 */
using UnityEngine;
using System.Collections;
using NetProto;
using Common.Base;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;

public class NewSignCanvas : UIPanel
{
    public GameObject goClose;
    public Transform gridTf;
    public NewSignItem newSignItem;
    /// <summary>
    /// A new list is created in each load reply and filled by ShowList. OnNewSigninAward searches
    /// it by day id, and RemoveItem disposes the rows, destroys them and sets it to null.
    /// </summary>
    private List<NewSignItem> mCacheList;
    protected override void InitData(DialogData data)
    {
        // The lock is released at the top of OnLoadNewSignResponse, whatever result code the reply
        // carries.
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        msg_c2g_new_signin_load req = new msg_c2g_new_signin_load();
        req.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send((ushort)MSG_C2G.MSG_C2G_NEW_SIGNIN_LOAD, req, true);
    }

    protected override void OnOpenPanel()
    {
        
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, ClosePanel);
        // Load replies build the rows. Award replies answer the request that a NewSignItem sends
        // from its own button, so only the canvas keeps handlers for both replies.
        NetMsgQueue.AddHandler((ushort)MSG_G2C.MSG_G2C_NEW_SIGNIN_LOAD, OnLoadNewSignResponse);
        NetMsgQueue.AddHandler((ushort)MSG_G2C.MSG_G2C_NEW_SIGNIN_AWARD, OnNewSigninAward); 
    }
    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, null);
        NetMsgQueue.RemoveHandler((ushort)MSG_G2C.MSG_G2C_NEW_SIGNIN_LOAD, OnLoadNewSignResponse);
        NetMsgQueue.RemoveHandler((ushort)MSG_G2C.MSG_G2C_NEW_SIGNIN_AWARD, OnNewSigninAward); 
    }

    private void OnNewSigninAward(object sender, EventArgs pk)
    {
        // This unlocks the screen that NewSignItem.OnGetHandler locked, even when the result code
        // is not zero.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        var pkg = ((EventArgsNetPackage) pk).package.GetProtoData<msg_g2c_new_signin_award>();
        if((int)pkg.result == 0)
        {
            // Only the row whose Id equals the returned sign_day is set to state 2 and redrawn,
            // and the loop stops there. The other rows keep their states.
            for (int i = 0; i < mCacheList.Count ;i ++ )
            {
                if(mCacheList[i].Data.Id==pkg.sign_day)
                {
                    mCacheList[i].Data.State = 2;
                    mCacheList[i].RefreshState();
                    break;
                }
            }
            // These are the same two PlayerManager fields the load reply sets. The broadcast right
            // after them lets listeners elsewhere refresh the main-screen sign-in button.
            Singleton<PlayerManager>.GetInstance().NewSignDayCurDay = pkg.sign_day;
            Singleton<PlayerManager>.GetInstance().NewSignLastGetTime = pkg.last_tm;
            Messenger.Broadcast("NEW_SIGN_MAIN_UI_BUTTON");
            Queue<GetObj> dataQueue = UIHellper.GetDataQueue(pkg.reward_res, pkg.hero, pkg.item, pkg.trap, pkg.treasure);
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(dataQueue, null);
            // The popup is started first and the rewards are then applied through
            // ReceiveAttachmentHandler.
            ReceiveAttachmentHandler(pkg.money, pkg.hero, pkg.item, pkg.trap, pkg.treasure);
        }
    }

    /// <summary>
    /// Each reward list that is non-null and non-empty goes to its own manager, and the others are
    /// skipped. For example, a reward made only of money and items touches only PlayerManager and
    /// ItemManager.
    /// </summary>
    void ReceiveAttachmentHandler(List<uint> money, List<msg_Heros> hero, List<msg_item> item, List<msg_TrapTotem> trap, List<msg_treasure> treasure)
    {
        if (money != null && money.Count > 0)
        {
            Singleton<PlayerManager>.GetInstance().SetMoney(money, FirebaseAnalytics.Param.sign_result);
        }

        if (hero != null && hero.Count > 0)
        {
            Singleton<ArmyHeroManager>.GetInstance().AddHero(hero, FirebaseAnalytics.Param.achievement_task_get);
        }

        if (item != null && item.Count > 0)
        {
            Singleton<ItemManager>.GetInstance().SetItemsFormServer(item, true, "成就任务");
        }

        if (trap != null && trap.Count > 0)
        {
            Singleton<PlayerData>.GetInstance().SetData(trap, "成就任务");
        }

        if (treasure != null && treasure.Count > 0)
        {
            Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(treasure, "成就任务");
        }
    }

    private void OnLoadNewSignResponse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        // A new list replaces the old reference before the result check. ShowList adds the new
        // rows to it.
        mCacheList = new List<NewSignItem>();
        msg_g2c_new_signin_load pkg=((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_new_signin_load>();
        if((int)pkg.result==0)
        {
            Singleton<PlayerManager>.GetInstance().NewSignLastGetTime = pkg.last_tm;
            Singleton<PlayerManager>.GetInstance().NewSignDayCurDay = pkg.sign_day;
            // One row is built for each table id, in GetIDList order. The id is used as the day
            // number and compared with sign_day.
            TableInfo tab = Singleton<TableDataManager>.GetInstance().newSignTable;
            List<int> idList = tab.GetIDList();
            List<NewSignItemVo> dataSource = new List<NewSignItemVo>();
            for(int i=0;i<idList.Count;i++)
            {
                NewSignItemVo data = new NewSignItemVo();
                data.Id = idList[i];
                data.ResourceID = tab.GetIntArray(data.Id, "resourceid");
                // A missing column, or one whose first value is -1, becomes an empty array, so the
                // matching loop in NewSignItem.ShowList creates no slots.
                if(data.ResourceID==null||data.ResourceID[0]==-1)
                {
                    data.ResourceID = new int[0];
                }
                // The count arrays are left as read. NewSignItem reads them only at the indexes of
                // the id array they pair with.
                data.ResourceNum = tab.GetIntArray(data.Id, "resourcenum");
                data.ItemId = tab.GetIntArray(data.Id, "itemid");
                if (data.ItemId == null || data.ItemId[0] == -1)
                {
                    data.ItemId = new int[0];
                }
                data.ItemNum = tab.GetIntArray(data.Id, "itemnum");
                data.TreasureId = tab.GetIntArray(data.Id, "treasureid");
                if (data.TreasureId == null || data.TreasureId[0] == -1)
                {
                    data.TreasureId = new int[0];
                }
                data.TreasureNum = tab.GetIntArray(data.Id, "treasurenum");
                data.HeroId = tab.GetIntArray(data.Id, "heroid");
                if (data.HeroId == null || data.HeroId[0] == -1)
                {
                    data.HeroId = new int[0];
                }
                data.HeroNum = tab.GetIntArray(data.Id, "heronum");
                data.TriggerId = tab.GetIntArray(data.Id, "triggerid");
                if (data.TriggerId == null || data.TriggerId[0] == -1)
                {
                    data.TriggerId = new int[0];
                }
                data.TriggerNum = tab.GetIntArray(data.Id, "triggernum");
                // The server clock is updated from the reply on each pass, before the
                // NewSignTodayIsGet checks below.
                Singleton<ServerTimer>.GetInstance().UpdateTime(pkg.server_timestampms);
                // Example with sign_day 3: if today is claimed, days 1 to 3 are state 2 and days 4
                // and up are state 0. If today is not claimed, days 1 to 3 are state 2, day 4 is
                // state 1 and days 5 and up are state 0.
                if(Singleton<PlayerManager>.GetInstance().NewSignTodayIsGet && data.Id == pkg.sign_day)
                {
                    data.State = 2;//已领取
                }
                else if (!Singleton<PlayerManager>.GetInstance().NewSignTodayIsGet && data.Id == pkg.sign_day + 1)
                {
                    data.State = 1;//可领取
                }
                else if (data.Id < pkg.sign_day + 1)
                {
                    data.State = 2;//已领取
                }
                else
                {
                    data.State = 0;//未到达
                }
                // The canvas transform is passed to every ItemSlot initializer for this row.
                data.Tf = transform;
                dataSource.Add(data);
            }
            ShowList(dataSource);
        }
    }

    /// <summary>
    /// Each row is cloned from the newSignItem template under gridTf, reset to unit scale with zero
    /// local position and rotation, then initialized and added to mCacheList.
    /// </summary>
    void ShowList(List<NewSignItemVo> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            var item = Object.Instantiate<NewSignItem>(newSignItem);
            item.transform.SetParent(gridTf);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.transform.localRotation = Quaternion.identity;
            item.Init(list[i]);
            mCacheList.Add(item);
        }
    }

    /// <summary>
    /// OnDispose runs before each row is destroyed so that the row's reward slots are destroyed
    /// too. Setting the list to null makes a second call do nothing.
    /// </summary>
    void RemoveItem()
    {
        if (mCacheList != null)
        {
            for (int i = 0; i < mCacheList.Count; i++)
            {
                mCacheList[i].OnDispose();
                Destroy(mCacheList[i].gameObject);
            }
            mCacheList.Clear();
            mCacheList = null;
        }
    }
    protected override void OnClosePanel()
    {
        RemoveItem();
    }
}
