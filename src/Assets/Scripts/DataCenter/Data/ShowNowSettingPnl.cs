/*
 * Drives the squad screen shown before a battle. It fills the hero slots, the treasure slots and
 * the commander slot from the army, treasure and commander managers. It also runs the one-key
 * soldier supply request and shows the commander's revive countdown. OpenSquadCanvas reads
 * mPanelType, so SetShowType must run before the panel opens for the layout and the attack button
 * to match the mode. Supply requests lock the screen, and the 20201 and 20207 responses unlock it
 * and gray the supply button. The commander countdown runs as a repeating Invoke that is cancelled
 * on close, on destroy and before each restart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;
using NetProto;

public class ShowNowSettingPnl : UIPanel
{
    public Button BtnClose;
    public Button BtAttack;
    public Image BtAttackImage;
    public Text TextAttackName;

    public GameObject goSpend;
    public Image imgSpendIcon;
    public Text txtSpendNum;

    public Button BtOneKeySupplySoldier;
    public GameObject UiOnkeySypplySoldierEffect;
    /// <summary>
    /// Replaced in InitTreasures by the UITreasuresDisplatPanel components found under this object,
    /// so any inspector assignment does not last past the first open.
    /// </summary>
    public UITreasuresDisplatPanel[] bateleTreasures;
    /// <summary>
    /// Both hall levels are clamped to at least 1 in OpenSquadCanvas because they are used as
    /// offsets into building table row keys.
    /// </summary>
    private int HeroHallLevel;
    private int BachelorHallLevel;

    /// <summary>
    /// Number of unlocked hero slots; empty positions below it become add buttons, and the rest up
    /// to 8 become locks.
    /// </summary>
    private int CurSlotHeroNumber;
    private int CurSlotTreasureNumber;

    public GameObject herosContainer;
    public Text SupplySoldierNeedGoldCount;

    public GameObject ImageCommanderHeadBg;
    public GameObject ImageAddBg;
    public GameObject ImageLockBg;
    public GameObject ImageLegendMask;


    public GameObject ImageCommanderDeathBg;
    public GameObject CommanderDeathLabel;
    public GameObject SpeedBtn;
    public ResurrectionCommandPanel mResurrectionCommandPanel;
    public Text TextComanderName;
    public AtlasImage ImageComamderIcon;
    public Text TextComanderLevel;
    public Slider siliderTime;
    public Text txtDeathDesc;
    public Text KingDefenLabel;
    public GameObject mUnKingDefenObj;

    /// <summary>
    /// Holds the enum's default value until SetShowType is called.
    /// </summary>
    private SquadShowType mPanelType;
    /// <summary>
    /// Runs only from OnIfUseReliveStone, after every gold and revive check has passed.
    /// </summary>
    private Callback mAttackCallback;
    private int typeReflash;
    private bool bBuildingLevelSatisfy;
    /// <summary>
    /// Seconds, not milliseconds; InitCommander converts from the commander's millisecond fields.
    /// </summary>
    private float mLeftTime;
    private float mTotalTime;

    protected override void InitData(DialogData data)
    {
        // Read only when exactly one argument is passed; with any other count the previous value
        // stays.
        if (data.Data.Length == 1)
        {
            typeReflash = (int)data.Data[0];
        }
    }
    /// <summary>
    /// 覆写父类，打开时初始化队伍界面
    /// </summary>
    protected override void OnOpenPanel()
    {
        OpenSquadCanvas();
        Messenger.Broadcast("NOTIFY_HIDE_FINGER");
    }
    /// <summary>
    /// 关闭事件
    /// </summary>
    protected override void OnClosePanel()
    {
        mAttackCallback = null;
        // Stops the revive countdown so it does not keep ticking while the panel is closed.
        CancelInvoke("CountDownTime");
        Messenger.Broadcast("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.showPanel, PanelOperation.OnClose);
        Messenger.Broadcast("NOTIFY_CLOSE_SQUAD");
        typeReflash = 0;
    }

    private void Delay01()
    {
        Messenger.Broadcast("NOTIFY_OPEN_SQUAD");
    }
    /// <summary>
    /// 添加事件，延迟注册点击响应
    /// </summary>
    protected override void AddEventHandlers()
    {
        // Until InitClickHandlers runs 0.3 s later, this panel's buttons have no click handlers.
        // The call goes by the method name as a string, so renaming InitClickHandlers would
        // silently stop the registration.
        Invoke("InitClickHandlers", 0.3f);
    }

    private void InitClickHandlers()
    {
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, OnCloseBtnClick);
        EventTriggerManager.SetClickHandler(BtAttack.gameObject, OnAttack);
        EventTriggerManager.SetClickHandler(BtOneKeySupplySoldier.gameObject, OnOneKeySupplySoldier);
        EventTriggerManager.SetClickHandler(ImageAddBg.gameObject, OnImageAddBgClick);
        EventTriggerManager.SetClickHandler(ImageComamderIcon.gameObject, OnImageComamderIconClick);
        EventTriggerManager.SetClickHandler(SpeedBtn, SpeedBtnClick);
    }

    /// <summary>
    /// 显示移除事件
    /// </summary>
    protected override void RemoveEventHandlers()
    {
        // Clears exactly the six handlers set in InitClickHandlers.
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, null);
        EventTriggerManager.SetClickHandler(BtAttack.gameObject, null);
        EventTriggerManager.SetClickHandler(BtOneKeySupplySoldier.gameObject, null);
        EventTriggerManager.SetClickHandler(ImageAddBg.gameObject, null);
        EventTriggerManager.SetClickHandler(ImageComamderIcon.gameObject, null);
        EventTriggerManager.SetClickHandler(SpeedBtn, null);
    }
    void Start()
    {
        // Network and messenger handlers are added once in Start and removed in OnDestroy, so they
        // stay active across open and close cycles of the panel.
        NetMsgQueue.AddHandler(20207, OnOnOneKeySupplySoldierResponseForLegend);
        NetMsgQueue.AddHandler(20201, OnOneKeySupplySoldierResponse);
        Messenger.AddListener<CommanderHeroData>("SQUAD_OPEN_RESURRECTION_COMMAND_PANL", OpenResuurectionCommandPanel);
    }

    /// <summary>
    /// 对象释放
    /// </summary>
    void OnDestroy()
    {
        CancelInvoke("CountDownTime");
        NetMsgQueue.RemoveHandler(20207, OnOnOneKeySupplySoldierResponseForLegend);
        NetMsgQueue.RemoveHandler(20201, OnOneKeySupplySoldierResponse);
        Messenger.RemoveListener<CommanderHeroData>("SQUAD_OPEN_RESURRECTION_COMMAND_PANL", OpenResuurectionCommandPanel);
    }

    #region 传奇关卡

    public SquadShowType GetPanelType()
    {
        return mPanelType;
    }

    /// <summary>
    /// 恢复到进入传奇关卡前的战斗数据
    /// </summary>
    public static void BattleDataRecoverForLegend()
    {
        // Rolls commander, heroes and treasures back together; restoring only some of them would
        // leave the saved battle setup mixed.
        CommanderHeroManager.GetInstance().RecoverCurBattleCommanderForLegend();
        ArmyHeroManager.GetInstance().RecoverCurBattleHerosForLegend();
        TreasureManager.GetInstance().RecoverCurBattleTreasuresForLegend();
    }

    public void OnCloseBtnClick(GameObject go = null, PointerEventData eventData = null)
    {
        // Leaving a legend squad restores the pre-legend battle data before closing.
        if (mPanelType == SquadShowType.LEGEND)
        {
            BattleDataRecoverForLegend();
        }
        ClosePanel(go, eventData);
    }
    #endregion
    private void OpenSquadCanvas()
    {
        // Only non-legend modes reset the attack button material; in legend mode it keeps whatever
        // material it already has.
        if (mPanelType != SquadShowType.LEGEND)
        {
            BtAttackImage.material = null;
        }
       
        // King defense modes show the defense label and hide the normal squad content.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            KingDefenLabel.gameObject.SetActive(true);
            mUnKingDefenObj.SetActive(false);
        }
        else
        {
            KingDefenLabel.gameObject.SetActive(false);
            mUnKingDefenObj.SetActive(true);
        }
        HeroHallLevel = PlayerData.GetInstance().GetKnightsHallLevel();
        // Keeps the last two digits of the tower ID, so an ID ending in 03 gives 3.
        BachelorHallLevel = PlayerData.GetInstance().GetBachelorTowerID() % 100;
        if (HeroHallLevel == 0)
        {
            HeroHallLevel = 1;
        }
        if (BachelorHallLevel == 0)
        {
            BachelorHallLevel = 1;
        }

        // Row key is 60100 plus the hall level, so level 3 reads row 60103, and the first element
        // of "heroslots" is the slot count.
        CurSlotHeroNumber = TableDataManager.GetInstance().buildingsTable.GetIntArray(60100 + HeroHallLevel, "heroslots")[0];
        if (ArmyHeroManager.GetInstance().ifGuideFaleData)
        {
            // Guide data forces all 8 hero slots open.
            CurSlotHeroNumber = 8;
        }
        // Treasure slot count also comes from the "heroslots" column, read from row 60500 plus the
        // level.
        CurSlotTreasureNumber = TableDataManager.GetInstance().buildingsTable.GetIntArray(60500 + BachelorHallLevel, "heroslots")[0];
        // Tested on the raw tower level before clamping. A level of 0 replaces the row value just
        // read with shared config entry 100050.
        bool t01 = PlayerData.GetInstance().GetBachelorTowerID() % 100 == 0;
        if (t01)
        {
            CurSlotTreasureNumber = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100050, "value"));
        }
        if (TreasureManager.GetInstance().ifGuideFaleData)
        {
            CurSlotTreasureNumber = 4;
        }
        InitBattleHeros();
        InitTreasures();
        InitCommander();
        typeReflash = 0;

        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            // In king defense the supply button is grayed and shows 0, but interactable is left as
            // it is; OnOneKeySupplySoldier returns early in these modes anyway.
            SupplySoldierNeedGoldCount.text = "0";
            UiOnkeySypplySoldierEffect.gameObject.SetActive(false);
            (BtOneKeySupplySoldier.gameObject.GetComponent<Image>()).material = Util.LoadResource<Material>("Materials/ImageGray");
        }
        else
        {
            (BtOneKeySupplySoldier.gameObject.GetComponent<Image>()).material = null;
        
            int needGold = CalculateSupplySoldierNeedGold();
            // A positive cost means some hero is missing soldiers, so the button is enabled and
            // its effect is shown.
            if (needGold > 0)
            {
                (BtOneKeySupplySoldier.gameObject.GetComponent<Image>()).material = null;
                BtOneKeySupplySoldier.interactable = true;
                UiOnkeySypplySoldierEffect.gameObject.SetActive(true);
                if (needGold <= PlayerManager.GetInstance().GetMoney(SourceType.Gold))
                {
                    SupplySoldierNeedGoldCount.text = needGold.ToString();
                }
                else
                {
                    // Shown in red when gold is short. The click still goes through and switches
                    // to the diamond prompt in OnOneKeySupplySoldier.
                    SupplySoldierNeedGoldCount.text = " <color=red>" + needGold + "</color>";
                }
                Messenger.Broadcast("NOTIFY_OPEN_SQUAD_CANVAS_WHEN_CAN_SUPPLY_SOLDIER");
            }
            else
            {
                // Nothing to supply, so the button is grayed and made non-interactable.
                SetOneKeySupplyGray();
            }
        }
    }

    /// <summary>
    /// 计算一键补兵需要的金币
    /// </summary>
    private int CalculateSupplySoldierNeedGold()
    {
        // Sums, over every battle hero found, the per-soldier cost times the number of missing
        // soldiers. Ids with no hero data are skipped.
        int money = 0;
        int tempMoney = 0;
        List<int> ids = ArmyHeroManager.GetInstance().GetCurBattleHeroIds();
        for (int i = 0; i < ids.Count; i++)
        {
            ArmyHeroData temp = ArmyHeroManager.GetInstance().GetAHeroFromList(ids[i]);
            if (temp != null)
            {
                int upTimes = temp.heroID % 100;
                int cost_growth = SoldiersManager.GetInstance().GetSoldier(temp.soliderid).costgrowth;
                // Per-soldier cost grows with heroID % 100. Example: creatcost 10, costgrowth 2
                // and heroID ending in 04 give 10 + 2*3 = 16. With 20 total and 15 current
                // soldiers the hero adds 5*16 = 80.
                tempMoney = SoldiersManager.GetInstance().GetSoldier(temp.soliderid).creatcost + cost_growth * (upTimes - 1);
                money += tempMoney * (temp.GetTotalSoldierNumber() - temp.GetCurSoldierCount());
            }
        }
        return money;
    }
    private bool mShowBuyTips = false;

    /// <summary>
    /// 大将复活时间的倒计时
    /// </summary>
    private void CountDownTime()
    {
        // Once the remaining time reaches zero or below, the repeat is cancelled and the death
        // visuals and revive prompt flag are cleared. This call still updates the text and the
        // slider once more.
        if (mLeftTime <= 0)
        {
            CancelInvoke("CountDownTime");
            ImageCommanderDeathBg.SetActive(false);
            CommanderDeathLabel.SetActive(false);
            ImageComamderIcon.material = null;
            mShowBuyTips = false;
        }
        // The cast applies before the multiply, so 12.7 s becomes 12 and then 12000 ms for the
        // formatter.
        txtDeathDesc.text = AttachmentRender.FormatTimeStr((int)mLeftTime * 1000);
        // Slider shows the elapsed fraction. With 60 s total and 30 s left it reads 0.5.
        siliderTime.value = (mTotalTime - mLeftTime) / mTotalTime;
        // Each call removes one second because InitCommander repeats this method at a 1 s
        // interval.
        --mLeftTime;
    }
    /// <summary>
    /// 初始化战斗大将状态
    /// </summary>
    private void InitCommander()
    {
        // Commander slot unlock level from shared config 100072, compared with the base building
        // level. Guide data sets it to 0 so the slot is always unlocked.
        int unlockLevel = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100072, "value"));
        if (CommanderHeroManager.GetInstance().ifGuideFaleData)
        {
            unlockLevel = 0;
        }
        if (unlockLevel <= PlayerData.GetInstance().GetBaseBuildingLevel())
        {
            CommanderHeroData data = CommanderHeroManager.GetInstance().GetCurBattleCommander();
            ImageLockBg.SetActive(false);
            ImageLegendMask.SetActive(false);
            // No commander assigned, so the add button is shown in place of the head.
            if (data == null)
            {
                ImageCommanderHeadBg.SetActive(false);
                ImageAddBg.SetActive(true);
            }
            else
            {
                ImageCommanderHeadBg.SetActive(true);
                ImageAddBg.SetActive(false);
                if (!data.ifAlive)
                {
                    ImageCommanderDeathBg.SetActive(true);
                    CommanderDeathLabel.SetActive(true);
                    siliderTime.value = 1;
                    ImageComamderIcon.material = Util.LoadResource<Material>("Materials/ImageGray");
                    // Both times come in milliseconds. Died at 1000000 with RecoverTime 60000 and
                    // server time 1030000 gives 60 s total and 30 s left.
                    mTotalTime = data.RecoverTime / 1000f;
                    mLeftTime = (data.diedTime + data.RecoverTime - (long)ServerTimer.GetInstance().GetServerTime()) / 1000f;
                    // Cancelled first so that reopening the panel does not stack a second
                    // repeating countdown.
                    CancelInvoke("CountDownTime");
                    // Zero delay makes the first tick run at once, filling the text and slider
                    // without waiting a second.
                    InvokeRepeating("CountDownTime", 0, 1);
                    // Makes OnAttack offer the revive flow before starting a battle with a dead
                    // commander.
                    mShowBuyTips = true;
                }
                else
                {
                    ImageCommanderDeathBg.SetActive(false);
                    CommanderDeathLabel.SetActive(false);
                    ImageComamderIcon.material = null;
                    mShowBuyTips = false;
                }
                ImageLockBg.SetActive(false);
                ImageComamderIcon.gameObject.SetActive(true);
                ImageComamderIcon.spriteName = data.headIcon;
                // Level shown is heroID % 100, the same value the supply cost uses as its upgrade
                // count.
                TextComanderLevel.text = string.Format("Lv.{0}", data.heroID % 100);
                TextComanderName.text = data.name;
                string[] icons = TableDataManager.GetInstance().captainSkills.GetStringArray(data.SkillID, "icon");
                // curSkill is used as a 1-based index into the skill icon array.
                string curSkillIcon = icons[data.curSkill - 1];
            }
        }
        else
        {

            // Slot still locked by level. A legend squad that carries a commander shows it under
            // the legend mask, always as alive and with no countdown.
            if (mPanelType == SquadShowType.LEGEND)
            {
                if (CommanderHeroManager.GetInstance().GetCurBattleCommander() != null)
                {
                    ImageLegendMask.SetActive(true);
                    ImageLockBg.SetActive(false);
                    CommanderHeroData data = CommanderHeroManager.GetInstance().GetCurBattleCommander();
                    ImageCommanderHeadBg.SetActive(true);
                    ImageAddBg.SetActive(false);
                    ImageCommanderDeathBg.SetActive(false);
                    CommanderDeathLabel.SetActive(false);
                    ImageComamderIcon.material = null;
                    mShowBuyTips = false;
                    ImageLockBg.SetActive(false);
                    ImageComamderIcon.gameObject.SetActive(true);
                    ImageComamderIcon.spriteName = data.headIcon;
                    TextComanderLevel.text = string.Format("Lv.{0}", data.heroID % 100);
                    TextComanderName.text = data.name;
                }
                else
                {
                    ImageLegendMask.SetActive(false);
                    ImageLockBg.SetActive(true);
                    ImageCommanderHeadBg.gameObject.SetActive(false);
                    ImageAddBg.SetActive(false);
                }
            }
            else
            {
                ImageLegendMask.SetActive(false);
                ImageLockBg.SetActive(true);
                ImageCommanderHeadBg.gameObject.SetActive(false);
                ImageAddBg.SetActive(false);
            }
        }
    }

    public void InitTreasures()
    {
        bateleTreasures = GetComponentsInChildren<UITreasuresDisplatPanel>();
        // Sorts the list returned by the manager; the loop below fetches the list again for each
        // slot.
        TreasureManager.GetInstance().GetBattleTreasureList().Sort();
        for (int dd = 0; dd < bateleTreasures.Length; dd++)
        {
            // Slots below the unlocked count show a treasure or an empty slot. Beyond it, legend
            // mode still shows carried treasures with the last flag set, and other slots get the
            // locked flag. Example: 2 unlocked, 3 treasures, 4 panels in legend mode, so slots 0
            // and 1 are normal, slot 2 is flagged and slot 3 is locked.
            if (dd < CurSlotTreasureNumber)
            {
                if (dd < TreasureManager.GetInstance().GetBattleTreasureList().Count)
                {
                    TreasureData temTreasureData = TreasureManager.GetInstance().GetATreasureFromListByUType(TreasureManager.GetInstance().GetBattleTreasureList()[dd]);
                    bateleTreasures[dd].InitTreasureData(temTreasureData, false, dd, false);
                }
                else
                {
                    bateleTreasures[dd].InitTreasureData(null, false, dd, false);
                }
            }
            else
            {
                if (mPanelType == SquadShowType.LEGEND && dd < TreasureManager.GetInstance().GetBattleTreasureList().Count)
                {
                    TreasureData temTreasureData = TreasureManager.GetInstance().GetATreasureFromListByUType(TreasureManager.GetInstance().GetBattleTreasureList()[dd]);
                    bateleTreasures[dd].InitTreasureData(temTreasureData, false, dd, true);
                }
                else
                {
                    bateleTreasures[dd].InitTreasureData(null, true, dd, false);
                }
            }
        }
    }

    /// <summary>
    /// 初始化战斗英雄
    /// </summary>
    public void InitBattleHeros()
    {
        // King defense modes leave the hero container untouched.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE)
        {
            return;
        }
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            return;
        }
        // remove old heroes
        var oldHeros = herosContainer.GetComponentsInChildren<UIHeroDesplayPanel>();
        foreach (var oldHero in oldHeros)
        {
            Destroy(oldHero.gameObject);
        }

        // add new heroes
        GameObject temp01 = Util.LoadResource<GameObject>("Prefab/Control/UIHeroDesplayItemForSquadBase");
        List<int> curBattleHeroIds = ArmyHeroManager.GetInstance().GetCurBattleHeroIds();
        // Heroes are built in a coroutine so the instantiation is spread over several frames.
        StartCoroutine(IEBattleHeroLoad(temp01, curBattleHeroIds));
    }

    /// <summary>
    /// 逐帧加载出战英雄和空位
    /// </summary>
    private IEnumerator IEBattleHeroLoad(GameObject temp01, List<int> curBattleHeroIds)
    {
        {
            for (int i = 0; i < curBattleHeroIds.Count; i++)
            {
                ArmyHeroData tempHeroData = ArmyHeroManager.GetInstance().GetAHeroFromList(curBattleHeroIds[i]);
                if (tempHeroData != null)
                {
                    // Waits at least one frame before each item is created.
                    yield return new WaitForSeconds(0);
                    GameObject uiHeroDesplayPanelClone = Instantiate<GameObject>(temp01);
                    // In legend mode, heroes past the unlocked slot count are shown masked.
                    bool bLegendMask = (mPanelType == SquadShowType.LEGEND && i >= CurSlotHeroNumber);
                    uiHeroDesplayPanelClone.GetComponent<UIHeroDesplayPanel>().
                        InitHeroData(0, tempHeroData, bLegendMask);
                    uiHeroDesplayPanelClone.transform.SetParent(herosContainer.transform);
                    uiHeroDesplayPanelClone.transform.localPosition = Vector3.zero;
                    uiHeroDesplayPanelClone.transform.localScale = Vector3.one;
                    uiHeroDesplayPanelClone.SetActive(true);
                }
            }
        }
        // Pads the container to 8 items. Positions below CurSlotHeroNumber become add buttons and
        // the rest become locks. Example: 3 heroes and 5 slots give add buttons at i = 0 and 1 and
        // locks at indices 5, 6 and 7.
        if (ArmyHeroManager.GetInstance().GetCurBattleHeroCount() < 8)
        {
            // The hero count is read again on every pass and after every yield, so a change to the
            // squad during loading changes how many pads are made.
            for (int i = 0; i < 8 - ArmyHeroManager.GetInstance().GetCurBattleHeroCount(); i++)
            {
                yield return new WaitForSeconds(0);
                GameObject uiHeroDesplayPanelClone = Instantiate<GameObject>(temp01);
                uiHeroDesplayPanelClone.transform.SetParent(herosContainer.transform);
                uiHeroDesplayPanelClone.transform.localPosition = Vector3.zero;
                uiHeroDesplayPanelClone.transform.localScale = Vector3.one;
                uiHeroDesplayPanelClone.SetActive(true);
                if (i + ArmyHeroManager.GetInstance().GetCurBattleHeroCount() < CurSlotHeroNumber)
                {
                    uiHeroDesplayPanelClone.GetComponent<UIHeroDesplayPanel>().InitAsAddButton(i);
                }
                else
                {
                    uiHeroDesplayPanelClone.GetComponent<UIHeroDesplayPanel>().InitAsLockButton(i + ArmyHeroManager.GetInstance().GetCurBattleHeroCount());

                }
            }
        }
        // NOTIFY_OPEN_SQUAD goes out 0.2 s after the last item is created.
        Invoke("Delay01", 0.2f);
        yield return null;
    }

    /// <summary>
    /// 传奇一键补兵回复
    /// </summary>

    void OnOnOneKeySupplySoldierResponseForLegend(object sender, System.EventArgs pk)
    {
        // Releases the lock taken in LegendNetSupplyAllSoldiers before the result is checked, so a
        // failed response also unlocks.
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_hero_training_speedup msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_hero_training_speedup>();
        if (msg.result == msg_g2c_hero_training_speedup.status.success)
        {
            // On success the listed heroes are refilled locally, the gold total is set from the
            // server value, and the button is grayed because nothing is left to supply.
            ArmyHeroManager.GetInstance().SupplySoldiers(msg.heroid);
            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.heroes_soldier_all, 0);
            SetOneKeySupplyGray();
        }
        // Server time is synced whether the request succeeded or not.
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
    }

    private void OnOneKeySupplySoldierResponse(object Sender, System.EventArgs Pack)
    {
        msg_g2c_heroes_soldier_all msg = new msg_g2c_heroes_soldier_all();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_heroes_soldier_all>();
        if (msg.result == msg_g2c_heroes_soldier_all.status.success)
        {
            ArmyHeroManager.GetInstance().SupplySoldiers(msg.heroid);
            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.heroes_soldier_all, 0);
            SetOneKeySupplyGray();
        }

        // Broadcast whatever the result, so listeners learn that the request finished, not that it
        // succeeded.
        Messenger.Broadcast("NOTIFY_SQUAD_CANVAS_SUPPLY_SOLDIER_DONE");
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
        // Pairs with the lock taken in NormalNetSupplyAllSoldiers.
        LockCanvasManager.GetInstance().UnlockScreen();
    }

    /// <summary>
    /// 设置一键补兵按钮为灰
    /// </summary>
    private void SetOneKeySupplyGray()
    {
        // Shared by the zero-cost case on open and the successful supply responses.
        SupplySoldierNeedGoldCount.text = "0";
        UiOnkeySypplySoldierEffect.gameObject.SetActive(false);
        (BtOneKeySupplySoldier.gameObject.GetComponent<Image>()).material = Util.LoadResource<Material>("Materials/ImageGray");
        BtOneKeySupplySoldier.interactable = false;
    }


    #region 一键补兵
    void OnOneKeySupplySoldier(GameObject go, PointerEventData eventData)
    {
        // King defense modes ignore supply clicks.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE)
        {
            return;
        }
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            return;
        }
        int needGold = CalculateSupplySoldierNeedGold();
        if (needGold <= PlayerManager.GetInstance().GetMoney(SourceType.Gold))
        {
            SendSupplyAllSoldiersMsg();
        }
        else
        {
            // Stores the diamond cost of the gold shortfall in the field that
            // OnSureUseDiamondSpeedTranning checks after the player confirms.
            needDiamond = DiamondManeger.GetInstance().GetNeedDiamondOneSource((needGold - PlayerManager.GetInstance().GetMoney(SourceType.Gold)), SourceType.Gold);
            MessageBoxManager.GetInstance().ShowMessageBoxWhenSourcesShort(OnSureUseDiamondSpeedTranning, new int[] { 1 }, new int[] { needGold });
        }
    }

    private void OnSureUseDiamondSpeedTranning(bool pk)
    {
        MessageBoxManager.GetInstance().CloseMessageBox();
        // Only a confirmed prompt continues. The request goes out only if diamonds cover the
        // stored needDiamond; otherwise the buy-diamond box is shown.
        if (pk == true)
        {
            if (needDiamond <= PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
            {
                SendSupplyAllSoldiersMsg();
            }
            else
            {
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103));//没有足够的钻石时,弹窗提示购买.
            }
        }
    }

    private void LegendNetSupplyAllSoldiers()
    {
        // Legend supply sends every current battle hero id and locks the screen after sending. The
        // normal request sends only the guid and locks before sending.
        msg_c2g_hero_training_speedup msg = new msg_c2g_hero_training_speedup();
        msg.guid = PlayerManager.GetInstance().Guid;
        List<int> ids = ArmyHeroManager.GetInstance().GetCurBattleHeroIds();
        for (int i = 0; i < ids.Count; i++)
        {
            msg.heroid.Add((uint)ids[i]);
        }
        NetController.Send<msg_c2g_hero_training_speedup>(10207, msg, true);
        LockCanvasManager.GetInstance().LockScreen();
    }

    private void NormalNetSupplyAllSoldiers()
    {
        LockCanvasManager.GetInstance().LockScreen();
        msg_c2g_heroes_soldier_all msg = new msg_c2g_heroes_soldier_all();
        msg.guid = PlayerManager.GetInstance().Guid;
        NetController.Send<msg_c2g_heroes_soldier_all>(10201, msg, true);
    }


    /// <summary>
    /// Set in OnOneKeySupplySoldier. OnAttack declares a local with the same name, so its value
    /// never reaches this field.
    /// </summary>
    int needDiamond;
    private void SendSupplyAllSoldiersMsg()
    {
        // Legend squads use request 10207, which is answered on 20207; other modes use 10201,
        // answered on 20201.
        if (mPanelType == SquadShowType.LEGEND)
        {
            LegendNetSupplyAllSoldiers();
        }
        else
        {
            NormalNetSupplyAllSoldiers();
        }
    }

    #endregion


    /// <summary>
    /// 设置队伍界面类型，不同类型打开此界面的攻击按钮功能不同
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callback">攻击按钮回调事件，为null时关闭界面</param>
    public void SetShowType(SquadShowType type, Callback callback = null)
    {
        mPanelType = type;
        // Reset on every call, so a cost left over from an earlier mode cannot block the attack
        // button.
        mFightNeedGold = 0;
        mAttackCallback = callback;
        switch (type)
        {
            case SquadShowType.PVE:
            case SquadShowType.PVP:
            case SquadShowType.FAMILY_PVE:
            case SquadShowType.FAMILY_PVP:
                {
                    TextAttackName.text = Lang.GetUIString(211204);//出发
                    goSpend.SetActive(true);
                    TextAttackName.alignment = TextAnchor.LowerCenter;
                    TextAttackName.fontSize = 25;
                    // Battle gold cost comes from characterTable row 100000 plus the player level.
                    mFightNeedGold = TableDataManager.GetInstance().characterTable.GetInt(100000 + PlayerManager.GetInstance().GetPlayerLevel(), "cost");
                    if (mFightNeedGold <= PlayerManager.GetInstance().GetMoney(SourceType.Gold))
                    {
                        txtSpendNum.text = mFightNeedGold.ToString();
                        // When gold covers the cost, the field is cleared so OnAttack skips the
                        // diamond prompt. Otherwise it keeps the full cost, and OnAttack subtracts
                        // the current gold from it. The cost is checked only here, so gold gained
                        // later does not change it.
                        mFightNeedGold = 0;
                    }
                    else
                    {
                        txtSpendNum.text = string.Format("<color=#DC0A0AFF>{0}</color>", mFightNeedGold);
                    }
                    break;
                }
            default:
                {
                    // Other modes hide the cost display and only change the button label and font
                    // size.
                    if (type == SquadShowType.OnlySet)
                    {
                        goSpend.SetActive(false);
                        TextAttackName.alignment = TextAnchor.MiddleCenter;
                        TextAttackName.text = Lang.GetUIString(10786);
                        TextAttackName.fontSize = 30;
                    }
                    else if (type == SquadShowType.Defense)
                    {
                        goSpend.SetActive(false);
                        TextAttackName.alignment = TextAnchor.MiddleCenter;
                        TextAttackName.text = Lang.GetUIString(211207);
                        TextAttackName.fontSize = 30;
                    }
                    else
                    {
                        goSpend.SetActive(false);
                        TextAttackName.alignment = TextAnchor.MiddleCenter;
                        TextAttackName.text = Lang.GetUIString(211204);
                        TextAttackName.fontSize = 28;
                    }
                    break;
                }
        }
    }
    int mFightNeedGold;
    /// <summary>
    /// 是否使用复活石的回调
    /// </summary>
    /// <param name="isOk"></param>
    void OnIfUseReliveStone(bool isOk)
    {
        MessageBoxManager.GetInstance().CloseMessageBox();
        // The attack callback runs only on a confirmation with a non-null callback, and the panel
        // closes after it. Any other case only closes the message box.
        if (isOk == true && mAttackCallback != null)
        {
            mAttackCallback();
            ClosePanel();
        }
    }
    /// <summary>
    /// 攻击按钮事件
    /// </summary>
    void OnAttack(GameObject go, PointerEventData eventData)
    {
        // In OnlySet and Defense modes the button just closes the panel.
        if (mPanelType != SquadShowType.OnlySet
            && mPanelType != SquadShowType.Defense)
        {
            // Short on gold for the battle: offer to pay the shortfall in diamonds, checked in
            // OnUseDiamondSupplyCheck.
            if (mFightNeedGold > 0)
            {
                int needDiamond = DiamondManeger.GetInstance().GetNeedDiamondOneSource(mFightNeedGold - PlayerManager.GetInstance().GetMoney(SourceType.Gold), SourceType.Gold);
                string tip = string.Format(Lang.GetUIString(214104), needDiamond);
                MessageBoxManager.GetInstance().ShowMessageBoxSelectAddIcon(tip, OnUseDiamondSupplyCheck, SourceType.Diamond, needDiamond);
            }
            else if (mShowBuyTips)
            {
                ItemData data = ItemManager.GetInstance().GetSpecialItem(100004);
                if (data.GetItemCount() > 0)
                {
                    CommanderHeroData commander = CommanderHeroManager.GetInstance().GetCurBattleCommander();
                    mResurrectionCommandPanel.gameObject.SetActive(true);
                    mResurrectionCommandPanel.Init(commander, TempFuck);
                }
                else
                {
                    MessageBoxManager.GetInstance().ShowMessageBox(Lang.GetUIString(211205), OnIfUseReliveStone,
                        Lang.GetUIString(10521), Lang.GetUIString(17104), true);
                }
            }
            else
            {
                // No gold shortfall and no dead commander, so the attack proceeds at once.
                OnIfUseReliveStone(true);
            }
        }
        else
        {
            ClosePanel();
        }
    }

    void TempFuck()
    {
        // Shows the same continue prompt as when the revive item is missing.
        MessageBoxManager.GetInstance().ShowMessageBox(Lang.GetUIString(211205), OnIfUseReliveStone,
                       Lang.GetUIString(10521), Lang.GetUIString(17104), true);
    }
    /// <summary>
    /// 是否使用钻石补名金币
    /// </summary>
    /// <param name="Tempb"></param>
    private void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if (!Tempb)
            return;
        // Recomputes cost and shortfall from current values rather than reusing mFightNeedGold. If
        // diamonds fall short, the buy prompt is shown and the attack is not started.
        int needGold = TableDataManager.GetInstance().characterTable.GetInt(100000 + PlayerManager.GetInstance().GetPlayerLevel(), "cost");
        int needDInmond = DiamondManeger.GetInstance().GetNeedDiamondOneSource(needGold - PlayerManager.GetInstance().GetMoney(SourceType.Gold), SourceType.Gold);
        //钻石不足 
        if (needDInmond > PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
        {
            UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(214104));
            return;
        }
        OnIfUseReliveStone(true);
    }

    /// <summary>
    /// 点击添加图标响应 打开 编辑英雄界面
    /// </summary>
    void OnImageAddBgClick(GameObject go, PointerEventData eventData)
    {
        Messenger.Broadcast("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.captainPanel, PanelOperation.ToOpen);
    }

    /// <summary>
    /// 点击大将响应 打开 编辑英雄界面
    /// </summary>
    private void OnImageComamderIconClick(GameObject go, PointerEventData eventData)
    {
        // A legend squad that already has a commander ignores clicks on its icon.
        if (mPanelType == SquadShowType.LEGEND && CommanderHeroManager.GetInstance().GetCurBattleCommander() != null)
        {
            return;
        }
        Messenger.Broadcast("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.captainPanel, PanelOperation.ToOpen);
    }

    /// <summary>
    /// 点击加速按钮 打开复活大将界面
    /// </summary>
    void SpeedBtnClick(GameObject go, PointerEventData eventData)
    {
        // Passes the current commander, which may be null, to the resurrection panel.
        CommanderHeroData commanderHeroData = CommanderHeroManager.GetInstance().GetCurBattleCommander();
        OpenResuurectionCommandPanel(commanderHeroData);
    }
    /// <summary>
    /// 打开复活大将的UI界面
    /// </summary>
    void OpenResuurectionCommandPanel(CommanderHeroData data)
    {
        mResurrectionCommandPanel.gameObject.SetActive(true);
        mResurrectionCommandPanel.Init(data);
    }

    /// <summary>
    /// 复活大将的回调事件
    /// </summary>
    void OnReliveCallBack(object sender, System.EventArgs pk)
    {
        
        msg_g2c_captain_recover_speed _msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_captain_recover_speed>();
        // On success it stops the countdown, marks the commander alive with no death time, takes
        // the revive cost from the item record and rebuilds the commander slot.
        if (_msg.result == msg_g2c_captain_recover_speed.status.success)
        {
            
            CancelInvoke("CountDownTime");
            ImageCommanderDeathBg.SetActive(false);
            CommanderDeathLabel.SetActive(false);
            ImageComamderIcon.material = null;
            mShowBuyTips = false;
            CommanderHeroData tempCom = CommanderHeroManager.GetInstance().GetCurBattleCommander();
            tempCom.ifAlive = true;
            tempCom.diedTime = 0;
            ItemData record = ItemManager.GetInstance().GetSpecialItem(tempCom.RebornCostItemID);
            record.ReduceItemCount(tempCom.RebornCostItemAmount);
            InitCommander();
        }
        // Red point refresh and OpenPanel run whatever the result.
        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
        OpenPanel();
    }
}
