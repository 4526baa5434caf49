/*
 * Runs the seal acquisition panel. On opening, each fixed ChancelGetSonItem gets one row ID from
 * jiangyintai_pubTable and OnSendGetSealMsg as its callback. The panel also shows two currency
 * balances with tap tips. When a row fires its callback, the panel locks the screen and sends a
 * random-seal request with the player's GUID and the row ID. The reply unlocks the screen. On an
 * OK result it hands the message to ChancelManager and opens the reveal view, whose completion
 * runs InitSonItems again so that costs and balances refresh. The exchange button opens
 * ChancelExchangePanel, and a close callback set with SetCloseCallBack runs once when the panel
 * closes.
 */
using System.Collections.Generic;
using Common.Base;
using Common.Tools;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChancelGetPanel : UIPanel
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public Button ButtonClose;

    /// <summary>
    /// 当前金币持有量图标
    /// </summary>
    public AtlasImage ImageGoldIcon;

    /// <summary>
    /// 当前金币的持有量
    /// </summary>
    public Text TextNowHaveGold;

    /// <summary>
    /// 当前钻石持有量图标
    /// </summary>
    public AtlasImage ImageDiamondIcon;

    /// <summary>
    /// 当前持有钻石的量
    /// </summary>
    public Text TextNowHaveDiamond;

    /// <summary>
    /// 奖印兑换的按钮
    /// </summary>
    public Button ButtonExchangeChancel;

    /// <summary>
    /// 奖印兑换的页面
    /// </summary>
    public ChancelExchangePanel MChancelExchangePanel;

    /// <summary>
    /// 生成内部获得奖印的List
    /// </summary>
    public ChancelGetSonItem[] MChangelGetSonItems;

    /// <summary>
    /// 得到奖印的效果扫倒页面
    /// </summary>
    public ChanceShowGetlView MChanceShowGetlView;

    /// <summary>
    /// 关闭页面
    /// </summary>
    private Callback mCloseCallback;

    private void Start()
    {
    }

    private void OnDestroy()
    {
        // Handlers are removed here as well, so the reply handler does not outlive the panel.
        RemoveEventHandlers();
    }

    protected override void OnOpenPanel()
    {
        InitSonItems();
    }

    protected override void OnClosePanel()
    {
        // The callback is cleared after running, so it fires at most once per SetCloseCallBack
        // call.
        if (mCloseCallback != null)
        {
            mCloseCallback();
            mCloseCallback = null;
        }
    }

    #region 处理注册的事件

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonExchangeChancel.gameObject, OnButtonExchangeChancelClick);
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
        NetMsgQueue.AddHandler(22371, OnSendGetSealResponse);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonExchangeChancel.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        NetMsgQueue.RemoveHandler(22371, OnSendGetSealResponse);
    }

    #endregion

    #region 公开方法

    /// <summary>
    /// Must be called again before each close that should notify anyone, because OnClosePanel
    /// clears it.
    /// </summary>
    public void SetCloseCallBack(Callback pCallback)
    {
        mCloseCallback = pCallback;
    }
    #endregion

    #region 私有方法

    /// <summary>
    /// 初始化子对象
    /// </summary>
    private void InitSonItems()
    {
        List<int> tList = Singleton<TableDataManager>.GetInstance().jiangyintai_pubTable.GetIDList();
        // Rows are assigned only when the table has exactly as many IDs as there are slots, in
        // GetIDList order. Otherwise the slots keep what they showed before, while the balances
        // below still update.
        if (tList.Count == MChangelGetSonItems.Length)
        {
            for (int i = 0; i < MChangelGetSonItems.Length; i++)
            {
                MChangelGetSonItems[i].InitChancelGetSonItem(tList[i], OnSendGetSealMsg);
            }
        }

        // This label shows the Coc_Donate balance, while its icon and tap tip come from resource
        // row 14.
        TextNowHaveGold.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Coc_Donate).ToString();
        // Turning off raycastTarget stops the text from catching pointer events.
        TextNowHaveGold.raycastTarget = false;
        ImageGoldIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
        ImageGoldIcon.spriteName = Singleton<TableDataManager>.GetInstance().resource.GetString(14, "icon");
        UIHellper.SetClickTip(ImageGoldIcon.gameObject, TipTypes.Resource, 14);

        // This label shows the SealBuyItem balance, with icon and tip from resource row 17.
        TextNowHaveDiamond.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.SealBuyItem).ToString();
        TextNowHaveDiamond.raycastTarget = false;
        ImageDiamondIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
        ImageDiamondIcon.spriteName = Singleton<TableDataManager>.GetInstance().resource.GetString(17, "icon");
        UIHellper.SetClickTip(ImageDiamondIcon.gameObject, TipTypes.Resource, 17);
    }

    /// <summary>
    /// 点击奖印兑换页面
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventdata"></param>
    private void OnButtonExchangeChancelClick(GameObject go, PointerEventData eventdata)
    {
        MChancelExchangePanel.OpenPanel();
    }

    /// <summary>
    /// 发协议获得一个新的印
    /// </summary>
    /// <param name="arg1"></param>
    private void OnSendGetSealMsg(int arg1)
    {
        msg_c2g_coc_seal_random getRandomSeal = new msg_c2g_coc_seal_random();
        // The lock is released in OnSendGetSealResponse when the reply arrives.
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        getRandomSeal.guid = Singleton<PlayerManager>.GetInstance().Guid;
        // The row ID chosen in the list is sent as rand_id, cast to uint.
        getRandomSeal.rand_id = (uint) arg1;
        NetController.Send<msg_c2g_coc_seal_random>(12371, getRandomSeal, true);
    }

    private void OnSendGetSealResponse(object sender, System.EventArgs pk)
    {
        // Unlocks on every reply, before the result is checked.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_coc_seal_random msg = ((EventArgsNetPackage) pk).package.GetProtoData<msg_g2c_coc_seal_random>();
        // A non-OK result changes nothing on the panel.
        if (msg.result == proto_enums_common_result_id.PROTO_COMMON_RESULT_OK)
        {
            // ChancelManager is updated before the reveal opens.
            Singleton<ChancelManager>.GetInstance().Oncoc_seal_random(msg);
            OpenGetShowPanal(msg);
        }
    }

    /// <summary>
    /// 打开界面扫倒效果展示界面
    /// </summary>
    private void OpenGetShowPanal(msg_g2c_coc_seal_random msg)
    {
        MChanceShowGetlView.OpenPanel();
        // OnShowComplete runs after the reveal ends, and only then are the list and balances
        // refreshed.
        MChanceShowGetlView.InitMsg(msg, OnShowComplete);
    }

    /// <summary>
    /// 当展示完成之后发生Callback，需要刷新 List界面
    /// </summary>
    private void OnShowComplete()
    {
        // Refreshing here updates costs, red cost text and balances to reflect what the request
        // spent.
        InitSonItems();
    }
    #endregion
}
