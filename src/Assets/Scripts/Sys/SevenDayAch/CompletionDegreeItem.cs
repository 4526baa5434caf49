/*
 * Shows one reward box of the seven-day completion track and lets the player claim it. Init stores
 * a ProgressData and UpdataInfo draws the button state from its Type plus up to four reward icons.
 * A click while Type is 2 sends a claim request and locks the screen. OnGetReward handles the
 * reply: it unlocks the screen and, on success, marks the entry claimed, redraws it, broadcasts a
 * change event, applies the rewards and shows the reward popup. The reply handler is registered
 * only for the duration of one request.
 */
using Common.Tools;
using System.Collections.Generic;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;

public class CompletionDegreeItem : MonoBehaviour
{
    public GameObject mGrtBtn;
    public Text mGetText;
    public Text mGetLabel;
    public Text ScheduleText;

    /// <summary>
    /// Parallel slot arrays: index j of mFream, mIcon and mNum describe the same reward slot.
    /// UpDataRes fills at most four slots and hides the frames of unused ones, so mFream needs at
    /// least four entries.
    /// </summary>
    public Common.Tools.AtlasImage[] mFream;
    public Common.Tools.AtlasImage[] mIcon;
    public Text[] mNum;

    /// <summary>
    /// The entry this row shows, set by Init. Its Type drives the button state, and OnGetReward
    /// changes it to 3 after a successful claim.
    /// </summary>
    private ProgressData mData;

    void Start()
    {
        // The handler is attached in Start, so clicks are only wired once the object has been
        // enabled.
        EventTriggerManager.SetClickHandler(mGrtBtn, GetBtnClick);
    }

    void Update()
    {

    }

    /// <summary>
    /// OnGetReward is registered before the request is sent so that it is in place when the reply
    /// arrives. The screen stays locked until that handler runs.
    /// </summary>
    private void SendGetProGressItem()
    {
        msg_c2g_new_task_reward_act msg = new msg_c2g_new_task_reward_act();
        msg.act_id = (uint)mData.id;
        msg.guid = PlayerManager.GetInstance().Guid;
        NetMsgQueue.AddHandler(21812, OnGetReward);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        NetController.Send(11812, msg, true);
    }

    /// <summary>
    /// The screen is unlocked whatever the result. Every other step inside the if runs only when
    /// result is 0; on any other result the entry keeps its state and can be clicked again.
    /// </summary>
    private void OnGetReward(System.Object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        EventArgsNetPackage Epk = (EventArgsNetPackage)pk;
        msg_g2c_new_task_reward_act msg = (msg_g2c_new_task_reward_act)Epk.package.GetProtoData<msg_g2c_new_task_reward_act>();
      
       
        if (msg.result == 0)
        {
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.new_task_reward_act);
            // Setting Type to 3 before UpdataInfo hides the button, and GetBtnClick also ignores
            // Type 3, so the box cannot be claimed twice.
            mData.Type = 3;
            UpdataInfo();
            // SevenDaysCanvas listens for this event and rebuilds its day tabs and its claim hint.
            Messenger.Broadcast("RED_SEVENT_DAYS_CHANGE");
            ReceiveAttachmentHandler(msg.money, msg.reward_hero, msg.reward_item, msg.reward_trap_totem, msg.reward_treasure);
            // Builds the popup queue from the same reward lists the managers just received, with
            // reward_res added.
            Queue<GetObj> dataQueue = UIHellper.GetDataQueue(
                msg.reward_res,
                msg.reward_hero,
                msg.reward_item,
                msg.reward_trap_totem,
                msg.reward_treasure);
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(dataQueue,null);
        }
        // The handler is removed after every reply, success or failure, so the next click
        // registers it again and does not stack a second copy.
        NetMsgQueue.RemoveHandler(21812, OnGetReward);

    }

    /// <summary>
    /// 处理奖励返回的附件
    /// </summary>
    private void ReceiveAttachmentHandler(List<uint> money, List<msg_Heros> hero, List<msg_item> item, List<msg_TrapTotem> trap, List<msg_treasure> treasure)
    {
        // Each reward list is skipped when it is null or empty. Every non-empty list goes to the
        // manager that keeps that kind of reward.
        if (money != null && money.Count > 0)
        {
            Singleton<PlayerManager>.GetInstance().SetMoney(money,FirebaseAnalytics.Param.new_task_reward_act);
        }

        if (hero != null && hero.Count > 0)
        {
            Singleton<ArmyHeroManager>.GetInstance().AddHero(hero, FirebaseAnalytics.Param.new_task_reward_act);
        }

        if (item != null && item.Count > 0)
        {
            Singleton<ItemManager>.GetInstance().SetItemsFormServer(item, true,"七日礼活动领取");
        }

        if (trap != null && trap.Count > 0)
        {
            Singleton<PlayerData>.GetInstance().SetData(trap, "七日礼活动领取");
        }

        if (treasure != null && treasure.Count > 0)
        {
            Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(treasure, "七日礼活动领取");
        }
    }

    /// <summary>
    /// Only Type 2 sends a claim. Type 1 shows a grayed button and Type 3 has no visible button, so
    /// clicks in those states do nothing.
    /// </summary>
    private void GetBtnClick(GameObject go, PointerEventData eventData)
    {
        if (mData.Type != 2)
        {
            return;
        }

        SendGetProGressItem();
    }



    /// <summary>
    /// Must be called before the first click or redraw, because every other method reads mData.
    /// </summary>
    public void Init(ProgressData data)
    {
        mData = data;
        UpdataInfo();
    }

    /// <summary>
    /// The label is hidden first and shown again only for Type 3. Type values other than 1, 2 and 3
    /// leave the button exactly as it was.
    /// </summary>
    public void UpdataInfo()
    {
        mGetLabel.gameObject.SetActive(false);
        // Type 1 keeps the button visible but gives it the gray material.
        if (mData.Type == 1)
        {
            mGetText.text = Lang.GetUIString(17408);
            mGrtBtn.SetActive(true);
            mGrtBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
            mGetLabel.text = string.Empty;
        }
        else if (mData.Type == 2)
        {
            mGetText.text = Lang.GetUIString(17406);
            mGrtBtn.SetActive(true);
            // Clearing the material undoes the gray from a previous Type 1 draw.
            mGrtBtn.GetComponent<Image>().material = null;
            mGetLabel.text = string.Empty;
        }
        else if (mData.Type == 3)
        {
            mGrtBtn.SetActive(false);
            mGetLabel.text = Lang.GetUIString(17407);
            mGetLabel.gameObject.SetActive(true);
        }

        // parameter is divided by 100 with integer division before formatting, so 250 shows as 2
        // and 99 shows as 0.
        ScheduleText.text = string.Format(Lang.GetUIString(17403),mData.parameter/100);

        //资源物品数量
        UpDataRes();
    }

   


    /// <summary>
    /// Fills the slots in a fixed order: resources, items, treasures, heroes, then triggers. j
    /// counts the slots used so far across all categories. The method returns as soon as four are
    /// filled, so later entries and categories are dropped.
    /// </summary>
    public void UpDataRes()
    {
        int j = 0;

        // Resource ids count as present from 0 upward, while the other categories need an id above
        // 0. Only the first element is checked, so later elements are drawn whatever their value.
        if (mData.resourceid.Length > 0 && mData.resourceid[0] > -1)
        {
            for (int i = 0; i < mData.resourceid.Length; i++)
            {
                mFream[j].spriteName = "btn_hero02";
                mIcon[j].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
                mIcon[j].spriteName = Singleton<TableDataManager>.GetInstance().resource.GetString(mData.resourceid[i], "icon_bg");
                // resourcenum is read at the same index as resourceid, so it must be at least as
                // long.
                mNum[j].text = mData.resourcenum[i].ToString();
                UIHellper.SetClickTip(mFream[j].gameObject, TipTypes.Resource, mData.resourceid[i]);
                j += 1;
                // Returning at four skips the hiding loop at the end, which has nothing left to
                // hide once every slot is filled.
                if (j >= 4)
                {
                    return;
                }
            }
        }

        if (mData.itemid.Length > 0 && mData.itemid[0] > 0)
        {
            for (int i = 0; i < mData.itemid.Length; i++)
            {
                mFream[j].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)Singleton<TableDataManager>.GetInstance().itemsTable.GetInt(mData.itemid[i], "quality"));
                mIcon[j].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
                mIcon[j].spriteName = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(mData.itemid[i], "icon");
                UIHellper.SetClickTip(mFream[j].gameObject, TipTypes.Item, mData.itemid[i]);
                mNum[j].text = mData.itemnum[i].ToString();
                j += 1;
                if (j >= 4)
                {
                    return;
                }
            }
        }

        if (mData.treasureid.Length > 0 && mData.treasureid[0] > 0)
        {
            for (int i = 0; i < mData.treasureid.Length; i++)
            {
                // A treasure id carries its quality in the last two digits, and the id with those
                // digits zeroed is the row used for the icon. For example, 30205 gives quality 5
                // and an icon from row 30200.
                int nowCount = mData.treasureid[i] % 100;
                mFream[j].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)nowCount);
                mIcon[j].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Teasure);
                mIcon[j].spriteName = Singleton<TableDataManager>.GetInstance().treasureTable.GetString((mData.treasureid[i] / 100) * 100, "icon");
                mNum[j].text = mData.treasurenum[i].ToString();
                UIHellper.SetClickTip(mFream[j].gameObject, TipTypes.Treasure, mData.treasureid[i]);
                j += 1;
                if (j >= 4)
                {
                    return;
                }
            }
        }

        if (mData.heroid.Length > 0 && mData.heroid[0] > 0)
        {
            for (int i = 0; i < mData.heroid.Length; i++)
            {
                mFream[j].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)Singleton<TableDataManager>.GetInstance().heroesTable.GetInt(mData.heroid[i], "grade"));
                mIcon[j].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
                mIcon[j].spriteName = Singleton<TableDataManager>.GetInstance().heroesTable.GetString(mData.heroid[i], "fighthead");
                mNum[j].text = mData.heronum[i].ToString();
                UIHellper.SetClickTip(mFream[j].gameObject, TipTypes.Hero, mData.heroid[i]);
                j += 1;
                if (j >= 4)
                {
                    return;
                }
            }
        }

        if (mData.triggerid.Length > 0 && mData.triggerid[0] > 0)
        {
            for (int i = 0; i < mData.triggerid.Length; i++)
            {
                // Triggers split the id the same way as treasures: the remainder by 100 picks the
                // frame quality, and the id rounded down to a multiple of 100 picks the listpic
                // row.
                int nowCount = mData.triggerid[i] % 100;
                mFream[j].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)nowCount);
                mIcon[j].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Totemandtrap);
                mIcon[j].spriteName = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(mData.triggerid[i] / 100 * 100, "listpic");
                UIHellper.SetClickTip(mFream[j].gameObject, TipTypes.Trigger, mData.triggerid[i]);
                mNum[j].text = mData.triggernum[i].ToString();
                j += 1;                
                if (j >= 4)
                {
                    return;
                }
            }
        }

        // Frames from index j up to 3 are hidden so that slots with no reward show nothing.
        if (j < 4)
        {
            for (int i = j; i < 4; i++)
            {
                mFream[i].gameObject.SetActive(false);
            }
        }
    }
}
