/*
 * Shows a confirmation panel for the rebirth of one hero and sends the request to the server.
 * InitHeroRebornPanel draws the hero on the left, a fixed card sprite on the right, and the cost.
 * The heroesgainTable row for the hero's grade gives that cost as an optional item and an optional
 * resource, with -1 meaning none. On OK, OnButtonOkClick pays with the item when enough are owned
 * and otherwise goes through UseResRorn, which may ask for confirmation or diamonds before
 * SendRebornMsg locks the screen and sends the request. OnHeroRebornResponse unlocks the screen,
 * applies the result to the player's money, items and heroes, and redraws the panel for the new
 * hero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Common.Tools;
using Common.Base;
using NetProto;

public class HeroRebornPanel : UIPanel
{
    public Button ButtonClose;
    public Button ButtonOk;
    public Text TextOkCostItemNum;
    public AtlasImage ImageOkCostItemIcon;
    public Text TextOkCostSourceNum;
    public AtlasImage ImageOkCostSourceIcon;

    public AtlasImage ImageHeroIcon;
    public AtlasImage ImageHeroIconRight;
    public AtlasImage ImageHeroJobIcon;
    public AtlasImage ImageHeroIconBG;
    public Text TextHeroLevel;
    public Text TextHeroName;
    public Image ImageHeroIfInBattle;
    public Image ImageHeroIfInBarrack;
    public AtlasImage ImageHeroTalentIcon;
    public Text TextHeroTalentLevel;
    public GameObject ImageHeroTalentBg;
    public AtlasImage ImageRightHeroIconBG;
    public StarsItem GoLeftStars;
    public StarsItem GoRightStars;

    ArmyHeroData mHeroData;
    /// <summary>
    /// Invoked once when the panel closes and then cleared. It survives a successful rebirth
    /// because the response handler passes it back into InitHeroRebornPanel.
    /// </summary>
    Callback mCallback;
    /// <summary>
    /// Diamond amount from the last shortfall offer in UseResRorn; IfSendmsgWithDiamond2 reads it
    /// again when the player confirms.
    /// </summary>
    int needDiamond;
    void Start()
    {
        
    }

    void OnDestroy()
    {
        RemoveEventHandlers();
    }

    protected override void OnOpenPanel()
    {
        
    }

    protected override void OnClosePanel()
    {
        if (mCallback != null)
        {
            mCallback();
            mCallback = null;
        }
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(ButtonOk.gameObject, OnButtonOkClick);
        NetMsgQueue.AddHandler(20208, OnHeroRebornResponse);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonOk.gameObject, null);
        NetMsgQueue.RemoveHandler(20208, OnHeroRebornResponse);
    }

    public void InitHeroRebornPanel(ArmyHeroData pHeroData, Callback pCallback = null)
    {
        ImageHeroIconRight.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.herorect);
        ImageHeroIconRight.spriteName = "herocard_suiji";
        mHeroData = pHeroData;
        mCallback = pCallback;
        if (mHeroData != null)
        {
            ImageHeroIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.herorect);
            ImageHeroIcon.spriteName = mHeroData.headIcon_rect;
            ImageHeroIconBG.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade((QualityEnum)(mHeroData.grade));
            TextHeroName.text = mHeroData.name;
            ImageHeroTalentIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.HeroTalent);
            ImageHeroTalentIcon.spriteName = Singleton<TableDataManager>.GetInstance().talentTable.GetString(mHeroData.talentID, "icon");

            TextHeroTalentLevel.text = string.Format("{0}/{1}", mHeroData.talentCurrentLv, mHeroData.GetUpSkillLimit());
            ImageHeroTalentBg.gameObject.SetActive(true);
            ImageHeroIfInBattle.gameObject.SetActive(mHeroData.ifInBattle);
            ImageHeroIfInBarrack.gameObject.SetActive(mHeroData.ifInDefence);

            ImageHeroJobIcon.gameObject.SetActive(true);
            ImageHeroJobIcon.spriteName = UIHellper.GetSpriteNameDependOnHeroType(mHeroData.type);
            TextHeroLevel.text = string.Format("Lv.{0}/{1}", mHeroData.level, mHeroData.GetUpLevelLimitLv());
            GoLeftStars.MStar = mHeroData.grade;

            GoRightStars.MStar = mHeroData.grade;
            ImageRightHeroIconBG.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade((QualityEnum)(mHeroData.grade));

            TableInfo heroesgainTable = Singleton<TableDataManager>.GetInstance().heroesgainTable;
            int tRebirthRes = heroesgainTable.GetInt(mHeroData.grade, "rebirthres");
            int tRebirthResNum = heroesgainTable.GetInt(mHeroData.grade, "rebirthresnum");
            int tRebirthItem = heroesgainTable.GetInt(mHeroData.grade, "rebirthitem");
            int tRebirthItemNum = heroesgainTable.GetInt(mHeroData.grade, "rebirthitemnum");

            // The item cost is shown only when enough items are owned; otherwise the resource cost
            // is shown in its place. If the resource is -1, the resource text is then hidden, so
            // an item shortfall with no resource cost shows neither.
            if (tRebirthItem != -1)
            {
                ItemData data = Singleton<ItemManager>.GetInstance().GetSpecialItem(tRebirthItem);
                if (data.GetItemCount() >= tRebirthItemNum)
                {
                    TextOkCostSourceNum.gameObject.SetActive(false);
                    TextOkCostItemNum.gameObject.SetActive(true);
                    TextOkCostItemNum.text = tRebirthItemNum.ToString();
                    ImageOkCostItemIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
                    ImageOkCostItemIcon.spriteName = data.iconnobackground;
                }
                else
                {
                    TextOkCostItemNum.gameObject.SetActive(false);
                    TextOkCostSourceNum.gameObject.SetActive(true);
                }
            }
            else
            {
                TextOkCostItemNum.gameObject.SetActive(false);
                TextOkCostSourceNum.gameObject.SetActive(true);
            }
            if (tRebirthRes == -1)
            {
                TextOkCostSourceNum.gameObject.SetActive(false);
            }
            else
            {
                ImageOkCostSourceIcon.spriteName = Singleton<TableDataManager>.GetInstance().resource.GetString(tRebirthRes, "icon");
                // A shortfall marks the amount with a red rich-text tag. For example, a cost of
                // 500 with 300 owned shows 500 in red.
                if (Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)tRebirthRes) < tRebirthResNum)
                {
                    TextOkCostSourceNum.text = string.Format("<color=#FF0000FF>{0}</color>/", tRebirthResNum);
                }
                else
                {
                    TextOkCostSourceNum.text = tRebirthResNum.ToString();
                }
            }
        }
    }
    void OnButtonOkClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Nothing happens when the hero's grade is below the grade returned by
        // GetHeroCanRebornGrade. The cost row is read again here, so item counts at click time
        // decide the payment path.
        if (mHeroData.grade >= Singleton<ArmyHeroManager>.GetInstance().GetHeroCanRebornGrade())
        {
            TableInfo heroesgainTable = Singleton<TableDataManager>.GetInstance().heroesgainTable;
            int tRebirthRes = heroesgainTable.GetInt(mHeroData.grade, "rebirthres");
            int tRebirthResNum = heroesgainTable.GetInt(mHeroData.grade, "rebirthresnum");
            int tRebirthItem = heroesgainTable.GetInt(mHeroData.grade, "rebirthitem");
            int tRebirthItemNum = heroesgainTable.GetInt(mHeroData.grade, "rebirthitemnum");

            // Enough items pays with items alone. Too few falls back to the resource when one
            // exists and otherwise sends nothing. With no item cost, having no resource cost as
            // well means a free send.
            if (tRebirthItem != -1)
            {
                ItemData data = Singleton<ItemManager>.GetInstance().GetSpecialItem(tRebirthItem);
                if (data.GetItemCount() >= tRebirthItemNum)
                {
                    SendRebornMsg();
                }
                else
                {
                    if (tRebirthRes != -1)
                    {
                        UseResRorn(tRebirthRes, tRebirthResNum);
                    }
                }
            }
            else
            {
                if (tRebirthRes == -1)
                {
                    SendRebornMsg();
                }
                else
                {
                    UseResRorn(tRebirthRes, tRebirthResNum);
                }
            }
        }
    }

    private void UseResRorn(int rebirthres, int rebirthresnum)
    {
        TableInfo resTable = Singleton<TableDataManager>.GetInstance().resource;
        // Resource id 0 is handled apart from the others: when short of it, the buy-diamond prompt
        // opens; with enough, a confirmation box is shown before sending. For other resources, a
        // shortage can be covered with diamonds only where the table's buy column is 1; otherwise
        // an alert is shown.
        if (Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)rebirthres) < rebirthresnum)
        {
            if (rebirthres == 0)
            {
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
            }
            else
            {
                if (resTable.GetInt(rebirthres, "buy") == 1)
                {
                    // Only the shortfall is priced: needing 500 with 300 owned asks
                    // GetNeedDiamondOneSource for 200.
                    needDiamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(rebirthresnum - Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)rebirthres), (SourceType)rebirthres);
                    string addMeg = string.Format(Lang.GetUIString(211612), resTable.GetString(rebirthres, "name"), needDiamond, resTable.GetString(0, "name"));
                    Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(addMeg, IfSendmsgWithDiamond2, SourceType.Diamond, needDiamond);
                }
                else
                {
                    string str = string.Format(Lang.GetUIString(211611), resTable.GetString(rebirthres, "name"));
                    MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(str, MessageAlertType.CENTRE);
                }
            }
        }
        else
        {
            if (rebirthres == 0)
            {
                string tStr = string.Format(Lang.GetUIString(211512));
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(tStr, IfSendmsgWithDiamond, SourceType.Diamond, rebirthresnum);
            }
            else
            {
                SendRebornMsg();
            }
        }
    }
    void IfSendmsgWithDiamond2(bool arg1)
    {
        if (!arg1)
        {
            return;
        }
        // The diamond balance is checked again when the player confirms, against the needDiamond
        // stored when the box opened. Too few diamonds leads to the buy-diamond prompt instead of
        // sending.
        if (Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond) >= needDiamond)
        {
            SendRebornMsg();
        }
        else
        {
            UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
        }
    }
    void IfSendmsgWithDiamond(bool arg1)
    {
        if (arg1)
        {
            SendRebornMsg();
        }
    }

    void SendRebornMsg()
    {
        // The screen lock taken below is lifted only in OnHeroRebornResponse.
        msg_c2g_heroes_relive msg = new msg_c2g_heroes_relive();
        msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        msg.heroid = (uint)mHeroData.id;
        NetController.Send(10208, msg, true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }
    public void OnHeroRebornResponse(object sender, System.EventArgs pk)
    {
        // The screen is unlocked before the result is checked, so a failed reply also releases it.
        // Server time is updated for any result.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_heroes_relive response = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_heroes_relive>();
        if (response.result == msg_g2c_heroes_relive.status.success)
        {
            #region 清除消耗道具、清除英雄、发送英雄
            // On success, the old hero is removed before the returned one is added. mHeroData is
            // then pointed at the new hero by its id, so the redraw and any further rebirth use
            // it.
            Singleton<PlayerManager>.GetInstance().SetMoney(response.money, "英雄重生");
            //清除消耗道具
            for (int i = 0; i < response.del_item.Count; i++)
            {
                Singleton<ItemManager>.GetInstance().GetSpecialItem((int)response.del_item[i].itemid).ReduceItemCount((int)response.del_item[i].count);
            }
            //清除老英雄
            Singleton<ArmyHeroManager>.GetInstance().RemoveHeroById(mHeroData.id);
            Singleton<ChancelManager>.GetInstance().RefleshPlatForm();
            //发送新英雄
            List<msg_Heros> heroList = new List<msg_Heros>();
            heroList.Add(response.hero);
            Singleton<ArmyHeroManager>.GetInstance().AddHero(heroList, "英雄重生");
            mHeroData = Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList((int)response.hero.id);
            #endregion
            #region 获取物资界面显示得到的英雄
            // The same one-hero list passed to AddHero feeds the gain display.
            Queue<GetObj> tGetObjsQueue = UIHellper.GetDataQueue(new object[] { heroList });
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(tGetObjsQueue);
            #endregion
            InitHeroRebornPanel(mHeroData, mCallback);
        }
        Singleton<ServerTimer>.GetInstance().UpdateTime(response.server_timestamps);
    }
}
