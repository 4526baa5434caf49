/*
 * Shows one row of the seal-acquisition list and starts a purchase when its buy button is tapped.
 * InitChancelGetSonItem stores a row ID of jiangyintai_pubTable and a callback. It then shows the
 * cost resource's icon, name and amount, taken from the first entries of the del_res and
 * del_resnum columns. A tap reads the same row again and takes one of four paths. A diamond cost
 * asks for confirmation. Any other resource, when the player has enough, fires the callback at
 * once. When the player is short and the resource's buy column is 1, it offers to cover the
 * shortfall with diamonds. Otherwise it shows an alert. The two confirmation handlers check the
 * diamond balance again, then either fire the callback with the row ID or open the diamond
 * recharge page.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//重构, 印  get界面list里面的item
public class ChancelGetSonItem : MonoBehaviour
{
    /// <summary>
    /// 提示内容
    /// </summary>
    public Text TextCostPmt;

    /// <summary>
    /// 资源的图标
    /// </summary>
    public AtlasImage ImageCostResIcon;

    /// <summary>
    /// 资源消耗
    /// </summary>
    public Text TextCostRes;

    /// <summary>
    /// 资源的类型
    /// </summary>
    public Text TextCostResName;

    /// <summary>
    /// 购买按钮
    /// </summary>
    public Button ButtonBuy;

    /// <summary>
    /// 当前table的ID
    /// </summary>
    private int mTableID;

    /// <summary>
    /// 点击按钮的callback；
    /// </summary>
    private Callback<int> mCallback; 

    /// <summary>
    /// The click handler is bound to the buy button for the row's whole life, so a tap before
    /// InitChancelGetSonItem finds mTableID still 0 and mCallback null.
    /// </summary>
    private void Start()
    {
        EventTriggerManager.SetClickHandler(ButtonBuy.gameObject, OnButtonBuyClick);
    }

    private void OnDestroy()
    {
        // Passing null unbinds the handler, so a destroyed row's method is no longer reached
        // through the button.
        EventTriggerManager.SetClickHandler(ButtonBuy.gameObject, null);
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="pTableID"></param>
    public void InitChancelGetSonItem(int pTableID, Callback<int> pCallback)
    {
        // The row ID is only stored here, and cost and balance are read again at each tap and
        // confirmation, so those steps see the balance as it is then, not as it was at init.
        mTableID = pTableID;
        mCallback = pCallback;
        TableInfo tTableInfo = Singleton<TableDataManager>.GetInstance().jiangyintai_pubTable;
        // Only the first element of each array is used; an empty array in the table would throw
        // here.
        int tResType = tTableInfo.GetIntArray(mTableID, "del_res")[0];
        int tResNum = tTableInfo.GetIntArray(mTableID, "del_resnum")[0];
        ImageCostResIcon.spriteName = Singleton<TableDataManager>.GetInstance().resource.GetString(tResType, "icon");
        TextCostResName.text = Singleton<TableDataManager>.GetInstance().resource.GetString(tResType, "name");
        // The amount turns red only when the balance is below the cost; for example, a cost of 50
        // with 30 held shows a red 50, while 50 held shows a plain 50.
        if (Singleton<PlayerManager>.GetInstance().GetMoney((SourceType) tResType) >= tResNum)
        {
            TextCostRes.text = tResNum.ToString();
        }
        else
        {
            // Uses a Unity rich-text color tag, so the label shows red only if rich text is
            // enabled on TextCostRes.
            TextCostRes.text = string.Format("<color=#FF0000FF>{0}</color>", tResNum);
        }
    }

    /// <summary>
    /// 点击buy按钮
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventdata"></param>
    private void OnButtonBuyClick(GameObject go, PointerEventData eventdata)
    {
        TableInfo tTableInfo = Singleton<TableDataManager>.GetInstance().jiangyintai_pubTable;
        int tResType = tTableInfo.GetIntArray(mTableID, "del_res")[0];
        int tResNum = tTableInfo.GetIntArray(mTableID, "del_resnum")[0];
        //现有资源
        int tNowHave = Singleton<PlayerManager>.GetInstance().GetMoney((SourceType) tResType);
        string tResTypeName = Singleton<TableDataManager>.GetInstance().resource.GetString(tResType, "name");
        //判断如果消耗类型是钻石，那么直接弹出提示框
        if (tResType == (int) SourceType.Diamond)
        {
            // For a diamond cost, the diamond figure shown is the table cost itself, with no
            // conversion.
            int tDiamondNum = tResNum;
            // The box is shown whatever the diamond balance is; the balance is checked only after
            // the player confirms, in OnSureUseDiamondBuy.
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(Common.Base.Lang.GetUIString(219201),
                OnSureUseDiamondBuy,
                SourceType.Diamond,
                tDiamondNum);
        }
        else
        {
            //钱够直接兑换
            if (tNowHave >= tResNum)
            {
                // With enough of a non-diamond resource, no confirmation is shown and the callback
                // fires at once.
                SendBuyChancelMsg();
            }
                //否则判断这个资源是否能用钻石替换，能用钻石替换就弹出提示框，不否则提示不能替代
            else if (Singleton<TableDataManager>.GetInstance().resource.GetInt(tResType, "buy") == 1)
            {
                // Only the shortfall is converted; for example, a cost of 100 with 40 held asks
                // DiamondManeger for the diamond price of 60 units of that resource.
                int tDiamondNum = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(tResNum - tNowHave, (SourceType) tResType);
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(Common.Base.Lang.GetUIString(219202),
                    OnSureUseDiamondReplace,
                    SourceType.Diamond,
                    tDiamondNum);
            }
            else
            {
                // The resource name is put into the localized format string, so the alert names
                // which resource cannot be replaced.
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Common.Base.Lang.GetUIString(219203), tResTypeName), MessageAlertType.CENTRE);
            }
        }
    }

    /// <summary>
    /// 真的确定点击钻石购买的按钮
    /// </summary>
    /// <param name="arg1"></param>
    private void OnSureUseDiamondBuy(bool arg1)
    {
        // A false argument means the player dismissed the box, and nothing is sent.
        if (arg1)
        {
            TableInfo tTableInfo = Singleton<TableDataManager>.GetInstance().jiangyintai_pubTable;
            int tResNum = tTableInfo.GetIntArray(mTableID, "del_resnum")[0];
            int tDiamondNum = tResNum;
            // Having exactly the needed diamonds is enough; a shortfall sends the player to the
            // recharge tab instead of sending a request.
            if (tDiamondNum <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
            {
                SendBuyChancelMsg();
            }
            else
            {
                UIHellper.GoToBuyDiamond(RechargeTabType.ZS);
            }
        }
    }

    /// <summary>
    /// 真的确定点击用钻石替代的方法
    /// </summary>
    /// <param name="arg1"></param>
    private void OnSureUseDiamondReplace(bool arg1)
    {
        if (arg1)
        {
            TableInfo tTableInfo = Singleton<TableDataManager>.GetInstance().jiangyintai_pubTable;
            int tResType = tTableInfo.GetIntArray(mTableID, "del_res")[0];
            int tResNum = tTableInfo.GetIntArray(mTableID, "del_resnum")[0];
            //现有资源
            int tNowHave = Singleton<PlayerManager>.GetInstance().GetMoney((SourceType) tResType);
            // The shortfall and its diamond price are worked out again at confirmation time, so
            // they reflect any balance change while the box was open.
            int tDiamondNum = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(tResNum - tNowHave, (SourceType) tResType);
            if (tDiamondNum <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
            {
                SendBuyChancelMsg();
            }
            else
            {
                UIHellper.GoToBuyDiamond(RechargeTabType.ZS);
            }
        }
    }

    /// <summary>
    /// 发送兑换印的协议
    /// </summary>
    private void SendBuyChancelMsg()
    {
        // With no callback set, for example before InitChancelGetSonItem, the tap ends silently.
        if (mCallback != null)
        {
            mCallback(mTableID);
        }
    }
}
