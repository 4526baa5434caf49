/*
 * A popup for composing items from fragments. InitItemData takes an item and fills in its name,
 * icon, costs and requirement text. The plus, minus and max buttons move composeCount within 1 to
 * 99, capped by owned count / first required amount, and ComputeWillGet redraws the costs.
 * Confirming checks materials and resources, sends request 10401 and locks the screen. The 20401
 * reply then applies item, hero, treasure and money changes, shows the rewards, and either closes
 * or rebuilds the panel depending on where it was opened from.
 */
using Common.Tools;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Common;
using Common.Utils;
using System.Collections.Generic;
using NetProto;
using Common.Base;

public class DebrisComposePanel : UIPanel
{
    public Button ButtonOk;
    public Button ButtonCancel;
    public Common.Tools.AtlasImage ImageObjIcon;
    public Common.Tools.AtlasImage ImageObjBg;
    public Text TextObjName;
    public Text TextObjCount;
    public Text TextItemDes;
    public Text TextComposeCount;
    public GameObject ButtonPlus;
    public GameObject ButtonReduce;
    public GameObject ButtonMax;
    public Common.Tools.AtlasImage ImageCostSourceIcon;
    public Text TextComposeCostCount;
    //碎片数据
    private ItemData mItemData;

    private bool isPlusButtonPressed;
    private bool isReduceButtonPressed;


    /// <summary>
    /// Number of compositions requested; reset to 1 on open, close and each InitItemData.
    /// </summary>
    private int composeCount = 1;

    public Text TextComposeInfo;
    public Image ImageFrontBg;
    void Start()
    {
        // Plus and minus act on pointer up, while cancel, max and background close act on pointer
        // down.
        EventTriggerManager.SetClickHandler(ButtonOk.gameObject, OnButtonComposeClick);
        EventTriggerManager.SetUpHandler(ButtonPlus, OnPlusButtonUp);
        EventTriggerManager.SetUpHandler(ButtonReduce, OnReduceButtonUp);
        EventTriggerManager.SetDownHandler(ButtonCancel.gameObject, ClosePanel);
        EventTriggerManager.SetDownHandler(ButtonMax, OnMaxButtonClick);
        // Registered here and removed in OnDestroy, so a reply never reaches a destroyed panel.
        NetMsgQueue.AddHandler(20401, OnComposeObjectResponse);
        // A press on the panel's own background closes it like the cancel button.
        EventTriggerManager.SetDownHandler(this.gameObject, ClosePanel);
        EventTriggerManager.SetDownHandler(ImageFrontBg.gameObject, null);
    }

    protected override void OnOpenPanel()
    {
        composeCount = 1;
    }

    protected override void OnClosePanel()
    {
        composeCount = 1;
        // Tells the warehouse to refresh with a one-element ItemType array. The close callback
        // then runs once and is cleared, so a later close cannot call it again.
        Messenger.Broadcast<ItemType[]>("REFRESH_WAREHOUSE", new ItemType[1]);
        if (m_Callback != null)
        {
            m_Callback();
        }
        m_Callback = null;
    }
    void OnDestroy()
    {
        EventTriggerManager.SetUpHandler(ButtonPlus, null);
        EventTriggerManager.SetUpHandler(ButtonReduce, null);
        EventTriggerManager.SetDownHandler(ButtonOk.gameObject, null);
        EventTriggerManager.SetDownHandler(ButtonCancel.gameObject, null);
        EventTriggerManager.SetDownHandler(ButtonMax, null);
        EventTriggerManager.SetDownHandler(this.gameObject, null);
        NetMsgQueue.RemoveHandler(20401, OnComposeObjectResponse);
        EventTriggerManager.SetDownHandler(ImageFrontBg.gameObject, null);
    }



    /// <summary>
    /// Caller's close callback, set by InitItemData; also invoked after a successful compose when
    /// the panel stays open.
    /// </summary>
    Callback m_Callback;
    /// <summary>
    /// Entry point the panel was opened from, compared with UIEntryType values to decide what
    /// happens after composing.
    /// </summary>
    int mFromType;
    /// <summary>
    /// 打开碎片合成窗口
    /// </summary>
    /// <param name="data">合成碎片的具体数据</param>
    /// <param name="pFunc">窗口关闭时回调</param>
    internal void InitItemData(ItemData data, int pFromType, Callback pFunc = null)
    {
        if (data != null)
        {
            mItemData = data;
            m_Callback = pFunc;
            mFromType = pFromType;
            composeCount = 1;
            #region 初始化具体参数

            TextObjName.text = mItemData.name;

            ImageObjIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
            ImageObjIcon.spriteName = mItemData.icon;
            TextItemDes.text = mItemData.remarks;


            // The OK button is drawn normal only when rightuse is non-zero, matching the early
            // return in OnButtonComposeClick.
            Util.SetMaterialNormalOrGray(ButtonOk.gameObject, mItemData.rightuse != 0);

            //品阶颜色框
            ImageObjBg.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
            ImageObjBg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mItemData.quality);


            //合成框部分
            ImageCostSourceIcon.spriteName = UIHellper.GetSpriteNameDependOnSource(mItemData.consumer[0]);//根据资源类型动态设置资源图标

            TextComposeCostCount.text = (mItemData.consumernum[0] * composeCount).ToString();//消耗资源

            ComputeWillGet();
            #endregion
            #region 构建合成条件的字符串
            //构建合成条件字符串
            string[] tempNeedComposeItemsRichString = new string[mItemData.necessarypropsid.Length];
            // Fills one entry per required material and stops at the first id of -1, leaving the
            // later slots null.
            for (int i = 0; i < tempNeedComposeItemsRichString.Length; i++)
            {
                if (mItemData.necessarypropsid[i] != -1)
                {
                    //先得到物品名字
                    string itemName = Singleton<ItemManager>.GetInstance().GetSpecialItem(mItemData.necessarypropsid[i]).name;

                    tempNeedComposeItemsRichString[i] = string.Format(Lang.GetUIString(212801), mItemData.necessarypropnum[i], itemName);
                }
                else
                {
                    break;
                }
            }

            string tempNeedComposeItemsString = string.Empty;
            for (int i = 0; i < tempNeedComposeItemsRichString.Length; i++)
            {
                // Every slot is followed by a comma, including any left null by the break above.
                tempNeedComposeItemsString += tempNeedComposeItemsRichString[i] + ",";
            }



            string[] tempNeedComposeTreasureItemsRichString = new string[mItemData.wupin.Length];
            // Same scan over the second requirement list, wupin, with the same stop at -1.
            for (int i = 0; i < tempNeedComposeTreasureItemsRichString.Length; i++)
            {
                if (mItemData.wupin[i] != -1)
                {
                    //先得到物品名字
                    string itemName = Singleton<ItemManager>.GetInstance().GetSpecialItem(mItemData.wupin[i]).name;
                    tempNeedComposeTreasureItemsRichString[i] = string.Format(Lang.GetUIString(212801), mItemData.wupinamount[i], itemName);
                }
                else
                {
                    break;
                }
            }

            string tempNeedComposeTreasureItemsString = string.Empty;
            for (int i = 0; i < tempNeedComposeTreasureItemsRichString.Length; i++)
            {
                tempNeedComposeTreasureItemsString += tempNeedComposeTreasureItemsRichString[i] + ",";
            }
            #endregion



            // The condition text is shown only when both lists have a real first entry; otherwise
            // it is cleared.
            if (mItemData.necessarypropsid[0] != -1 && mItemData.wupin[0] != -1)
            {
                TextComposeInfo.text = string.Format(Lang.GetUIString(212802), tempNeedComposeItemsString, tempNeedComposeTreasureItemsString);
            }
            else
            {
                TextComposeInfo.text = string.Empty;
            }
        }
    }


    public void OnPlusButtonClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Same cap as the other handlers: owned count / first required amount, limited to 99. This
        // handler only sets a flag; the count actually changes on button up.
        int maxNum = 99 <= mItemData.GetItemCount() / mItemData.necessarypropnum[0] ? 99 : mItemData.GetItemCount() / mItemData.necessarypropnum[0];


        if (composeCount < maxNum)
        {
            isPlusButtonPressed = true;
        }
    }

    public void OnReduceButtonClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (composeCount > 0)
        {
            isReduceButtonPressed = true;
        }
    }

    public void OnPlusButtonUp(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // For example, owning 250 with 10 needed per compose gives 25; owning 2000 gives 200,
        // which is capped to 99. The count only grows while below that cap.
        int maxNum = 99 <= mItemData.GetItemCount() / mItemData.necessarypropnum[0] ? 99 : mItemData.GetItemCount() / mItemData.necessarypropnum[0];//当前可合成的最大个数
        if (composeCount < maxNum)
        {
            composeCount++;
            TextComposeCount.text = composeCount.ToString();
            ComputeWillGet();
        }
    }
    public void OnReduceButtonUp(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Stops at 1, so the count never reaches 0 through the minus button.
        if (composeCount > 1)
        {
            composeCount--;
            TextComposeCount.text = composeCount.ToString();
            ComputeWillGet();
        }
    }
    public void OnMaxButtonClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Items with rightuse 0 can't be composed, so max does nothing for them.
        if (mItemData.rightuse == 0)
            return;

        int maxNum = 99 <= mItemData.GetItemCount() / mItemData.necessarypropnum[0] ? 99 : mItemData.GetItemCount() / mItemData.necessarypropnum[0];//当前可合成的最大个数
        composeCount = maxNum;
        // If the player owns fewer than one compose's worth, the quotient is 0 and the count falls
        // back to 1.
        if (composeCount == 0)
        {
            composeCount = 1;
        }
        TextComposeCount.text = composeCount.ToString();
        ComputeWillGet();
    }


    /// <summary>
    /// Redraws the owned and cost texts and the button states for the current composeCount.
    /// </summary>
    private void ComputeWillGet()
    {
        // Only rightuse 2 shows owned against required, for example 15/30 with the owned part in
        // red when short. Other values show just the owned count.
        if (mItemData.rightuse != 2)
        {
            TextObjCount.text = mItemData.GetItemCount().ToString();
        }
        else if (mItemData.GetItemCount() < composeCount * mItemData.necessarypropnum[0])
        {
            TextObjCount.text = string.Format(Lang.GetUIString(212803), "<color=red>" + mItemData.GetItemCount() + "</color>", composeCount * mItemData.necessarypropnum[0]);
        }
        else
        {
            TextObjCount.text = string.Format(Lang.GetUIString(212803), mItemData.GetItemCount(), composeCount * mItemData.necessarypropnum[0]);
        }
        int consumenum = 0;
        consumenum = mItemData.consumernum[0];
        // With rightuse 0 the cost shows as 0 and is never colored red.
        if (mItemData.rightuse == 0)
        {
            consumenum = 0;
        }
        TextComposeCostCount.text = (composeCount * consumenum).ToString();
        // Red means the player's balance of the first consumer resource is below the total cost
        // for this count.
        if (PlayerManager.GetInstance().GetMoney((SourceType)mItemData.consumer[0]) < consumenum * composeCount)
        {
            TextComposeCostCount.color = Color.red;
        }
        else
        {
            TextComposeCostCount.color = Color.white;
        }
        if (mItemData.rightuse == 0)
        {
            TextComposeCostCount.color = Color.white;
        }
        TextComposeCount.text = composeCount.ToString();

        int maxNum = GetMaxNum();
        int minNum = 1;

        // GetMaxNum never returns below 1, so when owned is short, max and plus are grayed at
        // count 1, and minus is grayed at 1.
        Util.SetMaterialNormalOrGray(ButtonMax.gameObject, maxNum > composeCount);
        Util.SetMaterialNormalOrGray(ButtonPlus.gameObject, maxNum > composeCount);
        Util.SetMaterialNormalOrGray(ButtonReduce.gameObject, minNum < composeCount);

    }
    int GetMaxNum()
    {
        // Returns the same capped quotient as the handlers, but 1 instead of 0 when not even one
        // compose is affordable.
        if (mItemData.GetItemCount() / mItemData.necessarypropnum[0] >= 1)
            return 99 <= mItemData.GetItemCount() / mItemData.necessarypropnum[0] ? 99 : mItemData.GetItemCount() / mItemData.necessarypropnum[0];
        return 1;
    }

    /// <summary>
    /// 点击合成按钮后的操作
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    public void OnButtonComposeClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Checks materials first, then resources. Short materials only show an alert. Short
        // resources open the diamond top-up prompt, whose answer comes back in
        // OnSureUseDiamondUpSkill.
        if (mItemData.rightuse == 0)
            return;
        if (IsUseThisItemItemOk())
        {
            if (IsUseThisItemSourceOk())
            {
                SendItemComposeMsg();
            }
            else
            {
                int mineTotalPrice = DiamondManeger.GetInstance().GetNeedDiamondMultipleSources(mItemData.consumer, UIHellper.GetArrayMaxable(mItemData.consumernum, composeCount), 1);
                // Costs passed to the prompt come from consumernum together with composeCount, so
                // the prompt reflects the count selected.
                MessageBoxManager.GetInstance().ShowMessageBoxWhenSourcesShort(OnSureUseDiamondUpSkill, mItemData.consumer, UIHellper.GetArrayMaxable(mItemData.consumernum, composeCount));
            }
        }
        else
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(212806), MessageAlertType.CENTRE);
        }
    }

    void OnSureUseDiamondUpSkill(bool sureUse)
    {
        // Recomputes the diamond price when the answer arrives. If diamonds cover it the request
        // is sent; otherwise the buy-diamonds prompt is shown.
        if (sureUse == true)
        {
            int mineTotalPrice = DiamondManeger.GetInstance().GetNeedDiamondMultipleSources(mItemData.consumer, UIHellper.GetArrayMaxable(mItemData.consumernum, composeCount), 1);
            if (mineTotalPrice <= PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
            {
                SendItemComposeMsg();
            }
            else
            {
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Common.Base.Lang.GetUIString(214102), Lang.GetUIString(14103)
                    , string.Empty);
            }
        }
    }

    private void SendItemComposeMsg()
    {
        msg_c2g_items_compose_and_use msg = new msg_c2g_items_compose_and_use();
        msg.guid = PlayerManager.GetInstance().Guid;
        msg.itemid = mItemData.itemID;
        msg.count = composeCount;
        NetController.Send(10401, msg, true);
        // The screen stays locked until OnComposeObjectResponse unlocks it.
        LockCanvasManager.GetInstance().LockScreen();
    }

    private void OnComposeObjectResponse(object sender, System.EventArgs pk)
    {
        // Unlocks before the active check, so a reply arriving after the panel is hidden still
        // releases the lock.
        LockCanvasManager.GetInstance().UnlockScreen();
        if (!gameObject.activeSelf)
            return;

        msg_g2c_items_compose_and_use msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_items_compose_and_use>();
        ServerTimer.GetInstance().UpdateTime(msg.server_timestampms);
        // Failed results and replies for a different item skip every local update, though the
        // event at the end is still broadcast.
        if (msg.result == msg_g2c_items_compose_and_use.status.success)
        {
            if (msg.itemid == mItemData.itemID)
            {
                // Applies the deltas the server reports: removed counts and new flags for the
                // consumed items, then added counts for the produced ones.
                for (int i = 0; i < msg.del_item.Count; i++)
                {
                    ItemData tempitemdata = ItemManager.GetInstance().GetSpecialItem(msg.del_item[i].itemid);
                    tempitemdata.ReduceItemCount((int)msg.del_item[i].count);
                    ItemManager.GetInstance().GetSpecialItem(msg.del_item[i].itemid).isNesItem = msg.del_item[i].isnew;
                }
                for (int i = 0; i < msg.add_item.Count; i++)
                {
                    ItemManager.GetInstance().GetSpecialItem(msg.add_item[i].itemid).AddItemCount((int)msg.add_item[i].count);
                    ItemManager.GetInstance().GetSpecialItem(msg.add_item[i].itemid).isNesItem = msg.add_item[i].isnew;
                }
                if (msg.hero != null && msg.hero.Count > 0)
                {
                    ArmyHeroManager.GetInstance().AddHero(msg.hero, FirebaseAnalytics.Param.ji_neng_shi_he_cheng);
                }

                if (msg.trea != null && msg.trea.Count > 0)
                {
                    TreasureManager.GetInstance().SetTreasuresFormServer(msg.trea, "碎片合成");
                }

                if (msg.trap != null && msg.trap.Count > 0)
                {
                    PlayerData.GetInstance().SetData(msg.trap, "碎片合成");
                }

                // Money is overwritten with the server's values rather than adjusted locally.
                PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.ji_neng_shi_he_cheng, 0);


                // Builds one reward queue from all gained items, money, heroes, traps and
                // treasures for the reward display.
                Queue<GetObj> temp = UIHellper.GetDataQueue(msg.add_item, msg.add_money, msg.hero, msg.trap, msg.trea);
                // From the stage entry, the panel always stays open and is rebuilt.
                if (mFromType != (int)UIEntryType.FromGuanqia)
                {
                    // Zero left: the panel closes once the reward display finishes, except when
                    // opened from the hero list, where it is rebuilt and the callback runs.
                    if (mItemData.GetItemCount() == 0)//表示数量为0用不了，所以关掉窗口
                    {
                        if (mFromType != (int)UIEntryType.FromHeroList)
                        {
                            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(temp, ClosePanelNorParas);
                        }
                        else
                        {
                            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(temp);
                            InitItemData(mItemData, mFromType, m_Callback);
                            if (m_Callback != null)
                            {
                                m_Callback();
                            }
                        }

                    }
                    else
                    {
                        MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(temp);
                        // Some left: the bag entry closes at once, while other entries rebuild the
                        // panel and run the callback.
                        if (mFromType == (int)UIEntryType.FromBag)
                        {
                            ClosePanel(null, null);
                        }
                        else
                        {
                            InitItemData(mItemData, mFromType, m_Callback);
                            if (m_Callback != null)
                            {
                                m_Callback();
                            }
                        }
                    }
                }
                else
                {
                    MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(temp);
                    InitItemData(mItemData, mFromType, m_Callback);
                }
            }
        }

        // Broadcast after every reply that reaches an active panel, whatever the result.
        Messenger.Broadcast("HERO_SKILLUP_DONE");
    }

    void ClosePanelNorParas()
    {
        ClosePanel(null, null);
    }

    /// <summary>
    /// Skips consumer slots set to -1; every other slot must cover its amount times composeCount.
    /// For example, 100 gold per compose at count 3 needs 300.
    /// </summary>
    private bool IsUseThisItemSourceOk()
    {
        for (int i = 0; i < mItemData.consumer.Length; i++)
        {
            if (mItemData.consumer[i] != -1 && PlayerManager.GetInstance().GetMoney((SourceType)mItemData.consumer[i]) < mItemData.consumernum[i] * composeCount)
                return false;
        }
        return true;
    }

    private bool IsUseThisItemItemOk()
    {
        for (int i = 0; i < mItemData.necessarypropsid.Length; i++)
        {
            // Slots whose required amount is -1 are skipped. The material id is looked up by
            // ItemManager's count, not by mItemData's own count.
            if (mItemData.necessarypropnum[i] != -1 && ItemManager.GetInstance().GetSpecialItemNumber(mItemData.necessarypropsid[i]) < mItemData.necessarypropnum[i] * composeCount)
                return false;
        }
        return true;
    }


}
