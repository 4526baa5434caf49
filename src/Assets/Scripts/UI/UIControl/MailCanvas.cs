/*
 * Drives the mail panel: when it opens, it asks the server for the mail list, turns each server
 * mail into a MailCanvasItemVo, caches it in PlayerData.MailCacheDic and spawns one MailCanvasItem
 * row per mail under tfGrid. Clicking a row calls the callback stored in its data,
 * ClickItemHandler, which either shows an already-read mail in mailOpenView or first sends a
 * mark-read request. Server replies for list, mark-read, delete, delete-all and attachment claim
 * arrive through NetMsgQueue handlers, each of which unlocks the screen before it checks the
 * result. On every removal the shared cache, the mCaheList rows and mSystemMailListData are
 * updated together so they stay in step.
 */
using Common.Tools;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Common.Base;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;

public class MailCanvas : UIPanel
{
    //Button
    public GameObject goClose;
    //toggle
    public Toggle[] tabs;
    //Text
    public Text[] txts;
    //tfGrid
    public Transform tfGrid;
    //邮件操作
    public GameObject goAllGet;
    public GameObject goAllClear;
    //邮件整体控制
    public MailOpenView mailOpenView;

    /// <summary>
    /// Row template, loaded once from Prefab/Control/MailCanvasItem in ShowList and cloned for
    /// every row.
    /// </summary>
    private MailCanvasItem mMailCanvasItem;
    /// <summary>
    /// Rows currently spawned in tfGrid, in display order; the first DoRemove call creates it
    /// empty, and OnOpenPanel triggers that call through OnTabChange0 before any row is added.
    /// </summary>
    private List<MailCanvasItem> mCaheList;
    //系统邮箱数据
    private List<MailCanvasItemVo> mSystemMailListData;

    /// <summary>
    /// Mail whose mark-read request is pending; OnMarkReadResponse reads it to find the cache entry
    /// and the row to update.
    /// </summary>
    private MailCanvasItemVo mOpenTheMailData;

    protected override void OnOpenPanel()
    {
        // mSystemMailListData is null at this point, so this only prepares mCaheList; ShowList
        // returns early and the rows come from the list reply.
        OnTabChange0(true);
        RequestSystem();
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose,
            new VoidPointerDataDelegate(this.ClosePanel));
        EventTriggerManager.SetClickHandler(goAllClear, 
            new VoidPointerDataDelegate(this.OnAllClear));

        // Handlers are keyed by numeric message codes, and RemoveEventHandlers must remove each
        // one with the same code and method.
        NetMsgQueue.AddHandler(21100, 
            this.OnMailListResponse);
        NetMsgQueue.AddHandler(21105, 
            this.OnReveiveAttachment);
        NetMsgQueue.AddHandler(21103,
            this.OnMailDelete);
        NetMsgQueue.AddHandler(21104,
            this.OnAllClearResponse);
        NetMsgQueue.AddHandler(21101,
            this.OnMarkReadResponse);
    }

    protected override void RemoveEventHandlers()
    {
        NetMsgQueue.RemoveHandler(21100, 
            this.OnMailListResponse);
        EventTriggerManager.SetClickHandler(goClose, null);

        NetMsgQueue.RemoveHandler(21105, 
            this.OnReveiveAttachment);
        NetMsgQueue.RemoveHandler(21103,
            this.OnMailDelete);
        EventTriggerManager.SetClickHandler(goAllClear, null);

        NetMsgQueue.RemoveHandler(21104,
            this.OnAllClearResponse);
        EventTriggerManager.SetClickHandler(goAllGet, null);

        NetMsgQueue.RemoveHandler(21101,
            this.OnMarkReadResponse);
    }

    /// <summary>
    /// 单击指定邮件的回调
    /// </summary>
    private void OnMarkReadResponse(object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        EventArgsNetPackage epk = pk as EventArgsNetPackage;
        NetProto.msg_g2c_mail_mark_read rsp = epk.package.GetProtoData<NetProto.msg_g2c_mail_mark_read>();
        if (rsp.result == NetProto.Msg_Result.success)
        {
            MailCanvasItemVo vo = null;
            // Sets status 1 (read) on the cache entry, which is the same object held by
            // mSystemMailListData and the row when the list reply built them.
            if (Singleton<PlayerData>.GetInstance().MailCacheDic.TryGetValue(mOpenTheMailData.Msg.mailid, out vo))
            {
                vo.Msg.status = 1;
            }
            int sum = mCaheList.Count;
            // Clears the unread dot and reruns Init so the row switches to the read background and
            // icon.
            for (int i = 0; i < mCaheList.Count; i++)
            {
                if (mCaheList[i].ID == mOpenTheMailData.Msg.mailid)
                {
                    mCaheList[i].Point = false;
                    mCaheList[i].Init(vo);
                    break;
                }
            }

            // The mail opens only after the server confirms; on failure nothing is shown.
            mailOpenView.Show(mOpenTheMailData);
        }
    }

    private void OnTabChange0(bool isOn)
    {
        if (isOn)
        {
            // Destroys the old rows before rebuilding so that rows are not duplicated.
            DoRemove();
            ShowList(mSystemMailListData);
        }
    }

    private void OnTabChange1(bool isOn)
    {
        if (isOn)
        {
            DoRemove();
        }
    }

    private void RequestSystem()
    {
        // The screen stays locked until a reply handler such as OnMailListResponse unlocks it.
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        NetProto.msg_c2g_mail_load req = new NetProto.msg_c2g_mail_load();
        
        req.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send<NetProto.msg_c2g_mail_load>(11100,req,true);
    }

    /// <summary>
    /// 一键删除
    /// </summary>
    private void OnAllClearResponse(object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        EventArgsNetPackage epk = pk as EventArgsNetPackage;
        NetProto.msg_g2c_mail_delete_all rsp = epk.package.GetProtoData<NetProto.msg_g2c_mail_delete_all>();
        if (rsp.result == NetProto.Msg_Result.success)
        {
            // Drops every deleted id from the shared cache first; Dictionary.Remove ignores ids
            // that are not present.
            int sum = rsp.mailids.Count;
            int i = 0;
            for (; i < sum; i++)
            {
                Singleton<PlayerData>.GetInstance().MailCacheDic.Remove(rsp.mailids[i]);
            }
            sum = mCaheList.Count;
            int len = rsp.mailids.Count;
            // Walks the rows from the end so that RemoveAt(j) only shifts rows already checked.
            // Example: rows with ids 5, 7, 9 and reply ids 7, 9; j=2 removes 9, j=1 removes 7, and
            // row 5 stays.
            for (int j = sum - 1; j >= 0; j--)
            {
                for (int k = 0; k < len; k++)
                {
                    if (mCaheList[j].ID == rsp.mailids[k])
                    {
                        mCaheList[j].OnDispose();
                        UnityEngine.Object.Destroy(mCaheList[j].gameObject);
                        mCaheList.RemoveAt(j);
                        break;
                    }
                }
            }
            sum = mSystemMailListData.Count;
            // Same reverse walk over the data list, so a later ShowList of mSystemMailListData
            // does not bring deleted mail back.
            for (int j = sum - 1; j >= 0; j--)
            {
                for (int k = 0; k < len; k++)
                {
                    if (mSystemMailListData[j].Msg.mailid == rsp.mailids[k])
                    {
                        mSystemMailListData.RemoveAt(j);
                        break;
                    }
                }
            }
            // Hides the detail area because the mail on show may have been deleted.
            mailOpenView.GoIngos.SetActive(false);
        }
    }

    private void OnAllClear(GameObject go, PointerEventData data)
    {
        // Nothing is sent when there are no rows, so the screen is not locked for an empty list.
        if (mCaheList == null || mCaheList.Count == 0)
        {
            return;
        }
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        NetProto.msg_c2g_mail_delete_all req = new NetProto.msg_c2g_mail_delete_all();
        req.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send<NetProto.msg_c2g_mail_delete_all>(11104,
            req, true);
    }

    /// <summary>
    /// 删除
    /// </summary>
    private void OnMailDelete(object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        EventArgsNetPackage epk = pk as EventArgsNetPackage;
        NetProto.msg_g2c_mail_delete rsp = epk.package.GetProtoData<NetProto.msg_g2c_mail_delete>();
        if (rsp.result == NetProto.Msg_Result.success)
        {
            // The deleted mail is taken to be the one shown in mailOpenView; no id is read from
            // the reply.
            if (mailOpenView.Data != null)
            {
                UInt32 id = mailOpenView.Data.Msg.mailid;
                Singleton<PlayerData>.GetInstance().MailCacheDic.Remove(id);
                int sum = mCaheList.Count;
                // A forward loop is fine here because it breaks right after RemoveAt.
                for (int i = 0; i < mCaheList.Count; i++)
                {
                    if (mCaheList[i].ID == id)
                    {
                        mCaheList[i].OnDispose();
                        UnityEngine.Object.Destroy(mCaheList[i].gameObject);
                        mCaheList.RemoveAt(i);
                        break;
                    }
                }
                sum = mSystemMailListData.Count;
                for (int i = 0; i < sum; i++)
                {
                    if (mSystemMailListData[i].Msg.mailid == id)
                    {
                        mSystemMailListData.RemoveAt(i);
                        break;
                    }
                }
                mailOpenView.Hide();
            }
        }
    }

    /// <summary>
    /// 领取
    /// </summary>
    private void OnReveiveAttachment(object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        EventArgsNetPackage epk = pk as EventArgsNetPackage;
        NetProto.msg_g2c_mail_receive_attachment rsp =  epk.package.GetProtoData<NetProto.msg_g2c_mail_receive_attachment>();
        if (rsp.result == NetProto.Msg_Result.success)
        {
            // Same removal as in OnMailDelete: a claimed mail leaves the cache, the row list and
            // the data list.
            if (mailOpenView.Data != null)
            {
                UInt32 id = mailOpenView.Data.Msg.mailid;
                Singleton<PlayerData>.GetInstance().MailCacheDic.Remove(id);
                int sum = mCaheList.Count;
                for (int i = 0; i < mCaheList.Count; i++)
                {
                    if (mCaheList[i].ID == id)
                    {
                        mCaheList[i].OnDispose();
                        UnityEngine.Object.Destroy(mCaheList[i].gameObject);
                        mCaheList.RemoveAt(i);
                        break;
                    }
                }
                sum = mSystemMailListData.Count;
                for (int i = 0; i < sum; i++)
                {
                    if (mSystemMailListData[i].Msg.mailid == id)
                    {
                        mSystemMailListData.RemoveAt(i);
                        break;
                    }
                }
                mailOpenView.Hide();
            }
            // Applies the rewards to the player's managers, then queues them for the reward popup;
            // the popup gets rsp.reward_res where the managers get rsp.money.
            ReceiveAttachmentHandler(rsp.money, rsp.hero, rsp.item, rsp.trap, rsp.treasure, rsp.captain);
			
			Queue<GetObj> getObjs = UIHellper.GetDataQueue(new object[]{rsp.reward_res,rsp.hero,rsp.item,rsp.trap,rsp.treasure,rsp.captain});
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(getObjs, null);
        }
    }

    /// <summary>
    /// Forwards each list only when it is non-null and non-empty, so a reply carrying only heroes
    /// touches only ArmyHeroManager. Money, heroes and captains are tagged with
    /// FirebaseAnalytics.Param.email_access; items, traps and treasures are tagged with the string
    /// "邮件".
    /// </summary>
    private void ReceiveAttachmentHandler(List<uint> money, List<NetProto.msg_Heros> hero,
                                    List<NetProto.msg_item> item, List<NetProto.msg_TrapTotem> trap,
                                    List<NetProto.msg_treasure> treasure, List<NetProto.msg_Captain> captain)
    {
        if (money != null && money.Count > 0)
        {
            Singleton<PlayerManager>.GetInstance().SetMoney(money, FirebaseAnalytics.Param.email_access, 0);
        }
        if (hero != null && hero.Count > 0)
        {
            Singleton<ArmyHeroManager>.GetInstance().AddHero(hero, FirebaseAnalytics.Param.email_access);
        }
        if (item != null && item.Count > 0)
        {
            Singleton<ItemManager>.GetInstance().SetItemsFormServer(item, true, "邮件");
        }
        if (trap != null && trap.Count > 0)
        {
            Singleton<PlayerData>.GetInstance().SetData(trap, "邮件");
        }
        if (treasure != null && treasure.Count > 0)
        {
            Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(treasure, "邮件");
        }
        if (captain != null && captain.Count > 0)
        {
            Singleton<CommanderHeroManager>.GetInstance().AddCaptainDatasFromServer(captain, FirebaseAnalytics.Param.email_access);
        }
    }

    private void CloseMailOpenView(GameObject go, PointerEventData data)
    {
        mOpenTheMailData = null;
        mailOpenView.Hide();
    }

    /// <summary>
    /// 反回邮件列表
    /// </summary>
    private void OnMailListResponse(object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        EventArgsNetPackage epk = pk as EventArgsNetPackage;
        NetProto.msg_g2c_mail_load rsp = epk.package.GetProtoData<NetProto.msg_g2c_mail_load>();
        if (rsp.result == NetProto.Msg_Result.success)
        {
            // Each mail in the reply is converted and stored in the shared cache, and an id
            // already present is overwritten.
            int sum = rsp.mail.Count;
            for (int i = 0; i < sum; i++)
            {
                Singleton<PlayerData>.GetInstance().MailCacheDic[rsp.mail[i].mailid] = SetItemData(rsp.mail[i]); 
            }
            // The display list follows rsp.mailids, not rsp.mail; ids with no cache entry are
            // skipped, so mail cached by an earlier load can still appear if its id is listed.
            sum = rsp.mailids.Count;
            mSystemMailListData = new List<MailCanvasItemVo>();
            for (int i = 0; i < sum; i++ )
            {
                MailCanvasItemVo cacheTemp = null;
                if (Singleton<PlayerData>.GetInstance().MailCacheDic.TryGetValue(rsp.mailids[i], out cacheTemp))
                {
                    mSystemMailListData.Add(cacheTemp);
                }
            }
            // Sorted by the SendTime field that SetItemData copies from send_tm.
            mSystemMailListData = Util.AutoSort<MailCanvasItemVo>(mSystemMailListData, new MemberInfoStringBool("SendTime", true));
            // ShowList adds rows without removing existing ones; OnOpenPanel cleared mCaheList
            // beforehand through OnTabChange0.
            ShowList(mSystemMailListData);
        }
    }

    private void ShowList(List<MailCanvasItemVo> list)
    {
        if (list == null)
        {
            return;
        }
        if (mMailCanvasItem == null)
        {
            GameObject go = Util.LoadResource<GameObject>("Prefab/Control/MailCanvasItem");
            mMailCanvasItem = go.GetComponent<MailCanvasItem>();
            go = null;
        }
        // The coroutine spawns rows over time, while the first mail is opened right away below; an
        // empty list hides the detail area.
        StartCoroutine(ShowListHandler(list));
        mailOpenView.GoIngos.SetActive(list.Count != 0);
        if (list.Count > 0)
        {
            // Opens the first mail; if it is unread, this sends a mark-read request instead of
            // showing it directly.
            ClickItemHandler(list[0]);
        }
    }

    IEnumerator ShowListHandler(List<MailCanvasItemVo> list)
    {
        int length = list.Count;
        for (int i = 0; i < length; i++)
        {
            MailCanvasItem item = GameObject.Instantiate(mMailCanvasItem) as MailCanvasItem;
            item.transform.SetParent(this.tfGrid);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.Init(list[i]);
            if (i == 0)
            {
                // Only the first row gets the selected background when it spawns.
                item.OnItemSelect((int)list[i].Msg.mailid);
            }
            // Rows join mCaheList as they spawn, so handlers that search mCaheList see only the
            // rows created so far. Example: 10 mails take about 0.5 s to appear in full.
            mCaheList.Add(item);
            yield return new WaitForSeconds(0.05f);
        }
        yield return null;
    }

    private void DoRemove()
    {
        if (mCaheList == null)
        {
            mCaheList = new List<MailCanvasItem>();
            return;
        }
        // Releases each row's data and destroys its GameObject before the list is cleared.
        for (int i = mCaheList.Count, j = 0; j < i; j++)
        {
            mCaheList[j].OnDispose();
            GameObject.Destroy(mCaheList[j].gameObject);
        }
        mCaheList.Clear();
    }

    /// <summary>
    /// 设置邮件信息
    /// </summary>
    private MailCanvasItemVo SetItemData(NetProto.msg_mail mail)
    {
        // Copies send_tm into SendTime for sorting, decodes each 64-bit attachment into a MailItem
        // with display data from the tables, and sets ClickItemHandler as the row callback; with
        // no attachments, Items stays null.
        MailCanvasItemVo vo = new MailCanvasItemVo();
        vo.Msg = mail;
        vo.SendTime = (UInt32)mail.send_tm;
        List<UInt64> attachments = mail.attachments;
        int sum = attachments.Count;
        if (sum > 0)
        {
            vo.Items = new MailItem[sum];
        }
        for (int i = 0; i < sum; i++)
         {
             // Attachment layout: bits 48-63 hold the type, bits 16-47 the id, bits 0-15 the
             // count. Example: (200<<48)|(12345<<16)|3 gives type 200, id 12345, num 3.
             UInt64 type = (UInt64)((attachments[i] >> 48) & 0xFFFF);
             UInt64 id = (UInt64)((attachments[i] >> 16) & 0xFFFFFFFF);
             UInt64 num = (UInt64)((attachments[i] >> 0) & 0xFFFF);
             MailItem de = new MailItem();
             
             de.Type = (MailItem.AssetType)type;
             MailItem.AssetType item_Type = (MailItem.AssetType)type;

             // Types below 100 store the amount in the 32-bit id field and use the type itself as
             // the table row; the low 16 bits are not read. Example: (2<<48)|(500<<16) gives Id 2,
             // Num 500.
             if (type < 100)
             {///货币等 没有等级
                 de.Id = (int)type;
                 de.Num = (long)id;
                 TableInfo table = Singleton<TableDataManager>.GetInstance().resource;
                 de.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
                 de.Icon = table.GetString(de.Id, "icon_bg");
                 de.Name = table.GetString(de.Id,"name");
                 de.Quality = 0;
                 de.Desc = Lang.GetUIString(214801);
             }
             else
             {////带等级的
                 de.Id = (int)id;
                 de.Num = (long)num;
                 if (item_Type == MailItem.AssetType.EAT_HERO)
                 {////武将
                     TableInfo hero = Singleton<TableDataManager>.GetInstance().heroesTable;
                     de.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
                     de.Icon = hero.GetString(de.Id, "fighthead");
                     de.Name = hero.GetString(de.Id, "name");
                     de.Quality = hero.GetInt(de.Id, "grade");
                     de.Desc = hero.GetString(de.Id, "remark");
                 }
                 else if (item_Type == MailItem.AssetType.EAT_TREASURE)
                 {///宝物
                     // Id must have at least two digits: the second digit is replaced by 0 and the
                     // last two digits are dropped. Example: 152307 becomes 102307, then 102300,
                     // which is the row looked up.
                     char[] chars = de.Id.ToString().ToCharArray();
                     int count = int.Parse(chars[1].ToString());
                     chars[1] = '0';
                     de.Id = int.Parse(new string(chars));
                     de.Id = de.Id / 100 * 100;
                     TableInfo treaApm = Singleton<TableDataManager>.GetInstance().treasureTable;
                     de.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Teasure);
                     de.Icon = treaApm.GetString(de.Id, "icon");
                     de.Name = treaApm.GetString(de.Id, "name");
                     de.Quality = (de.Id) % 100;
                     de.Desc = treaApm.GetString(de.Id, "remarks");

                 }
                 else if (item_Type == MailItem.AssetType.EAT_ITEM)
                 {////道具
                     TableInfo item = Singleton<TableDataManager>.GetInstance().itemsTable;
                     de.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
                     de.Icon = item.GetString(de.Id, "icon");
                     de.Name = item.GetString(de.Id, "name");
                     de.Quality = item.GetInt(de.Id, "quality");
                     de.Desc = item.GetString(de.Id, "remarks");
                 }
                 else if (item_Type == MailItem.AssetType.EAT_TRAPTOTEM)
                 {
                     // The second digit is zeroed but the last two digits are kept; lookups use
                     // Id/100*100 and Quality is Id%100. Example: 152307 becomes 102307, lookup
                     // row 102300, Quality 7.
                     char[] chars = de.Id.ToString().ToCharArray();
                     int count = int.Parse(chars[1].ToString());
                     chars[1] = '0';
                     de.Id = int.Parse(new string(chars));
                     TableInfo item_id = Singleton<TableDataManager>.GetInstance().triggerTable;
                     de.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Totemandtrap);
                     de.Icon = item_id.GetString(de.Id /100 * 100, "listpic");
                     de.Name = item_id.GetString(de.Id /100 * 100, "name");
                     de.Quality = (de.Id) % 100;
                     de.Desc = item_id.GetString(de.Id / 100 * 100, "remarks");
                 }
                 else if (item_Type == MailItem.AssetType.EAT_CAPTAIN)
                 {
                     TableInfo item_id = Common.Base.Singleton<TableDataManager>.GetInstance().captainTable;
                     de.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
                     de.Icon = item_id.GetString(de.Id, "portrait");
                     de.Name = item_id.GetString(de.Id, "name");
                     de.Quality = 0;
                     de.Desc = item_id.GetString(de.Id, "introduction");
                 }
             }
             vo.Items[i] = de;
         }
         // MailCanvasItem.OnPointerClick invokes this callback when the row is clicked.
         vo.CallBck = new Callback<MailCanvasItemVo>(this.ClickItemHandler);
         return vo;
    }

    private void ClickItemHandler(MailCanvasItemVo data)
    {
        // A mail with status above 0 opens at once; a mail with status 0 is first marked read on
        // the server and then opens in OnMarkReadResponse.
        if (data.Msg.status > 0)
        {
            if (mailOpenView == null)
            {
                // Falls back to a scene search for an object named MailOpenView when the field is
                // unassigned.
                mailOpenView = GameObject.Find("MailOpenView").GetComponent<MailOpenView>();
            }
            mailOpenView.Show(data);
        }
        else
        {
            Singleton<LockCanvasManager>.GetInstance().LockScreen();
            mOpenTheMailData = data;
            NetProto.msg_c2g_mail_mark_read req = new NetProto.msg_c2g_mail_mark_read();
            req.guid = Singleton<PlayerManager>.GetInstance().Guid;
            req.mailid = mOpenTheMailData.Msg.mailid;
            NetController.Send<NetProto.msg_c2g_mail_mark_read>(11101,
                req, true);
        }
    }

    protected override void OnClosePanel()
    {
        StopCoroutine("ShowListHandler");
        DoRemove();
        mailOpenView.OnDispose();
        mOpenTheMailData = null;
        if (mSystemMailListData != null)
        {
            mSystemMailListData.Clear();
            mSystemMailListData = null;
        }
		// Resets the unread counter and broadcasts RED_POINT_MAIL_CHANGE for listeners of that
		// message.
		Singleton<PlayerData>.GetInstance().unGetUnReadNum = 0;
        Messenger.Broadcast("RED_POINT_MAIL_CHANGE");
    }
}
