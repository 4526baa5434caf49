using Common.Base;
using UnityEngine;
using System.Collections.Generic;
using Common;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using NetProto;
using System;

public class KingDefenseCanvas : UIPanel
{
    public GameObject mStarDefBtn;
    public GameObject SkipBtn;
    public GameObject mBattleSettingsBtn;
    public GameObject mAttackingSideInfoBtn;
    public GameObject mMagicAdditionBtn;
    public GameObject mSelcetBg;
    public Text ActivityKingDefenseAttackLevel;

    public GameObject mAttackingSideInfoPanel;

    public GameObject mMagicAdditionPanel;

    public GameObject mSettlemenPanel;

    public GameObject mSettlemenFaildPanel;
    public GameObject FaildOkBtn;
    public GameObject RewardBtn;
    public GameObject DefenseRewardPanel;
    public UISquadCanvas SquadCanvas;

    List<GameObject> mArrList = new List<GameObject>();
    // Use this for initialization
    void Start()
    {
        Messenger.AddListener("KING_DEFENSE_SKIP_BTN_CLICK_IN_FIGHT", SkipBtnClickInFight);
        EventTriggerManager.SetClickHandler(mStarDefBtn, OnStarDefBtnClick);
        EventTriggerManager.SetClickHandler(SkipBtn, OnSkipBtnClick);
        EventTriggerManager.SetClickHandler(mBattleSettingsBtn, OnBattleSettingsBtnClick);
        EventTriggerManager.SetClickHandler(FaildOkBtn, OnIntruFailedOkBtnClick);
        if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            EventTriggerManager.SetClickHandler(mAttackingSideInfoBtn, OnAttackingSideInfoBtnClick);
            EventTriggerManager.SetClickHandler(mMagicAdditionBtn, OnMagicAdditionBtnClick);
            EventTriggerManager.SetClickHandler(mAttackingSideInfoPanel, OnCloseAttackingSideInfoPanel);
            EventTriggerManager.SetClickHandler(RewardBtn, OnRewardInfoPanel);
        }
        NetMsgQueue.AddHandler((int)MsgDefine.MsgID.MSG_G2C_KINGDEFENCE_FIGHT_RESP, OnKingdefenceResponse);
        Messenger.AddListener<bool>("KINGDEF_NWXT_WAVE", SendStarAttack);
        Messenger.AddListener("SHOW_KING_SETELEMENT", ShowSettlementPanel);
        if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            int defence_ID = Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetDefenseFightID();
            int[] Dialoguearry = Common.Base.Singleton<TableDataManager>.GetInstance().intrusionTable.GetIntArray(defence_ID, "defensedialogue");
            if (Dialoguearry[0] > 0)
            {
                Common.Base.MonoSceneSingleton<DialogController>.GetInstance().StartDialog(Dialoguearry);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    protected override void OnOpenPanel()
    {
        base.OnOpenPanel();
        mStarDefBtn.SetActive(true);
        if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().CurWaveCanSkip)
        {
            SkipBtn.SetActive(true);
        }
        else
        {
            SkipBtn.SetActive(false);
        }
        mBattleSettingsBtn.SetActive(true);
        if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE)
        {
            mSelcetBg.SetActive(true);
        }
        else
        {
            mSelcetBg.SetActive(false);
        }
    }

    protected override void OnClosePanel()
    {
        base.OnClosePanel();
    }

    void OnDestroy()
    {
        OnClosePanel();
        EventTriggerManager.SetClickHandler(mStarDefBtn, null);
        EventTriggerManager.SetClickHandler(SkipBtn, null);
        EventTriggerManager.SetClickHandler(mBattleSettingsBtn, null);
        EventTriggerManager.SetClickHandler(mAttackingSideInfoBtn, null);
        EventTriggerManager.SetClickHandler(mMagicAdditionBtn, null);
        EventTriggerManager.SetClickHandler(mAttackingSideInfoPanel, null);
        EventTriggerManager.SetClickHandler(mMagicAdditionBtn, null);

        NetMsgQueue.RemoveHandler((int)MsgDefine.MsgID.MSG_G2C_KINGDEFENCE_FIGHT_RESP, OnKingdefenceResponse);
        Messenger.RemoveListener<bool>("KINGDEF_NWXT_WAVE", SendStarAttack);
        Messenger.RemoveListener("SHOW_KING_SETELEMENT", ShowSettlementPanel);
        Messenger.RemoveListener("KING_DEFENSE_SKIP_BTN_CLICK_IN_FIGHT", SkipBtnClickInFight);
    }
    void OnDisable()
    {
		OnClosePanel ();
    }

    public void InitKingDefenseInfo(bool nextLevel)
    {
        if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().ishalfKingDef)
        {
            Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetDefenseLevel(Common.Base.MonoSingleton<MapDataManager>.GetInstance().level_id);
            Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetKingDefImpacks(Common.Base.MonoSingleton<MapDataManager>.GetInstance().magic_id);
            Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().DefenseFightDataInit();
            if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                mAttackingSideInfoPanel.GetComponent<AttackingSideInfoPanel>().Init(Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetDefenseFightID());
            }
            
            Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetToken(Common.Base.MonoSingleton<MapDataManager>.GetInstance().magic_coin);
            Common.Base.MonoSceneSingleton<FightSkillPowerManager>.GetInstance().SetCurSkillPower(Common.Base.MonoSingleton<MapDataManager>.GetInstance().skill_point);
            UpSoldierpos();
			Messenger.Broadcast<bool>("SHOW_SKILLBTNS", false);
            Updata();
            if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
            {
			OnMagicAdditionBtnClick(null, null);
            }
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().ishalfKingDef = false;
        }
        else
        {
            if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().isfristwava || Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                Common.Base.MonoSingleton<MapDataManager>.GetInstance().isfristwava = false;
                if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
                {
                    mAttackingSideInfoPanel.GetComponent<AttackingSideInfoPanel>().Init(Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetDefenseFightID());
                }
                
                Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().DefenseFightDataInit();
                if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE) 
                {
                    Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetMagicAdds(Common.Base.MonoSingleton<MapDataManager>.GetInstance().magic_uint_info);
                    UpSoldierpos();
                    if (Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetCurDefenseLevel() == 0)
                    {
                        int kingGuards = int.Parse(Common.Base.Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString((int)Common.Utils.KingDefenseFollowingBoardParameter.KING_GUARDS, "value"));
                        Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetToken(kingGuards);
                    }
                }
                Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetDefenseLevel(1);
                Messenger.Broadcast<bool>("SHOW_SKILLBTNS", false);
                if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
                {
                    OnMagicAdditionBtnClick(null, null);
                }
                Updata();
            }
            else
            {
                Updata();
            }
        }
    }

    private void SkipBtnClickInFight()
    {
        ClearArrow();
    }
    void SendStarAttack(bool nextLevel)
    {
        if (nextLevel == false)
        {
            Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().DefenseFightDataInit();
            if (Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetCurDefenseLevel() == 0)
            {
                int kingGuards = int.Parse(Common.Base.Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString((int)Common.Utils.KingDefenseFollowingBoardParameter.KING_GUARDS, "value"));
                Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetToken(kingGuards);
                Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetDefenseLevel(1);
            }
            UpSoldierpos();
            Messenger.Broadcast<bool>("SHOW_SKILLBTNS", false);
        }
        else
        {
            Common.Base.Singleton<LockCanvasManager>.GetInstance().LockScreen();
            msg_c2g_kingdefence_fight req = new msg_c2g_kingdefence_fight();
            req.charguid = Common.Base.Singleton<PlayerManager>.GetInstance().Guid;
            NetController.Send<msg_c2g_kingdefence_fight>((int)MsgDefine.MsgID.MSG_C2G_KINGDEFENCE_FIGHT_REQ, req, true);

        }


    }

    private void OnKingdefenceResponse(object Sender, EventArgs Pack)
    {
        Common.Base.Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetProto.msg_g2c_kingdefence_fight proto = (Pack as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_kingdefence_fight>();
        if(proto.result == 0)
        {
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().CurWaveCanSkip = proto.can_skip;
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(-1, -1, EnterMapModle.ACTIVITY_KING_DEFENSE, (int)proto.defenc_id, true);
            if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                mAttackingSideInfoPanel.GetComponent<AttackingSideInfoPanel>().Init((int)proto.defenc_id);
            }
            
            Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().DefenseFightDataInit();
            Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetMagicAdds(proto.magic_ids);
            UpSoldierpos();
            if (Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetCurDefenseLevel() == 0)
            {
                int kingGuards = int.Parse(Common.Base.Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString((int)Common.Utils.KingDefenseFollowingBoardParameter.KING_GUARDS, "value"));
                Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetToken(kingGuards);
                Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().SetDefenseLevel(1);
            }
            Messenger.Broadcast<bool>("SHOW_SKILLBTNS", false);
            OnMagicAdditionBtnClick(null, null);
        }
        Updata();

    }

    public void ShowSquad(SquadShowType type, Callback callback = null)
    {

        SquadCanvas.SetShowType(type, callback);
        SquadCanvas.OpenPanel(null);

    }

    public void SendBuyMagic()
    {

        msg_c2g_kingdefence_buy_magic req = new msg_c2g_kingdefence_buy_magic();
        req.charguid = Common.Base.Singleton<PlayerManager>.GetInstance().Guid;
        req.buy_idx = 999;
        Common.Base.MonoSingleton<MapDataManager>.GetInstance().SkillValueForDefenseWaveStart = Common.Base.MonoSceneSingleton<FightSkillPowerManager>.GetInstance().GetCurSkillPower();
        req.skill_point = (uint)Common.Base.MonoSceneSingleton<FightSkillPowerManager>.GetInstance().GetCurSkillPower();
        req.magic_coin = (uint)Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetToken();
        NetMsgQueue.AddHandler((int)MsgDefine.MsgID.MSG_G2C_KINGDEFENCE_BUY_MAGIC_RESP, BuyMaginResponse);
        NetController.Send<msg_c2g_kingdefence_buy_magic>((int)MsgDefine.MsgID.MSG_C2G_KINGDEFENCE_BUY_MAGIC_REQ, req, true);
    }

    public void BuyMaginResponse(object Sender, EventArgs Pack)
    {
        msg_g2c_kingdefence_buy_magic res = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_kingdefence_buy_magic>();
        NetMsgQueue.RemoveHandler((int)MsgDefine.MsgID.MSG_G2C_KINGDEFENCE_BUY_MAGIC_RESP, BuyMaginResponse);
    }

    void OnSkipBtnClick(GameObject go, PointerEventData eventData)
    {
        Messenger.Broadcast("KING_DEFENSE_SKIP_WAVE");
        OnClosePanel();
        Common.Base.MonoSceneSingleton<FightManager>.GetInstance().EnterNextDefenseLevelForActivityKing();
        ClearArrow();
    }
    void OnStarDefBtnClick(GameObject go, PointerEventData eventData)
    {
        BuildingEditor.GetInstance().CancelDrag();
        BuildingEditor.GetInstance().SetCurSelectedBuilding(null);
        Messenger.Broadcast("BUILDING_END_PENDING");
        Messenger.Broadcast("ACTIVITY_KING_START_DEFENSE_BUTTON_CLICK");
        Common.Base.MonoSceneSingleton<FightManager>.GetInstance().SetFightBeginTime();
        if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE)
        {
            Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().mState = KingDefState.Start;
            mStarDefBtn.SetActive(false);
            SkipBtn.SetActive(false);
            mSelcetBg.SetActive(false);
            ClearArrow();
            SendBuyMagic();

            OnClosePanel();

            Common.Base.Singleton<PlayerData>.GetInstance().CloneKingDefBuildingDatas();
            Messenger.Broadcast("ACTIVITY_KING_DEFENSE_BARRACK_UPDATA");
            Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().UpDataCommanderInfo();
            Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().AddBuildImpact();
            Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().AddHeroImpact();
            Vector3 temp = Common.Base.MonoSceneSingleton<BuildingManager>.GetInstance().GetBuildPos(10101);

            Common.Base.MonoSceneSingleton<FightManager>.GetInstance().PlaceCommander(null, temp);
            Messenger.Broadcast<bool>("SHOW_SKILLBTNS", true);
            Messenger.Broadcast("COMMANDERPLACE");
        }
        else
        {
            Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().mState = KingDefState.Start;
            mStarDefBtn.SetActive(false);
            SkipBtn.SetActive(false);
            mSelcetBg.SetActive(false);

            OnClosePanel();

            Common.Base.Singleton<PlayerData>.GetInstance().CloneKingDefBuildingDatas();
            Messenger.Broadcast("ACTIVITY_KING_DEFENSE_BARRACK_UPDATA");
            Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().UpDataCommanderInfo();
            Vector3 temp = Common.Base.MonoSceneSingleton<BuildingManager>.GetInstance().GetBuildPos(10101);

            Common.Base.MonoSceneSingleton<FightManager>.GetInstance().PlaceCommander(null, temp);
            Messenger.Broadcast<bool>("SHOW_SKILLBTNS", true);
            Messenger.Broadcast("COMMANDERPLACE");
        }
    }

    void OnBattleSettingsBtnClick(GameObject go, PointerEventData eventData)
    {
        ShowSquad(SquadShowType.Defense);
    }

    void OnAttackingSideInfoBtnClick(GameObject go, PointerEventData eventData)
    {
        mAttackingSideInfoPanel.SetActive(true);
    }

    void OnCloseAttackingSideInfoPanel(GameObject go, PointerEventData eventData)
    {
        mAttackingSideInfoPanel.SetActive(false);
    }
    void OnRewardInfoPanel(GameObject go, PointerEventData eventData)
    {
        if (DefenseRewardPanel != null)
        {
            DefenseRewardPanel.SetActive(true);
            int DefId = Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetDefenseFightID();
            int dif = Common.Base.Singleton<TableDataManager>.GetInstance().guardTable.GetInt(DefId, "grade");
            DefenseRewardPanel.GetComponent<DefenseRewardPanel>().Init(dif);
        }
    }

    void OnMagicAdditionBtnClick(GameObject go, PointerEventData eventData)
    {
        if (mMagicAdditionPanel != null)
        {
            mMagicAdditionPanel.SetActive(true);
            mMagicAdditionPanel.GetComponent<MagicAdditionPanel>().Info();
        }
    }
    void OnIntruFailedOkBtnClick(GameObject go, PointerEventData eventData)
    {
        mSettlemenFaildPanel.SetActive(false);
        Common.Base.MonoSingleton<MapDataManager>.GetInstance().ActivityViewType = ActivityCanvas.ActivityView.DEFENCE_OVER;
        Common.Base.MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(EnterMapModle.NONE);
        GSceneManager.GetInstance().LoadScene("fight_base_grassland_new");
    }
    void ShowSetInfo()
    {
        mStarDefBtn.SetActive(true);
        if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().CurWaveCanSkip)
        {
            SkipBtn.SetActive(true);
        }
        else
        {
            SkipBtn.SetActive(false);
        }
        mSelcetBg.SetActive(true);
        Updata();
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void Updata()
    {
        ActivityKingDefenseAttackLevel.text = string.Format(Common.Base.Lang.GetUIString(215451), Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetCurDefenseLevel(), Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().GetMaxDefenseLevel());
    }

    public void UpSoldierpos()
    {
        int defence_ID = Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetDefenseFightID();
        int[] soldierposArry = Common.Base.Singleton<TableDataManager>.GetInstance().guardTable.GetIntArray(defence_ID, "soldierpos");
        int[] arrowangleArry = Common.Base.Singleton<TableDataManager>.GetInstance().guardTable.GetIntArray(defence_ID, "arrowangle");
        KingDefenseSoldArrowPos[] ArrowsArry = new KingDefenseSoldArrowPos[soldierposArry.Length / 2];
        for (int i = 0; i < soldierposArry.Length; i += 2)
        {
            int index = i / 2;
            ArrowsArry[index].xPos = soldierposArry[i];
            ArrowsArry[index].yPos = soldierposArry[i + 1];
            ArrowsArry[index].angle = arrowangleArry[index];
        }
        ShowArrow(ArrowsArry);
    }

    void ShowArrow(KingDefenseSoldArrowPos[] arrow)
    {
        for (int i = 0; i < arrow.Length; i++)
        {
            int xWidth = 0; //传兵区域大小
            int yHeight = 0;
            float xOffSetX = 0f;
            float xOffSetY = 0f;
            Quaternion t_buildingQuaternion = Quaternion.identity;
            Vector3 t_acPosition;
            t_acPosition = Vector3.zero;

            GridIndex t_gridIndex = new GridIndex(-1, -1);
            float size = Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneGridPlane().gameObject.transform.localScale.x / GridPlane.GetXGridCountForBuilding() / GlobalConfig.GetInstance().GridSizeForBuilding * GlobalConfig.GetInstance().GridSizeForPath;
            xWidth = GlobalConfig.GetInstance().WidthForPlaceArmySide;
            yHeight = GlobalConfig.GetInstance().HightForPlaceArmySide;
            xOffSetX = xWidth * size;
            xOffSetY = yHeight * size;

            t_gridIndex.XIndex = arrow[i].xPos - (xWidth - 1) / 2;
            t_gridIndex.ZIndex = arrow[i].yPos + 1;
            Vector3 posFortUI = GridPlane.GetBuildingGridPosition(t_gridIndex); //坐标转换
            t_acPosition.x = posFortUI.x - (xWidth - 1) / 2f * GlobalConfig.GetInstance().GridSizeForPath;
            t_acPosition.y = GlobalConfig.GetInstance().BuildingGridPlaneYOffset;
            t_acPosition.z = posFortUI.z + (yHeight - 1) / 2f * GlobalConfig.GetInstance().GridSizeForPath;

            t_buildingQuaternion = Quaternion.Euler(-90f, (float)arrow[i].angle, 0f);
            GameObject model = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/2D/DefArrow", t_acPosition, t_buildingQuaternion));
            Vector3 tempScal = Vector3.zero;
            tempScal.x = 1.5f; tempScal.y = 1.0f; tempScal.z = 1.0f;
            model.transform.localScale = tempScal;
            model.transform.localPosition = t_acPosition;
            model.transform.localRotation = t_buildingQuaternion;
            mArrList.Add(model);
        }
    }
    void ClearArrow()
    {
        for (int i = 0; i < mArrList.Count; i++)
        {
            GameObject.Destroy(mArrList[i]);
        }
    }
    void ShowSettlementPanel()
    {
        if((Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE) || (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE && Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().isWin))
        {
            if (mSettlemenPanel != null)
            {
                mSettlemenPanel.SetActive(true);
                mSettlemenPanel.GetComponent<SettlementPanel>().Init();
            }
        }
        else
        {
            mSettlemenFaildPanel.SetActive(true);
            Common.Base.Singleton<LockCanvasManager>.GetInstance().UnlockScreen(); 
        }
    }
}
