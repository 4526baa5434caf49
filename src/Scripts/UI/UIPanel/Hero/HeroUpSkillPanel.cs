/*
 * Raises a hero's talent level by consuming one other hero: the target sits on the left, a
 * filterable grid of candidates on the right, with a success-rate bar. InitAllPanel sets the
 * target and the close callback and builds both sides; a list item broadcast picks the hero to
 * consume through OnHeroClick, which refreshes the left side. The OK click checks the level cap,
 * the selection, an optional confirmation and the resource cost. It stores the computed cost in
 * fields for the later message box callbacks, and SendUpSkillMsg then locks the screen.
 * OnHeroUpSkillResponse applies the result, animates a marker and rebuilds the panel through
 * InitAllPanel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Authentication;
using Common.Base;
using Common.Tools;
using DG.Tweening;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HeroUpSkillPanel : UIPanel {

    public Button ButtonClose;
    public Button ButtonOk;

    public HeroListItem HeroListItemLeft;
    public HeroListItem HeroListItemRight;

    public Text TextSkillName;
    public Text TextSkillLevel;

    public Slider MSlider;

    public Text TextSuccessRatePmt;

    public Image ImageFillBack;
    public Image ImageFillFront;

    public Text TextHeroCount;
    public Text TextCurSelectType;

    public Button ButtonLeft;
    public Button ButtonRight;

    public Transform RightGrid;

    public Text TextOkCostSourceNum;
    public AtlasImage ImageOkCostSourceIcon;

    private ArmyHeroData mHeroData;
    private Callback mCallback;

    public HeroUpSkillSuccessPanel MHeroUpSkillSuccessPanel;


    /// <summary>
    /// Star filter: 0 lists every hero at or below the target's grade, and n lists only grade n -
    /// 1; the value carries over between InitAllPanel calls.
    /// </summary>
    private int mCurSelectStarsNum;

    /// <summary>
    /// Id of the hero chosen to be consumed; -1 when none is chosen.
    /// </summary>
    private int mUseHeroId = -1;

    public GameObject MFlyPoint;
    public Transform TargetPos;
    public AddResourceButton MAddResourceButton;

    /// <summary>
    /// Cost state filled by OnButtonOkClick and read later by OnStep03 and OnSureUseDiamondUpSkill,
    /// which run as message box callbacks.
    /// </summary>
    private int upskillCostGold;
    private int tHave;
    private int upgradecost;
    private int needDiamond;
    void Start () {

	}

    void OnDestroy()
    {
        // Handlers are also removed here, which covers destruction while the panel is open.
        RemoveEventHandlers();
    }

    protected override void OnOpenPanel()
    {
        mUseHeroId = -1;
        MFlyPoint.gameObject.SetActive(false);
        MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
    }

    protected override void OnClosePanel()
    {
        MFlyPoint.gameObject.SetActive(false);

        // The callback is cleared after one call, so a repeated close doesn't run it again.
        if (mCallback != null)
        {
            mCallback();
            mCallback = null;
        }

        CleanRightGrid();

        Messenger.Broadcast("NOTIFY_HERO_UPSKILL_SURE_CLOSE");
    }

    private void CleanRightGrid()
    {
        var cloneTargets = RightGrid.GetComponentsInChildren<HeroListItem>();
        for (int i = 0; i < cloneTargets.Length; i++)
        {
            // DestroyImmediate removes the items at once, so the grid is empty before
            // InitRightGrid's coroutine adds new ones.
            DestroyImmediate(cloneTargets[i].gameObject);
        }
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(this.ButtonClose.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(this.ButtonOk.gameObject, OnButtonOkClick);

        EventTriggerManager.SetClickHandler(this.ButtonLeft.gameObject, OnButtonLeftClick);
        EventTriggerManager.SetClickHandler(this.ButtonRight.gameObject, OnButtonRightClick);

        NetMsgQueue.AddHandler((ushort)msg_g2c.msg_hero_skill_levelup, OnHeroUpSkillResponse);

        Messenger.AddListener<int>("HERO_HeroUpSkillListItem_Select", OnHeroClick);
    }

    private void OnHeroClick(int arg1)
    {
        // Ignores the empty id and a repeat click on the hero already chosen.
        if (arg1 != -1 && mUseHeroId != arg1)
        {
            mUseHeroId = arg1;

            // Broadcasts the chosen id so list items can react to the choice.
            Messenger.Broadcast("HERO_HeroUpSkillListItem_For_Sure", mUseHeroId);
            
            InitLeftPanel();
            Messenger.Broadcast("NOTIFY_HERO_UPSKILL_ItemSelect");
        }
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(this.ButtonClose.gameObject, null);
        EventTriggerManager.SetClickHandler(this.ButtonOk.gameObject, null);
        EventTriggerManager.SetClickHandler(this.ButtonLeft.gameObject, null);
        EventTriggerManager.SetClickHandler(this.ButtonRight.gameObject, null);
        NetMsgQueue.RemoveHandler((ushort)msg_g2c.msg_hero_skill_levelup, OnHeroUpSkillResponse);
        Messenger.RemoveListener<int>("HERO_HeroUpSkillListItem_Select", OnHeroClick);
    }

    private void OnButtonLeftClick(GameObject go, PointerEventData eventData)
    {
        // Cycles down through 0..grade+1 and wraps from 0 to grade+1; for a grade 2 target the
        // order is 0, 3, 2, 1, 0.
        if (mCurSelectStarsNum == 0)
        {
            mCurSelectStarsNum = mHeroData.grade + 1;
        }
        else
        {
            mCurSelectStarsNum--;
        }

        InitRightGrid();
    }

    private void OnButtonRightClick(GameObject go, PointerEventData eventData)
    {

        // Cycles upward and wraps from grade+1 back to 0.
        if (mCurSelectStarsNum == mHeroData.grade + 1)
        {
            mCurSelectStarsNum = 0;
        }
        else
        {
            mCurSelectStarsNum++;
        }

        InitRightGrid();
    }

    private void OnButtonOkClick(GameObject go, PointerEventData eventData)
    {
        var tTalentTable = TableDataManager.GetInstance().talentTable;

        // During the skill-upgrade guide step the request is sent with no cost, selection or
        // confirmation checks.
        if (UserGuideManager.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.UpHeroSkill)
        {
            SendUpSkillMsg();

            return;
        }

        // Cost array indexed by the current talent level, so at level 2 the price is
        // tUpgradecostnumber[2]; upgradecost is a resource type id cast to SourceType.
        int[] tUpgradecostnumber = tTalentTable.GetIntArray(mHeroData.talentID, "upgradecostnumber");
        upgradecost = tTalentTable.GetInt(mHeroData.talentID, "upgradecost");
       
        // At the level cap the click does nothing, matching the gray button set in InitLeftPanel.
        if (mHeroData.talentCurrentLv == mHeroData.GetUpSkillLimit())
        {
            return;
        }

         upskillCostGold = tUpgradecostnumber[mHeroData.talentCurrentLv];

         tHave = PlayerManager.GetInstance().GetMoney((SourceType)upgradecost);

        // With no hero chosen an alert is shown; a chosen id missing from the hero dictionary
        // makes the click do nothing.
        if (mUseHeroId == -1)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(211807), MessageAlertType.CENTRE);
        }
        else if (ArmyHeroManager.GetInstance().GetHerosDic().ContainsKey(mUseHeroId))
        {
            var tUseHero = ArmyHeroManager.GetInstance().GetHerosDic()[mUseHeroId];

            // A consumed hero with level or talent gains must be confirmed first; OnStep01
            // continues on accept.
            if (tUseHero.level > 1 || tUseHero.talentCurrentLv > 1)
            {
                MessageBoxManager.GetInstance().ShowMessageBox(
                    string.Format(Lang.GetUIString(211805), tUseHero.name),
                    OnStep01, Lang.GetUIString(10521), Lang.GetUIString(10520), true);
            }
            else
            {
                OnStep03();
            }
        }
    }

    void OnStep01(bool arg1)
    {
        // Goes on to the cost check only when confirmed.
        if (arg1)
        {
            var tUseHero = ArmyHeroManager.GetInstance().GetHerosDic()[mUseHeroId];

            var tDiff = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100216, "value"));

            OnStep03();
        }
    }

    void OnStep02(bool arg1)
    {
        if (arg1)
        {
            OnStep03();
        }
    }

    void OnStep03()
    {
        // Compares against tHave captured at click time. When short, needDiamond becomes the
        // diamond price of the missing amount: a cost of 500 with 300 owned asks for the price of
        // 200 of that resource.
        if (upskillCostGold <= tHave)
        {
            SendUpSkillMsg();
        }
        else
        {
            needDiamond = DiamondManeger.GetInstance().GetNeedDiamondOneSource(
                upskillCostGold - PlayerManager.GetInstance().GetMoney((SourceType)upgradecost),
                (SourceType)upgradecost);
            MessageBoxManager.GetInstance().ShowMessageBoxWhenSourcesShort(OnSureUseDiamondUpSkill, new []{ upgradecost}, new[]{upskillCostGold});
        }
    }

    void OnSureUseDiamondUpSkill(bool arg1)
    {
        MessageBoxManager.GetInstance().CloseMessageBox();
        // Closes the resource box first; on accept it sends only if diamonds cover needDiamond,
        // otherwise it offers to buy diamonds.
        if (arg1)
        {
            if (this.needDiamond <= PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
            {
                SendUpSkillMsg();
            }
            else
            {
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
            }
        }
    }

    public void InitAllPanel(ArmyHeroData pHeroData, Callback pCallback)
    {
        mHeroData = pHeroData;

        mCallback = pCallback;

        // Resets the choice, so a rebuild after a response starts with no hero selected.
        mUseHeroId = -1;

        InitLeftPanel();

        InitRightGrid();
    }

    private void InitLeftPanel()
    {
        if (mHeroData != null)
        {
            HeroListItemLeft.InitHaveData(mHeroData, HeroListItemType.UpSkillLeft);

            var tTalentTable = TableDataManager.GetInstance().talentTable;

            int[] tUpgradecostnumber = tTalentTable.GetIntArray(mHeroData.talentID, "upgradecostnumber");
            var upgradecost = tTalentTable.GetInt(mHeroData.talentID, "upgradecost");

            TextSkillName.text = tTalentTable.GetString(mHeroData.talentID, "talentname");
            // Shows current over maximum talent level, e.g. Lv.3/5.
            TextSkillLevel.text = string.Format("Lv.{0}/{1}", mHeroData.talentCurrentLv, mHeroData.GetUpSkillLimit());

            int upskillCostGold = 0;
            // At the cap the OK button gets the gray material and the shown cost is 0.
            if (mHeroData.talentCurrentLv == mHeroData.GetUpSkillLimit())
            {
                ButtonOk.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as Material;
                upskillCostGold = 0;
            }
            else
            {
                ButtonOk.GetComponent<Image>().material = null;
                upskillCostGold = tUpgradecostnumber[mHeroData.talentCurrentLv];
            }

            ImageOkCostSourceIcon.spriteName = TableDataManager.GetInstance().resource.GetString(upgradecost, "icon");
            int tHave = PlayerManager.GetInstance().GetMoney((SourceType)upgradecost);

            // The owned amount after the slash is white when it covers the cost and red when
            // short.
            if (upskillCostGold <= tHave)
            {
                TextOkCostSourceNum.text = string.Format("{0}<color=white>/{1}</color>",
                    UIHellper.ConvertInt(upskillCostGold), UIHellper.ConvertInt(tHave));
            }
            else
            {
                TextOkCostSourceNum.text =
                    string.Format("{0}<color=red>/{1}</color>", UIHellper.ConvertInt(upskillCostGold),
                        UIHellper.ConvertInt(tHave));
            }

            if (mUseHeroId == -1)
            {
                HeroListItemRight.InitHaveData(null, HeroListItemType.UpSkillRight);
                // suc_rate is in hundredths of a percent: 2500 shows 25% and sets the slider to
                // 0.25.
                TextSuccessRatePmt.text = (mHeroData.suc_rate / 100) + "%";
                MSlider.value = mHeroData.suc_rate*1.0f/10000.0f;

                // After 0.2 s the back fill is sized to the front fill's width, so no extra rate
                // is drawn.
                Invoke("TempFunc01", 0.2f);
            }
            else if (ArmyHeroManager.GetInstance().GetHerosDic().ContainsKey(mUseHeroId))
            {
                HeroListItemRight.InitHaveData(ArmyHeroManager.GetInstance().GetHerosDic()[mUseHeroId], HeroListItemType.UpSkillRight);

                int tBaseSR = mHeroData.suc_rate;

                // The extra rate comes from the talentup row keyed by the grade difference; a
                // grade 3 target with a grade 1 hero reads row 2.
                int tHeroSR =
            TableDataManager.GetInstance()
                .talentupTable.GetInt(mHeroData.grade - ArmyHeroManager.GetInstance().GetHerosDic()[mUseHeroId].grade,
                    "successrate");

                int successrate = tBaseSR + tHeroSR;

                TextSuccessRatePmt.text = string.Format(Lang.GetUIString(211810), (tBaseSR / 100) + "%", (tHeroSR / 100) + "%");
                MSlider.value = tBaseSR * 1.0f / 10000.0f;

                // Ratio of combined rate to base rate: 2500 plus 1000 gives 1.4, the scale
                // TempFunc02 applies to the back fill.
                tLength = successrate * 1.0f / tBaseSR;
            }

            MAddResourceButton.resType = (SourceType)upgradecost;
            // When the add-resource button closes, the cost text is redrawn with the new owned
            // amount and the cost captured in this call.
            MAddResourceButton.SetCloseCallBack(()=> 
            {
                var tHaveu = PlayerManager.GetInstance().GetMoney((SourceType)upgradecost);
                if (upskillCostGold <= tHaveu)
                {
                    TextOkCostSourceNum.text = string.Format("{0}<color=white>/{1}</color>",
                        UIHellper.ConvertInt(upskillCostGold), UIHellper.ConvertInt(tHaveu));
                }
                else
                {
                    TextOkCostSourceNum.text =
                        string.Format("{0}<color=red>/{1}</color>", UIHellper.ConvertInt(upskillCostGold),
                            UIHellper.ConvertInt(tHaveu));
                }
            } );
        }
    }



    void TempFunc01()
    {
        ImageFillBack.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,
           ImageFillFront.GetComponent<RectTransform>().rect.width);
    }

    void TempFunc02()
    {
        ImageFillBack.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,
           tLength * ImageFillFront.GetComponent<RectTransform>().rect.width);
    }

    private void InitRightGrid()
    {
        CleanRightGrid();

        // Stops any grid load still running so two coroutines don't add items to the same grid.
        StopAllCoroutines();

        var clone = Util.LoadResource<GameObject>("Prefab/Control/HeroListSmallItem");

        var list = ArmyHeroManager.GetInstance().GetHeros();

        // Candidates are sorted by grade, level and type before filtering.
        var newlist = Util.AutoSort(list,
                new MemberInfoStringBool[3]
                {
                    new MemberInfoStringBool("grade",false),
                    new MemberInfoStringBool("level",false),
                    new MemberInfoStringBool("type",false),
                }
                );

        StartCoroutine(IEHeroListLoadForBase(newlist, clone));

        TextHeroCount.text = "0";

        // Resetting after StartCoroutine works because the coroutine waits 0.01 s before it counts
        // any item.
        curShowTrueNum = 0;

        if (mCurSelectStarsNum == 0)
        {
            TextCurSelectType.text = Lang.GetUIString(11421);
        }
        else
        {
            TextCurSelectType.text = UIHellper.GetStarsNameOnGrade((QualityEnum)(mCurSelectStarsNum - 1));
        }
    }

    private int curShowTrueNum;


    IEnumerator IEHeroListLoadForBase(List<ArmyHeroData> newlist, GameObject pCloneTarget)
    {
        yield return new WaitForSeconds(0.01f);
        for (int i = 0; i < newlist.Count; i++)
        {
            // For a grade 2 target, filter 0 accepts grades 0 to 2 and filter 3 accepts only grade
            // 2.
            if ((mCurSelectStarsNum != 0 && newlist[i].grade == mCurSelectStarsNum - 1) || (mCurSelectStarsNum == 0 && newlist[i].grade <= mHeroData.grade))
            {
                // The target itself and heroes in battle or defence are skipped.
                if (newlist[i].id != mHeroData.id && !newlist[i].ifInBattle && !newlist[i].ifInDefence)
                {
                    // During the guide step only heroes of the target's exact grade are shown.
                    if (UserGuideManager.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.UpHeroSkill)
                    {
                        if (newlist[i].grade == mHeroData.grade)
                        {
                            var heroListItem = Instantiate(pCloneTarget);
                            heroListItem.GetComponent<HeroListItem>()
                                .InitHaveData(newlist[i], HeroListItemType.UpSkillUseItem);

                            heroListItem.transform.SetParent(RightGrid.transform);
                            heroListItem.transform.localScale = Vector3.one;
                            heroListItem.transform.localPosition = Vector3.zero;
                            heroListItem.transform.localRotation = Quaternion.identity;

                            curShowTrueNum++;
                            // One item per 0.01 s wait spreads the instantiation across frames.
                            yield return new WaitForSeconds(0.01f);
                        }
                    }
                    else
                    {
                        var heroListItem = Instantiate(pCloneTarget);
                        heroListItem.GetComponent<HeroListItem>()
                            .InitHaveData(newlist[i], HeroListItemType.UpSkillUseItem);

                        heroListItem.transform.SetParent(RightGrid.transform);
                        heroListItem.transform.localScale = Vector3.one;
                        heroListItem.transform.localPosition = Vector3.zero;
                        heroListItem.transform.localRotation = Quaternion.identity;

                        curShowTrueNum++;
                        yield return new WaitForSeconds(0.01f);
                    }
                }
            }
        }

        TextHeroCount.text = curShowTrueNum.ToString();

        int addEmptyNum = 0;
        // Pads with empty slots: up to 6 when 6 or fewer are shown, otherwise toward a multiple of
        // 3. Seven heroes add 2, and 9 add 3 because 3 - 0 is 3.
        if (curShowTrueNum <=6)
        {
            addEmptyNum = 6 - curShowTrueNum;
        }
        else
        {
            addEmptyNum = 3 - curShowTrueNum%3;
        }

        for (int i = 0; i < addEmptyNum; i++)
        {
            yield return new WaitForSeconds(0.01f);
            var heroListItem = Instantiate(pCloneTarget);
            heroListItem.GetComponent<HeroListItem>().InitHaveData(null, HeroListItemType.UpSkillUseItem);

            heroListItem.transform.SetParent(RightGrid.transform);
            heroListItem.transform.localScale = Vector3.one;
            heroListItem.transform.localPosition = Vector3.zero;
            heroListItem.transform.localRotation = Quaternion.identity;
        }

        // Sent only after the whole grid, padding included, is built.
        Messenger.Broadcast("NOTIFY_HERO_UPSKILL_SURE_OPEN");
    }

    private void SendUpSkillMsg()
    {
        var msg = new msg_c2g_hero_skill_levelup();
        msg.guid = PlayerManager.GetInstance().Guid;
        msg.heroid = (uint)mHeroData.id;
        // One consumed hero is sent; the screen stays locked until OnHeroUpSkillResponse.
        msg.use_uid.Add((uint)mUseHeroId);

        NetController.Send((uint)msg_c2g.msg_hero_skill_levelup, msg);
        LockCanvasManager.GetInstance().LockScreen();
    }

    public void OnHeroUpSkillResponse(object sender, System.EventArgs pk)
    {
        // Unlocked before the result is checked, so any response releases the screen.
        LockCanvasManager.GetInstance().UnlockScreen();

        msg_g2c_hero_skill_levelup msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_hero_skill_levelup>();
        if (msg.result == msg_g2c_hero_skill_levelup.status.success)
        {
            PlayerManager.GetInstance().SetMoney(msg.money, "英雄升技能");

            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_heroskill_up");

       

            // Ids not in the local dictionary are skipped.
            for (int i = 0; i < msg.del_id.Count; i++)
            {
                if (ArmyHeroManager.GetInstance().GetHerosDic().ContainsKey((int)msg.del_id[i]))
                {
                    ArmyHeroManager.GetInstance().RemoveHeroById((int)msg.del_id[i]);

                }
            }

            // Looks up the stored hero again and applies the server data, so the rebuild shows the
            // new talent level.
            mHeroData = ArmyHeroManager.GetInstance().GetAHeroFromList((int)msg.hero.id);
            mHeroData.InitByMsg(msg.hero);

            mUseHeroId = -1;

            MFlyPoint.gameObject.SetActive(true);
            HeroListItemRight.gameObject.SetActive(false);
            MFlyPoint.transform.position = HeroListItemRight.transform.position;

            // On success the marker flies from the consumed slot to the target in 0.5 s; then
            // FlyingOverSuccess rebuilds the panel.
            MFlyPoint.transform.DOMove(HeroListItemLeft.transform.position, 0.5f).OnComplete(FlyingOverSuccess);
        }

        // On failure, money and consumed heroes change as on success, but the marker flies to
        // TargetPos over 1 s and mUseHeroId is reset only in FlyingOver.
        if (msg.result == msg_g2c_hero_skill_levelup.status.lvup_failed)
        {
            PlayerManager.GetInstance().SetMoney(msg.money, "英雄升技能");

            for (int i = 0; i < msg.del_id.Count; i++)
            {
                if (ArmyHeroManager.GetInstance().GetHerosDic().ContainsKey((int)msg.del_id[i]))
                {
                    ArmyHeroManager.GetInstance().RemoveHeroById((int)msg.del_id[i]);

                }
            }

            mHeroData = ArmyHeroManager.GetInstance().GetAHeroFromList((int)msg.hero.id);
            mHeroData.InitByMsg(msg.hero);

            MFlyPoint.gameObject.SetActive(true);
            HeroListItemRight.gameObject.SetActive(false);
            MFlyPoint.transform.position = HeroListItemRight.transform.position;
            MFlyPoint.transform.DOMove(this.TargetPos.position, 1.0f).OnComplete(FlyingOver);
        }

        // Sent for every result, along with the server time update.
        Messenger.Broadcast("NOTIFY_HERO_UPSKILL_DONE");
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
    }

  

    /// <summary>
    /// Set only when a hero is chosen; otherwise it keeps its last value.
    /// </summary>
    private float tLength;

    private void FlyingOverSuccess()
    {
        HeroListItemRight.gameObject.SetActive(true);
        // InitAllPanel resets the choice and reloads both sides with the same callback; the
        // success panel then shows the new talent level.
        InitAllPanel(mHeroData, mCallback);
        MHeroUpSkillSuccessPanel.OpenPanel();
        MHeroUpSkillSuccessPanel.Init(mHeroData.talentID, mHeroData.talentCurrentLv);

        MFlyPoint.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds after a failed attempt and shows the right slot again.
    /// </summary>
    private void FlyingOver()
    {

        mUseHeroId = -1;
        InitAllPanel(mHeroData, mCallback);
        MFlyPoint.gameObject.SetActive(false);
        HeroListItemRight.gameObject.SetActive(true);
    }
}
