/*
 * Lists the open donation requests of other family members and sends this player's help for one of
 * them. ShowList rebuilds the grid from FamilyManager's building-assist or treasure-assist data,
 * as chosen by FamilyCanvas, and binds each row's button to a send method. Each send locks the
 * screen until the matching server reply arrives. Each reply handler updates the stored request
 * from the reply and rebuilds the list, so a request that has filled up drops out.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;
using NetProto;

/// <summary>家族捐赠：为其他成员的建筑加速（0）或宝物碎片（1）请求出力</summary>
public class FamilyDonatePartPanel : UIPanel
{
    public Transform DonateGrid;

    protected override void OnOpenPanel()
    {
        ShowList();
    }

    protected override void AddEventHandlers()
    {
        // Replies 22365 and 22362 answer the sends 12365 and 12362; both handlers live only
        // between AddEventHandlers and RemoveEventHandlers.
        NetMsgQueue.AddHandler(22365, OnBuildRespond);
        NetMsgQueue.AddHandler(22362, OnTreaRespond);
    }

    protected override void RemoveEventHandlers()
    {
        NetMsgQueue.RemoveHandler(22365, OnBuildRespond);
        NetMsgQueue.RemoveHandler(22362, OnTreaRespond);
    }

    private void ShowList()
    {
        // Old rows are destroyed at once, back to front, so the new rows go into an empty grid in
        // the same frame.
        for (int i = DonateGrid.childCount - 1; i >= 0; i--)
            GameObject.DestroyImmediate(DonateGrid.GetChild(i).gameObject);
        FamilyDonateItem prefab = Util.LoadResource<FamilyDonateItem>("Prefab/Control/FamilyDonateItem");
        ulong me = PlayerManager.GetInstance().Guid;
        // A value of 0 lists building assists; any other value lists treasure requests.
        if (FamilyCanvas.GetNowShowTreasureOrBuildDonate() == 0)
        {
            // Skips the player's own requests and full ones (e.g. get_count 10 of max_count 10).
            // Each lambda captures that row's own a, so the button sends that row's assist_id.
            foreach (FamilyAssBuildData a in FamilyManager.GetInstance().GetAssBuildDatasDic().Values.Where(a => a.guid != me && a.get_count < a.max_count))
                NewItem(prefab).Init(TableDataManager.GetInstance().buildingsTable.GetString((int)a.data_id, "name"), a.guid, a.get_count, a.max_count, () => SendBuildRespond(a.assist_id));
        }
        else
        {
            // Treasure help also sends the item id, and the row shows the item's name from
            // itemsTable instead of a building name.
            foreach (FamilyAssTreaData a in FamilyManager.GetInstance().GetAssTreaDatasDic().Values.Where(a => a.guid != me && a.get_count < a.max_count))
                NewItem(prefab).Init(TableDataManager.GetInstance().itemsTable.GetString((int)a.item_id, "name"), a.guid, a.get_count, a.max_count, () => SendTreaRespond(a.assist_id, a.item_id));
        }
    }

    private FamilyDonateItem NewItem(FamilyDonateItem prefab)
    {
        FamilyDonateItem item = GameObject.Instantiate<FamilyDonateItem>(prefab);
        item.transform.SetParent(DonateGrid);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        return item;
    }

    private void SendBuildRespond(uint assistId)
    {
        msg_c2g_coc_ass_build_respond msg = new msg_c2g_coc_ass_build_respond();
        msg.guid = PlayerManager.GetInstance().Guid;
        msg.assist_id = assistId;
        NetController.Send(12365, msg, true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    private void SendTreaRespond(uint assistId, uint itemId)
    {
        msg_c2g_coc_ass_trea_respond msg = new msg_c2g_coc_ass_trea_respond();
        msg.guid = PlayerManager.GetInstance().Guid;
        msg.assist_id = assistId;
        msg.item_id = itemId;
        NetController.Send(12362, msg, true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    private void OnBuildRespond(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_coc_ass_build_respond msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_ass_build_respond>();
        // Only a request still held locally is updated; a null build_item or unknown id just
        // redraws the list as it was.
        if (msg.build_item != null && FamilyManager.GetInstance().GetAssBuildDatasDic().ContainsKey(msg.build_item.assist_id))
            FamilyManager.GetInstance().GetAssBuildDatasDic()[msg.build_item.assist_id].Init(msg.build_item);
        ShowList();
    }

    private void OnTreaRespond(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_coc_ass_trea_respond msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_ass_trea_respond>();
        // Too few items shows an alert and keeps the list; any other non-success result returns
        // without redrawing.
        if (msg.result == msg_g2c_coc_ass_trea_respond.status.item_unenough)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(212806), MessageAlertType.CENTRE);
            return;
        }
        if (msg.result != msg_g2c_coc_ass_trea_respond.status.succeed)
            return;
        // On success the reply's consumed items are removed and its money value is set before the
        // request is updated.
        Singleton<ItemManager>.GetInstance().RomoveItems(msg.del_item, "family_assist");
        Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, "family_assist");
        if (FamilyManager.GetInstance().GetAssTreaDatasDic().ContainsKey(msg.trea_item.assist_id))
            FamilyManager.GetInstance().GetAssTreaDatasDic()[msg.trea_item.assist_id].Init(msg.trea_item);
        ShowList();
    }
}
