/*
 * Drives one buyable magic bonus row in the king defense battle, along with the GuardItem data
 * behind it. Init copies a GuardItem into the row's labels and greys the buy button once the item
 * is bought, and a token-refresh broadcast recolors the cost. A click checks the tokens held by
 * ActivityKingDefenseFightScriptManager, applies the bonus locally, deducts the cost, redraws the
 * row and then reports the purchase to the server. GuardItem.Init reads one row of the guard item
 * table.
 */
using UnityEngine;
using Common.Base;
using Common.Tools;
using Common.Utils;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using NetProto;
using System;

/// <summary>
/// 仙术加成购买条目
/// </summary>

public class MagicAdditionItem : MonoBehaviour
{
    public Text mName;
    public AtlasImage mIcon;
    public GameObject mBuyBtn;
    public Text mTokenNum;

    public int mid;
    private GuardItem mData = new GuardItem();
    private ImpactData mImpactData = new ImpactData();

    void Start()
    {
        // The token listener lets the cost color follow token changes broadcast elsewhere.
        // OnDestroy removes both registrations.
        EventTriggerManager.SetClickHandler(mBuyBtn, OnBuyBtnClick);

        Messenger.AddListener("KING_RESFRSH_TOKEN", UpdataToken);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(mBuyBtn, null);
        Messenger.RemoveListener("KING_RESFRSH_TOKEN", UpdataToken);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(GuardItem item)
    {
        TableInfo itemtab = Singleton<TableDataManager>.GetInstance().guarditemTable;
        mData = item;
        mName.text = mData.desc;
        UpdataToken();
        mIcon.spriteName = mData.Icon;
        // nid is not filled by GuardItem.Init. Its value here becomes the buy index sent to the
        // server.
        mid = item.nid;
        // mIsFrist true means not yet bought, so the button keeps its normal material; a bought
        // item is greyed.
        if (mData.mIsFrist)
        {
            mBuyBtn.GetComponent<Image>().material = null;
        }
        else
        {
            mBuyBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
        }
        

    }

    public void UpdataToken()
    {
        SetTokenNumText(mData.cost);
    }

    public void SetTokenNumText(int num)
    {
        int temp = MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetToken();
        // The cost is shown plainly when affordable and in red rich text otherwise; for example, a
        // cost of 30 with 20 tokens is shown red.
        if (num <= temp)
        {
            mTokenNum.text = num.ToString();
        }
        else
        {
            mTokenNum.text = string.Format("<color=#DC0A0AFF>{0}</color>", num);
        }
    }

    public void OnBuyBtnClick(GameObject go, PointerEventData eventData)
    {
        if (!mData.mIsFrist)
        {
            //已经购买
            return;
        }

        int temp = MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetToken();
        // With too few tokens the click does nothing.
        if (temp < mData.cost)
        {
            return;
        }
        else
        {
            // impacttarget -1 marks a bonus that grants skill power directly. Any other value
            // hands the item to the fight manager as an impact.
            if (mData.impacttarget == -1)
            {
                MonoSceneSingleton<FightSkillPowerManager>.GetInstance().AddCurSkillPower(mData.getpowernum);
            }else
            {
                MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetKingDefImpack(mData.impacttarget, mData);
            }
            // Local state changes first: the item is marked bought, tokens are reduced, and Init
            // redraws the row grey, all before the server is told.
            mData.mIsFrist = false;
            MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetToken(temp - mData.cost);
            Init(mData);
            SendBuyMagic(mData.id);
        }
    }

    /// <summary>
    /// 购买仙术
    /// </summary>
    /// <param name="id"></param>
    public void SendBuyMagic(int id)
    {
        msg_c2g_kingdefence_buy_magic message = new msg_c2g_kingdefence_buy_magic();
        message.charguid = Singleton<PlayerManager>.GetInstance().Guid;

        // The buy index is mid. The skill power and token values sent are the ones after the local
        // purchase.
        message.buy_idx = (uint)mid;
        message.skill_point = (uint)MonoSceneSingleton<FightSkillPowerManager>.GetInstance().GetCurSkillPower();
        message.magic_coin = (uint)MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetToken();

        NetMsgQueue.AddHandler((ushort)NetProto.MSG_G2C.MSG_G2C_KINGDEFENCE_BUY_MAGIC, BuyMaginResponse);
        NetController.Send((ushort)NetProto.MSG_C2G.MSG_C2G_KINGDEFENCE_BUY_MAGIC, message, true);
    }

    // 购买仙术返回
    public void BuyMaginResponse(object Sender, EventArgs Pack)
    {
        // The reply is parsed but its result is not used; the method only unregisters itself.
        EventArgsNetPackage net = Pack as EventArgsNetPackage;
        msg_g2c_kingdefence_buy_magic message = net.package.GetProtoData<msg_g2c_kingdefence_buy_magic>();
        NetMsgQueue.RemoveHandler((ushort)NetProto.MSG_G2C.MSG_G2C_KINGDEFENCE_BUY_MAGIC, BuyMaginResponse);
    }

}

/// <summary>
/// 仙术加成数据
/// </summary>
public class GuardItem
{
    public int id;
    public string name;
    public string desc;
    public string Icon;
    public int impacttarget;
    public int[] impactId;
    public int round;
    public int cost;
    public int getpowernum;
    public int nid;
    /// <summary>
    /// Stays true until the item is bought; Init does not reset it.
    /// </summary>
    public bool mIsFrist = true;

    /// <summary>
    /// Fills every field except nid and mIsFrist from the guard item table row itemid. The
    /// impactnumber column goes to round and costtoken goes to cost.
    /// </summary>
    public void Init(int itemid)
    {
        TableInfo itemtab = Singleton<TableDataManager>.GetInstance().guarditemTable;
        id = itemid;
        name = itemtab.GetString(itemid, "name");
        desc = itemtab.GetString(itemid, "desc");
        Icon = itemtab.GetString(itemid, "icon");
        impacttarget = itemtab.GetInt(itemid, "impacttarget");
        impactId = itemtab.GetIntArray(itemid, "impact");
        round = itemtab.GetInt(itemid, "impactnumber");
        cost = itemtab.GetInt(itemid, "costtoken");
        getpowernum = itemtab.GetInt(itemid, "getpowernum");
    }
}
