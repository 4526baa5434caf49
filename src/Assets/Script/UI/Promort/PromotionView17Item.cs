/*
 * Displays one reward row of PromotionView_17. PromotionView17ItemVo carries the task's ID, target
 * amount, state and awards. PromotionView17Item shows the description, the reward slots and a
 * claim button. Clicking a claimable row sends the award request. The reply grants rewards, sets
 * the row to claimed in both the vo and PromontionManager, and broadcasts UPDATA_PROMOINTION_TIP.
 */
using Common.Base;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PromotionView17ItemVo
{
    public int ID;  //id
    /// <summary>
    /// The number formatted into the description; PromotionView_17 fills it from the task's MaxNum.
    /// </summary>
    public int Times;  //时间
    public int State;  //状态
    public List<PromontionAward> AwardList;  //奖励列表
    public Callback<PromotionView17ItemVo> CallBack;  //回调方法
}
public class PromotionView17Item : MonoBehaviour
{
    public Text txtDesc;  //描述
    public Image imgBtn;  //按钮
    public Text txtBtn;  //按钮文本
    public Transform girdTrans;  //奖励物品容器

    private ItemSlot mItemSlot;
    private PromotionView17ItemVo mData;
    /// <summary>
    /// Tab ID of the owning view, passed to SetTaskStateByID so the manager updates the right
    /// promotion.
    /// </summary>
    private int ID;
    public void Init(PromotionView17ItemVo data, int id)
    {
        mData = data;
        ID = id;
        if (mItemSlot==null)
        {
            // The ItemSlot prefab is loaded once and reused as the template for every reward slot.
            mItemSlot = Util.LoadResource<ItemSlot>("Prefab/Control/ItemSlot");
        }
        txtDesc.text = string.Format(Lang.GetUIString(219084), data.Times);
        SetState();

        ShowList(data.AwardList);
    }
    private void SetState()
    {
        // States 1 and 3 grey the button and remove its click handler, leaving only State 2
        // clickable. States 1 and 2 share one label. Any other State changes nothing.
        if (mData.State == 1)
        {
            imgBtn.material = Util.LoadResource<Material>("Materials/ImageGray");
            EventTriggerManager.SetClickHandler(imgBtn.gameObject, null);
            txtBtn.text = Lang.GetUIString(219087);
        }
        else if (mData.State == 2)
        {
            imgBtn.material = null;
            txtBtn.text = Lang.GetUIString(219087);
            EventTriggerManager.SetClickHandler(imgBtn.gameObject, OnClickItem);
        }
        else if (mData.State == 3)
        {
            txtBtn.text = Lang.GetUIString(219086);
            imgBtn.material = Util.LoadResource<Material>("Materials/ImageGray");
            EventTriggerManager.SetClickHandler(imgBtn.gameObject, null);
        }
    }

    private void OnClickItem(GameObject go, PointerEventData data)
    {
        LockCanvasManager.GetInstance().LockScreen();
        NetProto.msg_c2g_act_get_award pro = new NetProto.msg_c2g_act_get_award();
        pro.guid = PlayerManager.GetInstance().Guid;
        // The task key is sent unchanged, without the ActType offset that PromotionItem adds.
        pro.task_id = (uint)mData.ID;
        NetMsgQueue.AddHandler(22602, GetAwardResponse);
        NetController.Send(12602, pro);
    }

    private void GetAwardResponse(object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        // Removed on reply, so the handler lives only for one request.
        NetMsgQueue.RemoveHandler(22602, GetAwardResponse);
        NetProto.msg_g2c_act_get_award pro = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_act_get_award>();

        if (pro.result == 0)
        {
            PlayerManager.GetInstance().SetMoney(pro.money, FirebaseAnalytics.Param.shop_buy_goods);
            ArmyHeroManager.GetInstance().AddHero(pro.hero, FirebaseAnalytics.Param.shop_buy_goods);
            ItemManager.GetInstance().SetItemsFormServer(pro.item, true, "运营活动领取");
            PlayerData.GetInstance().SetData(pro.trap, "运营活动领取");
            TreasureManager.GetInstance().SetTreasuresFormServer(pro.treasure, "运营活动领取");
            Queue<GetObj> datas = UIHellper.GetDataQueue(pro.item, pro.hero, pro.trap, pro.treasure, pro.reward_res);
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(datas);

            // Writing State on the shared vo keeps the row claimed when PromotionView_17 rebuilds
            // rows from the same list.
            mData.State = 3;
            SetState();
            PromontionManager.GetInstance().SetTaskStateByID(ID, mData.ID,3);
            Messenger.Broadcast("UPDATA_PROMOINTION_TIP");
        }
    }

    /// <summary>
    /// 显示物品列表
    /// </summary>
    /// <param name="list"></param>
    private void ShowList(List<PromontionAward> list)
    {
        // Old slots are destroyed first, so calling Init again replaces the rewards rather than
        // adding to them.
        OnClear();
        for (int i = 0, count = list.Count; i < count; i++)
        {
            ItemSlot go = Instantiate(mItemSlot);
            go.transform.SetParent(girdTrans);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.AddMouseEvent = true;
            go.Init(list[i].MyAtlas, list[i].Icon, list[i].Quality, list[i].Name,
                list[i].Remark, null, ItemSlot.SlotType.RESOURSE, (int)list[i].Num, null);
            go.gameObject.AddComponent<GeneralTipController>().SetTips(list[i].Remark, list[i].Name);
        }
    }

    /// <summary>
    /// 释放物品数据
    /// </summary>
    private void OnClear()
    {
        // Destroys every child of girdTrans, not only the slots created here.
        for (int i = girdTrans.childCount - 1; i >=0; i--)
        {
            Destroy(girdTrans.GetChild(i).gameObject);
        }
    }

    public void OnDispose()
    {
        OnClear();
        mItemSlot = null;
        mData = null;
    }
}
