/*
 * Shows every seal platform as a ChancelBaseItem, plus one "add" item while the count is below
 * ChancelManager's limit. It also routes refine, hero and seal clicks from platform items to the
 * matching subpanel. Buying a platform follows a fixed chain: price lookup, confirmation box,
 * diamond check, request, then a locked screen until the response. A successful response refreshes
 * the manager and rebuilds the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;
using UnityEngine.UI;
using NetProto;
using System;

public class ChancelPlatformPanel : UIPanel
{
    public Button ButtonGetChancel;
    public Transform GridChancels;
    public ChancelGetPanel MChancelGetPanel;
    public ChancelRefinePanel MChancelRefinePanel;
    public ChancelPlatformChooseHeroPanel MChancelPlatformChooseHeroPanel;
    public ChancelChoosePanel MChancelChoosePanel;

    private void Start()
    {
       
    }

    void OnDestroy()
    {
        RemoveEventHandlers();
    }

    protected override void OnOpenPanel()
    {
        CleanGrid();
        InitChancelPlatformPanel();
    }

    protected override void OnClosePanel()
    {
        CleanGrid();
    }

    /// <summary>
    /// Platform items raise these messages with their data and a callback, which is passed on
    /// unchanged to the subpanel they open.
    /// </summary>
    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonGetChancel.gameObject, OnButtonGetChancelClick);
        Messenger.AddListener<ChancelPlatformData, Callback>("Chancel_Platform_CLick_Refine", OnPlatFormItemRefineClick);
        Messenger.AddListener<ChancelPlatformData, Callback>("Chancel_Platform_CLick_Hero", OnPlatFormItemHeroClick);
        Messenger.AddListener<ChancelPlatformData, Callback>("Chancel_Platform_CLick_Chancel", OnPlatFormItemChancelClick);
    }

    #region Refine

    /// <summary>
    /// Price of the next platform. It is set in OnBuyNewPlatform and read when the confirmation box
    /// answers.
    /// </summary>
    private int needDiamond;
    #endregion

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonGetChancel.gameObject, null);
        Messenger.RemoveListener<ChancelPlatformData, Callback>("Chancel_Platform_CLick_Refine", OnPlatFormItemRefineClick);
        Messenger.RemoveListener<ChancelPlatformData, Callback>("Chancel_Platform_CLick_Hero", OnPlatFormItemHeroClick);
        Messenger.RemoveListener<ChancelPlatformData, Callback>("Chancel_Platform_CLick_Chancel", OnPlatFormItemChancelClick);
    }

    /// <summary>
    /// Clears first so it can be called again after a purchase without duplicating items.
    /// </summary>
    private void InitChancelPlatformPanel()
    {
        CleanGrid();
        int numPlat = ChancelManager.GetInstance().GetChancelPlatformDatas().Count;
        GameObject plat = Util.LoadResource<GameObject>("Prefab/Control/ChancelBaseItem");
        Dictionary<uint, ChancelPlatformData>.Enumerator iter = ChancelManager.GetInstance().GetChancelPlatformDatas().GetEnumerator();
        while (iter.MoveNext())
        {
            GameObject obj1 = GameObject.Instantiate(plat) as GameObject;
            obj1.transform.SetParent(GridChancels.transform);
            obj1.transform.localPosition = Vector3.zero;
            obj1.transform.localScale = Vector3.one;
            obj1.GetComponent<ChancelBaseItem>().Init(iter.Current.Value);
        }
        // The add item only appears while the platform count is below the limit.
        if (numPlat < ChancelManager.GetInstance().GetChancelPlatformLimit())
        {

            GameObject obj2 = GameObject.Instantiate(plat) as GameObject;
            obj2.transform.SetParent(GridChancels.transform);
            obj2.transform.localPosition = Vector3.zero;
            obj2.transform.localScale = Vector3.one;
            obj2.GetComponent<ChancelBaseItem>().InitAsAdd(OnBuyNewPlatform);

        }
    }

    private void OnBuyNewPlatform()
    {
        int numPlat = ChancelManager.GetInstance().GetChancelPlatformDatas().Count;
        // The limit is checked again because the count may have changed since the add item was
        // built.
        if (numPlat < ChancelManager.GetInstance().GetChancelPlatformLimit())
        {

            // Row ids step by 100 per platform. With 2 platforms owned the price is read from row
            // 300, the third platform's row.
            int platID = (numPlat + 1) * 100;
            this.needDiamond = TableDataManager.GetInstance().jiangyintaiTable.GetInt(platID, "price_diamond");
            MessageBoxManager.GetInstance().ShowMessageBoxSelectAddIcon(Lang.GetUIString(219220), OnBuyNewPlatformClick, SourceType.Diamond, needDiamond);
        }
    }

    /// <summary>
    /// arg1 is false when the box is dismissed, and then nothing happens.
    /// </summary>
    private void OnBuyNewPlatformClick(bool arg1)
    {
        if (arg1 == true)
        {
            // Diamonds are checked at confirm time; when they are short, the player is sent to the
            // diamond purchase tab instead.
            if (needDiamond <= PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
            {
                Sendcoc_seal_buy_platformMsg();

            }
            else
            {
                UIHellper.GoToBuyDiamond(RechargeTabType.ZS);
            }
        }
    }

    private void Sendcoc_seal_buy_platformMsg()
    {
        msg_c2g_coc_seal_buy_platform pk = new msg_c2g_coc_seal_buy_platform();
        pk.guid = PlayerManager.GetInstance().Guid;
        NetController.Send(12373, pk, true);
        NetMsgQueue.AddHandler(22373, OnBuyNewPlatformResponse);
        LockCanvasManager.GetInstance().LockScreen();
    }

    private void OnBuyNewPlatformResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(22373, OnBuyNewPlatformResponse);
        msg_g2c_coc_seal_buy_platform package = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_seal_buy_platform>();

        // Only a zero result updates the manager and rebuilds, so the new platform shows and the
        // add item drops out once the limit is reached.
        if ((int)package.result == 0)
        {
            ChancelManager.GetInstance().Oncoc_seal_buy_platform(package);
            InitChancelPlatformPanel();
        }
    }

    private void OnButtonGetChancelClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        MChancelGetPanel.OpenPanel(null);
    }

    private void CleanGrid()
    {
        ChancelBaseItem[] items = GridChancels.GetComponentsInChildren<ChancelBaseItem>();
        for (int i = 0; i < items.Length; i++)
        {
            Destroy(items[i].gameObject);
        }
    }

    /// <summary>
    /// Each subpanel is opened before it is initialised. The choose-hero panel clears its grid in
    /// OnOpenPanel, so initialising first would wipe the items it had just built.
    /// </summary>
    private void OnPlatFormItemHeroClick(ChancelPlatformData arg1, Callback arg2)
    {
        MChancelPlatformChooseHeroPanel.OpenPanel(null);
        MChancelPlatformChooseHeroPanel.InitChancelPlatformChooseHeroPanel(arg1, arg2);
    }

    private void OnPlatFormItemChancelClick(ChancelPlatformData arg1, Callback arg2)
    {
        MChancelChoosePanel.OpenPanel(null);
        MChancelChoosePanel.InitChancelChoosePanel(arg1, arg2);
    }

    private void OnPlatFormItemRefineClick(ChancelPlatformData arg1, Callback arg2)
    {
        MChancelRefinePanel.OpenPanel(null);
        MChancelRefinePanel.InitChancelRefinePanel(arg1, arg2);
    }
}
