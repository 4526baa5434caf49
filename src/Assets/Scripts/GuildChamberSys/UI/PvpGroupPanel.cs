/*
 * Group-match panel. Opening it broadcasts a notice, locks the screen and requests the base data.
 * The reply unlocks the screen. On success it stores the rank list, own score, fight cooldown and
 * power in PvpGroupManager and rebuilds the ranking and reward rows. The start button opens the
 * Group_Game squad screen, whose confirm callback sends the throne-fight request with the screen
 * locked. No handler for that reply is registered here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;
using NetProto;

/// <summary>
/// 分组赛（钢铁王座）：载入分组（12200），列出组内排名与分段奖励，进攻经编队界面发出 12203
/// </summary>
public class PvpGroupPanel : UIPanel
{
    public GameObject mCloseBtn;
    public GameObject mStartBtn;
    public Transform mListGrid;
    public Transform mRewardGrid;
    public Text mPowerText;
    public Text mScoreText;

    private List<GameObject> mItems = new List<GameObject>();

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
        EventTriggerManager.SetClickHandler(mStartBtn, OnStartBtn);
        NetMsgQueue.AddHandler((int)g2c_packet_id.packet_g2c_throne_load_base, OnLoadBaseResponse);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
        EventTriggerManager.SetClickHandler(mStartBtn, null);
        // Removes everything AddEventHandlers registered, in matching pairs.
        NetMsgQueue.RemoveHandler((int)g2c_packet_id.packet_g2c_throne_load_base, OnLoadBaseResponse);
    }

    void OnDestroy()
    {
        // Running the same removal on destroy means a panel destroyed while open leaves no
        // load-base handler behind.
        RemoveEventHandlers();
    }

    protected override void OnOpenPanel()
    {
        base.OnOpenPanel();
        Messenger.Broadcast("NOTIFY_OPEN_PVP_GROUP_PANEL");
        msg_c2g_throne_load_base msg = new msg_c2g_throne_load_base();
        msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        NetController.Send<msg_c2g_throne_load_base>((int)c2g_packet_id.packet_c2g_throne_load_base, msg, true);
    }

    void OnLoadBaseResponse(object sender, EventArgs pk)
    {
        // The screen is unlocked before the result is checked, so a failed reply doesn't leave it
        // locked.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_throne_load_base msg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_throne_load_base>();
        if (msg.result == 0)
        {
            PvpGroupManager.GetInstance().SetRankData(msg.user_data);
            PvpGroupManager.GetInstance().SelfMark = (int)msg.score;
            PvpGroupManager.GetInstance().SetPvpCDTime((int)msg.battle_cd);
            PvpGroupManager.GetInstance().SetPower((int)msg.power);
            ShowList();
        }
        // Server time is updated from every reply, whether it succeeded or not.
        Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestampms);
    }

    void ShowList()
    {
        // mItems holds both the ranking rows and the reward rows, so each rebuild destroys both
        // sets before creating them again.
        for (int i = 0; i < mItems.Count; i++)
        {
            Destroy(mItems[i]);
        }
        mItems.Clear();
        List<GroupUserData> list = PvpGroupManager.GetInstance().GetSortList();
        GameObject prefab = Util.LoadResource<GameObject>("Prefab/Control/PvpGroupInfoItem");
        for (int i = 0; i < list.Count; i++)
        {
            // The rank comes from the order GetSortList returns and is written onto those entries:
            // index 0 gets rank 1, index 2 gets rank 3.
            list[i].rank = i + 1;
            GameObject obj = Instantiate(prefab);
            obj.transform.SetParent(mListGrid);
            // SetParent without worldPositionStays false keeps the world transform, so the scale
            // is reset to one afterwards.
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<PvpGroupInfoItem>().UpdateData(list[i]);
            mItems.Add(obj);
        }
        prefab = Util.LoadResource<GameObject>("Prefab/Control/GroupRewarItem");
        // One reward row per id in the group reward table, in GetIDList order.
        List<int> ids = Singleton<TableDataManager>.GetInstance().grouprewardTable.GetIDList();
        for (int i = 0; i < ids.Count; i++)
        {
            GameObject obj = Instantiate(prefab);
            obj.transform.SetParent(mRewardGrid);
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<GroupRewarItem>().SetInfo(ids[i]);
            mItems.Add(obj);
        }
        mPowerText.text = PvpGroupManager.GetInstance().GetPower().ToString();
        // UI string 217106 is used as a format string, with the own score filling {0}.
        mScoreText.text = string.Format(Lang.GetUIString(217106), PvpGroupManager.GetInstance().SelfMark);
    }

    void OnStartBtn(GameObject go, PointerEventData eventData)
    {
        // The notice goes out before the squad screen opens.
        Messenger.Broadcast("NOTIFY_OnPvpGroupStartBtnClick");
        MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.Group_Game, NetThroneFight, null);
    }

    void NetThroneFight()
    {
        msg_c2g_throne_fight msg = new msg_c2g_throne_fight();
        msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        NetController.Send<msg_c2g_throne_fight>((int)c2g_packet_id.packet_c2g_throne_fight, msg, true);
    }
}
