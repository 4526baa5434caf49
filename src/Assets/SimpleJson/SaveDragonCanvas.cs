/*
 * Shows progress toward collecting seven items and a timed reward, and lets the player claim the
 * reward once all seven are owned. On open, InitDatas reads the time limit and the item id list
 * from the share config table and starts the countdown from server time. It greys out missing
 * items and the claim button, and stores the owned count in haveOkItemCount. Pressing an item
 * frame shows that item's remarks in a tip, and releasing hides it. A claim sends request 10011
 * under a screen lock, and response 20011 applies item and captain changes and marks the reward as
 * claimed.
 */
using Common.Base;
using Common.Tools;
using Common.Utils;
using NetProto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SaveDragonCanvas : UIPanel
{

    #region UI   

    public Button ButtonClose;
    public Text TextProgressValue;
    public Text TextLeftTime;
    public Image[] ImageItemKuangs;
    public AtlasImage[] ImageItemIcon;
    public Text[] TextItemNeedPerCount;
    public AtlasImage ImageRewardIcon;
    public Button ButtonGet;
    public GameObject ImageTipBg;
    public Text TextTipContent;
    /// <summary>
    /// Number of the seven configured items with at least one owned. InitDatas sets it and
    /// OnButtonGetClick reads it to gate the claim request.
    /// </summary>
    int haveOkItemCount = 0;

    #endregion

    void Start()
    {
        for (int i = 0; i < ImageItemKuangs.Length; i++)
        {

            EventTriggerManager.SetUpHandler(ImageItemKuangs[i].gameObject, OnImageItemKuangUp);
            EventTriggerManager.SetDownHandler(ImageItemKuangs[i].gameObject, OnImageItemKuangDown);
        }

        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(ButtonGet.gameObject, OnButtonGetClick);
        // 20011 is the response id paired with request 10011, which OnButtonGetClick sends.
        NetMsgQueue.AddHandler(20011, OnDeadLineRewardResponse);
    }

    void OnDestroy()
    {

        for (int i = 0; i < ImageItemKuangs.Length; i++)
        {
            EventTriggerManager.SetUpHandler(ImageItemKuangs[i].gameObject, null);
            EventTriggerManager.SetDownHandler(ImageItemKuangs[i].gameObject, null);
        }
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonGet.gameObject, null);
        NetMsgQueue.RemoveHandler(20011, OnDeadLineRewardResponse);
    }
    protected override void OnOpenPanel()
    {
        InitDatas();
    }

    protected override void OnClosePanel()
    {
        // Fires on every close, whether or not the reward was claimed.
        Messenger.Broadcast("Save_Dragon_Change");
    }

    void InitDatas()//初始化UI显示
    {
        ulong countDownTime = ulong.Parse(TableDataManager.GetInstance().shareconfigTable.GetString((int)(ShareEnum.ESAVE_DRAGON_TIMELIMIT), "value"));
        ulong startTime = PlayerManager.GetInstance().SaveDragonBeginTime;

        // Values are in seconds. For example, start 1000 with limit 3600 ends at 4600, and a
        // current time of 4000 leaves 600 seconds.
        ulong endTime = startTime + countDownTime;
        ulong currentTime = ServerTimer.GetInstance().GetServerTime() / 1000;
        ulong leftTime = 0;
        // The ulong subtraction only runs when the window is still open, so an expired window
        // leaves leftTime at 0 instead of wrapping around.
        if (currentTime > endTime)
        {

        }
        else
        {
            leftTime = endTime - currentTime; // 除以1000的目的是因为服务器时间是毫秒级的

        }
        if (leftTime == 0)
        {
            TextLeftTime.text = "0s";
        }
        else
        {
            // CountDown is given milliseconds, so the seconds value is multiplied back by 1000;
            // 600 becomes 600000.
            TextLeftTime.GetComponent<CountDown>().StartCountDown(((uint)leftTime) * 1000, null);
        }

        // Fixed at seven slots, filled from the '|'-separated config string. Fewer entries leave
        // trailing zeros, and more than seven throws IndexOutOfRangeException.
        int[] itemIds = new int[7];

        string[] strs = TableDataManager.GetInstance().shareconfigTable.GetString((int)(ShareEnum.ESAVE_DRAGON_ITEM), "value").Split('|');
        for (int i = 0; i < strs.Length; i++)
        {
            itemIds[i] = int.Parse(strs[i]);
        }
        haveOkItemCount = 0;
        // Slot i drives ImageItemIcon[i], ImageItemKuangs[i] and TextItemNeedPerCount[i], so each
        // of those arrays needs at least seven elements. The required count per item is always 1.
        for (int i = 0; i < itemIds.Length; i++)
        {
            ItemData itemData = ItemManager.GetInstance().GetSpecialItem(itemIds[i]);
            ImageItemIcon[i].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
            ImageItemIcon[i].spriteName = itemData.icon;
            TextItemNeedPerCount[i].text = string.Format("{0}/{1}", itemData.GetItemCount(), 1);
            // A missing item gets the gray material on both icon and frame. An owned item clears
            // it and counts toward haveOkItemCount.
            if (itemData.GetItemCount() < 1)
            {
                ImageItemIcon[i].material = Resources.Load("Materials/ImageGray") as Material;
                ImageItemKuangs[i].material = Resources.Load("Materials/ImageGray") as Material;
            }
            else
            {
                ImageItemIcon[i].material = null;
                ImageItemKuangs[i].material = null;
                haveOkItemCount++;
            }
        }
        TextProgressValue.text = string.Format("{0}/{1}", haveOkItemCount, 7);

        // The gray button is only visual; OnButtonGetClick repeats the count check itself.
        if (haveOkItemCount == 7)
        {
            ButtonGet.GetComponent<UnityEngine.UI.Image>().material = null;
        }
        else
        {
            ButtonGet.GetComponent<UnityEngine.UI.Image>().material = Resources.Load("Materials/ImageGray") as Material;
        }

        // The tip starts hidden each time the panel opens.
        ImageTipBg.gameObject.SetActive(false);
        ImageRewardIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.UIMain);
        ImageRewardIcon.spriteName = "hd_tb08";
    }

    void OnImageItemKuangUp(GameObject go, PointerEventData eventData)
    {
        ImageTipBg.gameObject.SetActive(false);
    }
    void OnImageItemKuangDown(GameObject go, PointerEventData eventData)
    {
        // The slot index is the integer after the first '_' in the frame's GameObject name. A name
        // ending in "_3" maps to the fourth configured id, so every frame name must follow that
        // pattern.
        int index = int.Parse(go.name.Split('_')[1]);
        int[] itemIds = new int[7];

        // Re-parses the same config list as InitDatas, so both stay in step with the table.
        string[] strs = TableDataManager.GetInstance().shareconfigTable.GetString((int)(ShareEnum.ESAVE_DRAGON_ITEM), "value").Split('|');
        for (int i = 0; i < strs.Length; i++)
        {
            itemIds[i] = int.Parse(strs[i]);
        }

        int Item_id = itemIds[index];
        ItemData itemData = ItemManager.GetInstance().GetSpecialItem(Item_id);
        TextTipContent.text = itemData.remarks;
        ImageTipBg.gameObject.SetActive(true);
        // Moves the tip to the pressed frame by copying its local position.
        ImageTipBg.transform.localPosition = go.gameObject.transform.localPosition;
    }

    void OnButtonGetClick(GameObject go, PointerEventData eventData)
    {
        // Status 1 is what the success response sets, so a reward already claimed is not requested
        // again. The screen stays locked until the 20011 handler unlocks it.
        if (haveOkItemCount == 7 && PlayerManager.GetInstance().SaveDragonStatus != 1)
        {
            msg_c2g_get_deadline_reward msg = new msg_c2g_get_deadline_reward();
            msg.guid = PlayerManager.GetInstance().Guid;
            NetController.Send(10011, msg);
            LockCanvasManager.GetInstance().LockScreen();
        }
    }

    void OnDeadLineRewardResponse(System.Object sender, System.EventArgs pk)
    {
        // Unlocks before checking the result, so a failed claim still releases the screen but
        // changes nothing else.
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_get_deadline_reward msg_from_server = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_get_deadline_reward>();
        if (msg_from_server.result == msg_result_type.OK)
        {
            if (msg_from_server.captain != null && msg_from_server.captain.Count > 0)
            {
                CommanderHeroManager.GetInstance().AddCaptainDatasFromServer(msg_from_server.captain, FirebaseAnalytics.Param.deadline_reward);
                Queue<GetObj> queue = UIHellper.GetDataQueue(msg_from_server.captain);
                GeneralGetObjsCanvas.GetInstance().StartShow(queue);
            }

            // Each consumed item is deducted from local inventory and its new-flag copied from the
            // server entry.
            for (int i = 0; i < msg_from_server.del_item.Count; i++)
            {
                ItemData itemData = ItemManager.GetInstance().GetSpecialItem(msg_from_server.del_item[i].itemid);
                itemData.ReduceItemCount((int)msg_from_server.del_item[i].count);
                ItemManager.GetInstance().GetSpecialItem(msg_from_server.del_item[i].itemid).isNesItem = msg_from_server.del_item[i].isnew;
            }

            if (msg_from_server.add_item != null)
            {
                ItemManager.GetInstance().GetSpecialItem(msg_from_server.add_item.itemid).AddItemCount((int)msg_from_server.add_item.count);
                ItemManager.GetInstance().GetSpecialItem(msg_from_server.add_item.itemid).isNesItem = msg_from_server.add_item.isnew;
            }
            // Clearing the start time and setting status 1 blocks later claims through the check
            // in OnButtonGetClick. Only the button material is refreshed here; item slots and
            // haveOkItemCount keep their old values until InitDatas runs on the next open.
            PlayerManager.GetInstance().SaveDragonBeginTime = 0;
            PlayerManager.GetInstance().SaveDragonStatus = 1;
            ButtonGet.GetComponent<UnityEngine.UI.Image>().material = Resources.Load("Materials/ImageGray") as Material;
        }
    }
}
