/*
 * A family donation popup that works in two modes: mode 0 pays with a resource named by the
 * player's base building row, and any other mode shows a diamond donation.
 * InitFamilyContributePanel must run first to store the mode and close callback, fill the texts
 * and colour the cost red when the player is short. The sure button checks money again, sends a
 * donate request and locks the screen. The response unlocks it, stores the new money and donation
 * count, refreshes the panel through Init and shows what was gained.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using NetProto;
using Common.Base;
using Common.Tools;

public class FamilyContributePanel : MonoBehaviour 
{
    public Text TextTitle;
    public Text TextContributeNum;
    public Text TextContributeDes;
    public Button ButtonSure;
    public AtlasImage ImageCostIcon;
    public Text TextCostVale;
    public Button ButtonCancel;

    /// <summary>
    /// Init treats 0 as the resource donation and any other value as the diamond donation, while
    /// the sure handler acts only on 0 and 1.
    /// </summary>
    private int mShowType;
    private Callback mCallback;
    /// <summary>
    /// Set by the sure handler when the resource is short and read later by the diamond confirm
    /// callback; it stays 0 until then.
    /// </summary>
    private int needDiamond = 0;

    // Use this for initialization
    void Start () 
    {
        // Matching calls in OnDestroy pass null so the manager keeps no handler for a destroyed
        // panel.
        EventTriggerManager.SetClickHandler(ButtonCancel.gameObject, OnButtonCancelClick);
        EventTriggerManager.SetClickHandler(ButtonSure.gameObject, OnButtonSureClick);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonCancel.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonSure.gameObject, null);
    }

    public void InitFamilyContributePanel(int pType, Callback pCallback)
    {
        var tableCommon = TableDataManager.GetInstance().commonTable;
        var tableResource = TableDataManager.GetInstance().resource;
        int idHead = PlayerData.GetInstance().GetBaseBuildingDataID();
        mCallback = pCallback;
        mShowType = pType;

        if (mShowType == 0)
        {
            TextTitle.text = Lang.GetUIString(17914);
            TextContributeDes.text = Lang.GetUIString(17923);         
            uint does = FamilyManager.GetInstance().donate_nl;
            // int.Parse throws if the config value is not a whole number; the count then shows as,
            // say, 3/5 for three of five donations.
            int num = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100158, "value"));
            TextContributeNum.text = string.Format(Lang.GetUIString(17925), does + "/" + num);
            int sourceType = tableCommon.GetInt(idHead, "donate_resource");
            ImageCostIcon.spriteName = tableResource.GetString(sourceType, "icon");
            int costValue = tableCommon.GetInt(idHead, "donate_cost");
            // Both branches show the same number and differ only in colour, white when affordable
            // and red when short.
            if (PlayerManager.GetInstance().GetMoney((SourceType)sourceType) >= costValue)
            {
                TextCostVale.color = Color.white;
                TextCostVale.text = costValue.ToString();
            }
            else
            {
                TextCostVale.color = Color.red;
                TextCostVale.text = costValue.ToString();
            }
        }
        else
        {
            TextTitle.text = Lang.GetUIString(17915);
            TextContributeDes.text = Lang.GetUIString(17924);
            uint does = FamilyManager.GetInstance().donate_sp;
            int num = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100159, "value"));
            TextContributeNum.text = string.Format(Lang.GetUIString(17925), does + "/" + num);
            // The fixed source type 0 supplies both the icon and the affordability check for this
            // mode.
            int sourceType = 0;
            ImageCostIcon.spriteName = tableResource.GetString(sourceType, "icon");
            int costValue = tableCommon.GetInt(idHead, "donate_diamondcost");
            if (PlayerManager.GetInstance().GetMoney((SourceType)sourceType) >= costValue)
            {
                TextCostVale.color = Color.white;
                TextCostVale.text = costValue.ToString();
            }
            else
            {
                TextCostVale.color = Color.red;
                TextCostVale.text = costValue.ToString();
            }
        }

        if (TaskGuideHandler.GetInstance().CurGuidetype == TaskGuideType.Family_Donate)
        {
            // Invoke finds the method by its name, so OnTaskGuide must keep that name.
            Invoke("OnTaskGuide", 0.1f);//解决新手引导ui加载顺序问题
        }
    }

    void OnTaskGuide()
    {
        // Hands the sure button's transform to the guide so the next step can point at it.
        Messenger.Broadcast<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Family_Donate, ButtonSure.transform);
    }

    void OnButtonCancelClick(GameObject go, PointerEventData eventData)
    {
        // The panel is hidden, not destroyed, and the callback runs after hiding.
        gameObject.SetActive(false);
        if (mCallback != null)
            mCallback();
    }

    void OnButtonSureClick(GameObject go, PointerEventData eventData)
    {
        var tableCommon = TableDataManager.GetInstance().commonTable;
        int idHead = PlayerData.GetInstance().GetBaseBuildingDataID();
        if (mShowType == 0)
        {
            int sourceType = tableCommon.GetInt(idHead, "donate_resource");
            int costValue = tableCommon.GetInt(idHead, "donate_cost");
            if (PlayerManager.GetInstance().GetMoney((SourceType)sourceType) >= costValue)
            {
                SendContributeMsg(0);
            }
            else
            {
                // Converts only the shortfall to diamonds: cost 500 with 300 held asks the price
                // of 200 of that resource.
                needDiamond = DiamondManeger.GetInstance().GetNeedDiamondOneSource(costValue - PlayerManager.GetInstance().GetMoney((SourceType)sourceType), (SourceType)sourceType);
                // The message box gets the full cost, while needDiamond holds only the shortfall
                // price.
                MessageBoxManager.GetInstance().ShowMessageBoxWhenSourcesShort(OnSureUseDiamondContribute, new int[] { sourceType }, new int[] { costValue });
            }
        }

        if (mShowType == 1)
        {
            int costValue = tableCommon.GetInt(idHead, "donate_diamondcost");
            if (costValue <= PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
            {
                SendContributeMsg(1);
            }
            else
            {
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
            }

        }
    }

    private void OnSureUseDiamondContribute(bool pk)
    {
        // The box closes for either answer; a false answer does nothing more.
        MessageBoxManager.GetInstance().CloseMessageBox();

        if (pk)
        {
            // Diamonds are checked again at confirm time, then the same type 0 request as the
            // normal path is sent.
            if (needDiamond <= PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
            {
                SendContributeMsg(0);
            }
            else
            {
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
            }
        }
    }

    void SendContributeMsg(int pType)
    {
        // The response handler is added just before each send and removed when the response
        // arrives, so each request has one subscription.
        NetMsgQueue.AddHandler(22314, SendContributeMsgResponse);
        msg_c2g_coc_donate msg = new msg_c2g_coc_donate();
        msg.guid = PlayerManager.GetInstance().Guid;
        msg.donate_t = (uint)pType;
        // Request 12314 is answered on message 22314.
        NetController.Send(12314, msg, true);
        LockCanvasManager.GetInstance().LockScreen();
    }

    void SendContributeMsgResponse(object sender, System.EventArgs pk)
    {
        // Unlocking and removing the handler come before the result check, so a nonzero result
        // also unlocks the screen but changes no data.
        LockCanvasManager.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(22314, SendContributeMsgResponse);
        var msg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_donate>();
        if (msg.result == 0)
        {
            //更新数据
            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.familydonate, 0);
            // The donation type echoed in the response picks which counter is updated.
            if (msg.donate_t == 0)
                FamilyManager.GetInstance().donate_nl = msg.donate_times;
            else
                FamilyManager.GetInstance().donate_sp = msg.donate_times;

            FamilyManager.GetInstance().UpdateBaseInfo(msg.base_info);

            // Rerunning Init redraws the count and cost colour with the new money, and can start
            // the guide step again.
            InitFamilyContributePanel(mShowType, mCallback);

            //物品获得
            var temp = UIHellper.GetDataQueue(new object[] { msg.add_money });
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(temp, null);
        }
    }
}
