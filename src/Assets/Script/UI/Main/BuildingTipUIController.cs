/*
 * Drives the popup buttons shown when a building on the main scene is tapped. Each public On...
 * handler reads the building currently selected in BuildingEditor. It then does one of three
 * things: opens a UI panel, asks for confirmation through MessageBoxManager, or sends a network
 * request and locks the screen until the reply arrives. During the FirstFight guide group, Start
 * also creates hand and circle images for a looping commander-skill guide animation, which one
 * Messenger event starts and another stops through a shared flag. Listeners are registered in
 * Start and removed in OnSingletonDestroy, so the two lists must stay in step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Common.Base;
using NetProto;
using DG.Tweening;

// 建筑物升级，移动，自动战弹出框控制器
public class BuildingTipUIController : MonoSceneSingleton<BuildingTipUIController> 
{
	#region 新按钮
    public GameObject		OneButtonHelp;				//只有帮助按钮
	public GameObject		TwoButtonBind;				//两个绑界面
	public GameObject		OneButtonInfo;				//只有信息
	public GameObject		OneButtonDel;				//只有拆除
	public GameObject		OneButtonPub;			//酒馆弹框只有进入按钮，信息按钮换成了礼包按钮
	public GameObject		OneButtonKingDef;			//国王守卫战装备建筑按钮
	public GameObject		TwoButtonNormalLU;			//升级、进入界面
	public GameObject		TwoButtonNormalZM;			//自动、进入界面
	public GameObject		ThreeButtonNormal;			//移动、升级、进入界面
	public GameObject		TwoButtonNormal;			//移动、进入界面
	public GameObject		ThreeButtonLevelUP;			//升级中，进阶点情况的样式
    public GameObject       FourButtonLevelUP;          //建筑升级时
    public GameObject		TrapTotemPanelTwoButton;
	public GameObject		TrapTotemPanelThreeButton;
	#endregion


	#region 自定义脚本
	public GameObject		TwoButtonNormalBase;		//添加  主基  新建筑弹框的按钮
	public GameObject		ThreeButtonNormalBase;		//添加  主基  已造建筑弹框的按钮
	public GameObject		FourButtonLevelUPBase;		//添加  主基  升级建筑弹框的按钮
    public GameObject       NamePanel;
	public GameObject		OneButtonKingDefBarracks;	//添加  王守街兵弹框的按钮
	public UIBarracksList 	BarracksCanvas;
    #endregion

    /// <summary>
    /// Guide images are created only when the guide group is FirstFight at Start; otherwise these
    /// stay null.
    /// </summary>
    private GameObject mHandImageForUserGuide;
    private GameObject mBigCircleImageForUserGuide;
    private GameObject mSmallCircleImageForUserGuide;
    /// <summary>
    /// Once set, every step of the guide animation chain returns early, so the loop ends at its
    /// next step; nothing shown here clears it.
    /// </summary>
    private bool mHideHandImageForCommanderSkill;
    /// <summary>
    /// Counts gain resources that would push the player past their cap when the selected building
    /// is removed; it is recomputed on every OnGameObjectRemove call.
    /// </summary>
    private int Overproof;
    /// <summary>
    /// Offset from the hand's first target to where it fades in, so the hand appears 40 to the
    /// right and 40 below, then slides into place.
    /// </summary>
    private float mHandAppearOffsetX = 40;
    private float mHandAppearOffsetY = -40;
    private Vector3 mBigCircleAppearPos = Vector3.zero;
    private Vector3 mHandAppearPos = Vector3.zero;
    private Vector3 mHandTarPos1 = Vector3.zero;
    private Vector3 mHandTarPos2 = Vector3.zero;

    void Start()
    {
        // Each of these subscriptions has a matching RemoveListener in OnSingletonDestroy with the
        // same event name and generic type; adding one here without the other leaves a dangling
        // handler.
        Messenger.AddListener("NOTIFY_HIDE_HAND_IMAGE_FOR_COMMANDER_SKILL", OnHideHandImageForCommanderSkill);
        Messenger.AddListener<Vector3>("NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_ANIMATION", OnShowCommanderSkillGuideAnimation);
        Messenger.AddListener<bool>("CHANGE_MAIN_SCENSE_UI_HANDLER", OnChangeScenseHandler);

        if (Singleton<UserGuideManager>.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.FirstFight)
        {
            mBigCircleImageForUserGuide =
                Object.Instantiate(ResourceLoader.LoadResource<GameObject>("Prefab/Guide/guide_big_circle"));
            // Parented under this popup with zero local position and unit scale, so the later
            // localPosition values are in this object's local space.
            mBigCircleImageForUserGuide.transform.SetParent(this.gameObject.transform);
            mBigCircleImageForUserGuide.transform.localPosition = Vector3.zero;
            mBigCircleImageForUserGuide.transform.localScale = Vector3.one;
            mBigCircleImageForUserGuide.SetActive(false);
            
            mSmallCircleImageForUserGuide =
                Object.Instantiate(ResourceLoader.LoadResource<GameObject>("Prefab/Guide/guide_small_circle"));
            mSmallCircleImageForUserGuide.transform.SetParent(this.gameObject.transform);
            mSmallCircleImageForUserGuide.transform.localPosition = Vector3.zero;
            mSmallCircleImageForUserGuide.transform.localScale = Vector3.one;
            mSmallCircleImageForUserGuide.SetActive(false);
            
            mHandImageForUserGuide =
                Object.Instantiate(ResourceLoader.LoadResource<GameObject>("Prefab/Guide/guide_hand"));
            mHandImageForUserGuide.transform.SetParent(this.gameObject.transform);
            mHandImageForUserGuide.transform.localPosition = Vector3.zero;
            mHandImageForUserGuide.transform.localScale = Vector3.one;
            mHandImageForUserGuide.SetActive(false);
        }
    }

    protected override void OnSingletonDestroy()
    {
        Messenger.RemoveListener("NOTIFY_HIDE_HAND_IMAGE_FOR_COMMANDER_SKILL", OnHideHandImageForCommanderSkill);
        Messenger.RemoveListener<Vector3>("NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_ANIMATION", OnShowCommanderSkillGuideAnimation);
        Messenger.RemoveListener<bool>("CHANGE_MAIN_SCENSE_UI_HANDLER", OnChangeScenseHandler);
    }
    private void OnHideHandImageForCommanderSkill()
    {
        this.mHideHandImageForCommanderSkill = true;
        this.mHandImageForUserGuide.SetActive(false);
        this.mBigCircleImageForUserGuide.SetActive(false);
        this.mSmallCircleImageForUserGuide.SetActive(false);
    }
    /// <summary>
    /// Converts a world position to screen pixels, shifts the origin to the screen centre, and
    /// scales by the expand factor to get local UI coordinates. For example, on a 1280x720 screen a
    /// point at (840,460) becomes (200,100) with factor 1. With an 80x80 hand rect, the first
    /// target is (240,60), shifted half a hand right and down, and the appear position is (280,20).
    /// </summary>
    private void OnShowCommanderSkillGuideAnimation(Vector3 btnWorldPos)
    {
        Vector3 tmp;
        tmp = MonoSceneSingleton<MainCamera>.GetInstance().GetCamera().WorldToScreenPoint(btnWorldPos);
        tmp.x = tmp.x - Screen.width / 2.0f;
        tmp.x = tmp.x * MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor();
        tmp.y = tmp.y - Screen.height / 2.0f;
        tmp.y = tmp.y * MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor();
        tmp.z = 0;
        // The big circle sits exactly on the button, while the hand is offset so its tip, not its
        // centre, points at it.
        this.mBigCircleAppearPos = tmp;
        this.mHandTarPos1 = tmp;

        Rect handRect = this.mHandImageForUserGuide.GetComponent<RectTransform>().rect;
        this.mHandTarPos1.x += handRect.width / 2;
        this.mHandTarPos1.y -= handRect.height / 2;
        
        this.mHandAppearPos = this.mHandTarPos1;
        this.mHandAppearPos.x += this.mHandAppearOffsetX;
        this.mHandAppearPos.y += this.mHandAppearOffsetY;

        // The second target is the dragon skill position held by GuideCanvasController, converted
        // the same way; the hand travels there after tapping the button.
        tmp = MonoSceneSingleton<MainCamera>.GetInstance().GetCamera().WorldToScreenPoint(MonoSingleton<GuideCanvasController>.GetInstance().MyDragonSkillPos);
        tmp.x = tmp.x - Screen.width / 2.0f;
        tmp.x = tmp.x * MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor();
        tmp.y = tmp.y - Screen.height / 2.0f;
        tmp.y = tmp.y * MonoSingleton<MonoUtil>.GetInstance().GetExpandFactor();
        tmp.z = 0;
        this.mHandTarPos2 = tmp;

        this.mHandImageForUserGuide.SetActive(true);
        this.HandAppear();
    }
    /// <summary>
    /// Starts one loop of the animation: circles are hidden, and the hand is placed at its appear
    /// position with zero scale and zero alpha. It then fades and grows to full over 0.3s, and the
    /// fade's completion moves on to HandAppearEnd.
    /// </summary>
    private void HandAppear()
    {
        if (this.mHideHandImageForCommanderSkill == true)
        {
            return;
        }
        
        this.mBigCircleImageForUserGuide.SetActive(false);
        this.mSmallCircleImageForUserGuide.SetActive(false);
        
        this.mHandImageForUserGuide.transform.localPosition = this.mHandAppearPos;
        this.mHandImageForUserGuide.transform.localScale = Vector3.zero;

        Image mainImage = this.mHandImageForUserGuide.GetComponent<Image>();
        Color mainColor = mainImage.color;
        mainColor.a = 0;
        mainImage.color = mainColor;
        mainImage.DOFade(1.0F, 0.3f).Play().SetEase(Ease.Linear).OnComplete(this.HandAppearEnd);
        this.mHandImageForUserGuide.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.Linear);
    }
    /// <summary>
    /// Slides the hand from its appear position onto the button target over 0.3s, then continues to
    /// HandMoveEnd1.
    /// </summary>
    private void HandAppearEnd()
    {
        if (this.mHideHandImageForCommanderSkill == true)
        {
            return;
        }

        this.mHandImageForUserGuide.transform.DOLocalMove(this.mHandTarPos1, 0.3f).Play().SetEase(Ease.Linear).OnComplete(
            this.HandMoveEnd1);
    }
    /// <summary>
    /// Shows the small circle on the button as a tap effect, then schedules the big circle 0.08s
    /// later. Invoke looks the method up by its string name, so renaming
    /// AfterSmallCircleImageAppear breaks this without a compile error.
    /// </summary>
    private void HandMoveEnd1()
    {
        if (this.mHideHandImageForCommanderSkill == true)
        {
            return;
        }

        this.mSmallCircleImageForUserGuide.SetActive(true);
        this.mSmallCircleImageForUserGuide.transform.localPosition = this.mBigCircleAppearPos;
        this.Invoke("AfterSmallCircleImageAppear", 0.08f);
    }
    /// <summary>
    /// Second ring of the tap effect, again chained by string name through Invoke.
    /// </summary>
    private void AfterSmallCircleImageAppear()
    {
        if (this.mHideHandImageForCommanderSkill == true)
        {
            return;
        }
        this.mBigCircleImageForUserGuide.SetActive(true);
        this.mBigCircleImageForUserGuide.transform.localPosition = this.mBigCircleAppearPos;
        this.Invoke("AfterBigCircleImageAppear", 0.08f);
    }
    /// <summary>
    /// Hides the big circle and moves the hand to the skill target over 0.7s; completing that move
    /// calls HandAppear again, which closes the loop. The small circle moves alongside it to a
    /// point shifted back by half the hand rect, the reverse of the offset used for mHandTarPos1,
    /// so it stays under the fingertip.
    /// </summary>
    private void AfterBigCircleImageAppear()
    {
        if (this.mHideHandImageForCommanderSkill == true)
        {
            return;
        }
        this.mBigCircleImageForUserGuide.SetActive(false);
        this.mHandImageForUserGuide.transform.DOLocalMove(this.mHandTarPos2, 0.7f).Play().SetEase(Ease.Linear).OnComplete(
            this.HandAppear);
        Vector3 tmpV3 = this.mHandTarPos2;
        Rect handRect = this.mHandImageForUserGuide.GetComponent<RectTransform>().rect;
        tmpV3.x -= handRect.width / 2;
        tmpV3.y += handRect.height / 2;
        this.mSmallCircleImageForUserGuide.transform.DOLocalMove(tmpV3, 0.7f).Play().SetEase(Ease.Linear);
    }
    /// <summary>
    /// Shows or hides this whole popup when the main scene UI is toggled; Unity does not run Update
    /// on an inactive object or coroutines on it.
    /// </summary>
    private void OnChangeScenseHandler(bool show)
    {
        this.gameObject.SetActive(show);
    }

	/// <summary>
	/// Special selections are checked first and each returns early: a heart tree does nothing, a
	/// businessman opens the shop, and a flag opens king defense. Only after those checks is the
	/// selected object assumed to carry a Building component.
	/// </summary>
	public	void	OnGameObjectInfoDetail()
	{
        if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedHeartTree() != null)
        {
            return;
        }
        else if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedBusinessman() != null)// 添加了判断是否是商人
        {
            MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.Shop);
            return;
        }
        else if (Singleton<BuildingEditor>.GetInstance().GetCurSelectedFlag() != null)
        {
            MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.KingDefense);
            return;
        }

        MapBuilding TempM = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();

		//酒馆信息=========================================
		if (TempM.CreateableType == MapBuildingCreateableType.JiuGuan) {
			MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.Pub);
			return;
		}
		//酒馆信息END=========================================

		UIBuildingUpgradesList TempUIPanel = (UIBuildingUpgradesList)Messenger.RequireValue<PanelName>("GET_UI_PANEL", PanelName.Building);
		if (null == TempUIPanel)
			return;
		
		GameObject TempGO = TempUIPanel.GetComponent<UIBuildingUpgradesList>().BuildingNamePanel;

        TempGO.GetComponent<BuildingNamePanel>().InitBuildingNamePanel(TempM);
		
		{
			TempUIPanel.OpenPanel();
			TempUIPanel.BtRoot.SetActive(false);
			TempUIPanel.ListContainerPanel.SetActive(false);
			TempUIPanel.TrapTotemContainerPanel.SetActive(false);
			
			TempGO.SetActive(true);
		}
	}

	/// <summary>
	/// Walks the normal buildings, skips static objects, and returns the first one whose
	/// LevelUPTime is positive, read as the one now levelling up. The CreateTime check adds no case
	/// beyond LevelUPTime &gt; 0. It returns null when none qualifies, and with several matches the
	/// result depends on dictionary enumeration order.
	/// </summary>
	MapBuilding GetCurLevelUpBuilding()
	{
		Dictionary<int, WorldObject>.Enumerator Tempit;
		MapBuilding TempMB;

		Tempit = MonoSceneSingleton<BuildingManager>.GetInstance().GetNormalBuildings().GetEnumerator();
		while (Tempit.MoveNext())
        {
            if (Tempit.Current.Value.WOType == WorldObjectType.StaticObject)
            {
                continue;
            }

            TempMB = Tempit.Current.Value.GetBuildingComponent().GetBuildingData();
            if ((TempMB.CreateTime == TempMB.LevelUPTime && TempMB.LevelUPTime > 0) || TempMB.LevelUPTime > 0)
            {
                return TempMB;
            }
		}

		return null;
	}

	/// <summary>
	/// When another building is already levelling and the selection is not a snare or flag, the
	/// handler offers to speed that one up with diamonds and stops. Otherwise it picks a subpanel
	/// by building type, then opens the building panel with its other sections hidden.
	/// </summary>
	public	void	OnGameObjectLevelUP()
	{
        GameObject curSelectedBuilding = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding();
        MapBuilding curLevelUpBuilding = GetCurLevelUpBuilding();
        if (curLevelUpBuilding != null
            && curSelectedBuilding != null
            && curSelectedBuilding.GetComponent<Building>().GetBuildingData().type != MapBuildingType.Snare
            && curSelectedBuilding.GetComponent<Building>().GetBuildingData().type != MapBuildingType.Flag) 
        {
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(string.Format(Lang.GetUIString(211320), BuildingManager.NeedDiamondNumForSpeedUP(curLevelUpBuilding)), OnSureUseDiamondToSpeedUpOther, Lang.GetUIString(211321), Lang.GetUIString(211322));
            return;
        }

		UIBuildingUpgradesList TempUIPanel = (UIBuildingUpgradesList)Messenger.RequireValue<PanelName>("GET_UI_PANEL", PanelName.Building);
		if (null == TempUIPanel)
			return;
		
		MapBuilding TempM = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();

        // For the main base, the required player level comes from the common table row dataId + 1;
        // a player below it gets an alert and no panel.
        if (TempM.type == MapBuildingType.Base)
        {
            int playerLevel = Singleton<TableDataManager>.GetInstance().commonTable.GetInt(TempM.dataId + 1, "playerlvl");
            // 判断玩家等级是否符合升级的要求
            if (Singleton<PlayerManager>.GetInstance().GetPlayerLevel() < playerLevel)
            {
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(11366), playerLevel), MessageAlertType.CENTRE);
                return;
            }
            TempUIPanel.mainBaseBuildingUpgrade.InitBuildingUpgrade(TempM);
            TempUIPanel.mainBaseBuildingUpgrade.gameObject.SetActive(true);
        }
        else if (TempM.type != MapBuildingType.Flag && TempM.type != MapBuildingType.Snare
                       && (Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() < Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TempM.dataId + 1, "baselvl")[0]
                       && TempM.type != MapBuildingType.Base))
		{
			GameObject TempGO = TempUIPanel.BuildingUpgradesLimitPanel;
			TempGO.GetComponent<BuildingUpgradeLimit>().InitBuildingUpgradeLimit(TempM);
			TempGO.SetActive(true);
		}
        else if (TempM.type != MapBuildingType.Base && TempM.type != MapBuildingType.Flag && TempM.type != MapBuildingType.Snare)
		{
			GameObject TempGO = TempUIPanel.BuildingUpgradesPanel;
			TempGO.GetComponent<BuildingUpgrade>().InitBuildingUpgrade(TempM);
			TempGO.SetActive(true);
        }
        else if (TempM.type == MapBuildingType.Flag)
        {
            TrapTotemEvolution();
            return;
        }
        else if (TempM.type == MapBuildingType.Snare)
        {
            TrapTotemEvolution();
            return;
        }

        TempUIPanel.OpenPanel();
        TempUIPanel.BtRoot.SetActive(false);
        TempUIPanel.ListContainerPanel.SetActive(false);
        TempUIPanel.TrapTotemContainerPanel.SetActive(false);
	}

	/// <summary>
	/// Routes the enter button by map building type first: flags and snares ask to retrieve,
	/// NotBuild opens the pub, and Base opens the commander panel. Every other building switches on
	/// its createable type, and a type not listed in the switch opens nothing.
	/// </summary>
	public	void	OnGameObjectEnter()
	{
		// MainCanvas is located by object name on every call, so this fails if the canvas object
		// is renamed.
		UIMain TempMainCanvas = GameObject.Find("MainCanvas").GetComponent<UIMain>();

		MapBuildingCreateableType TempType = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().CreateableType;

		MapBuildingType TempMapType = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().type;

		if (TempMapType == MapBuildingType.Flag || TempMapType == MapBuildingType.Snare )
		{
			PitfallOrTotemRetrieve();
		}
		else if (TempMapType == MapBuildingType.NotBuild)
		{
			//打开酒馆界面选人
			TempMainCanvas.OpenPanel(PanelName.Pub);
		}
		else if ( TempMapType == MapBuildingType.Base)
		{
			//npc界面
			TempMainCanvas.OpenPanel(PanelName.Commander);
		}
		else
		{
			switch (TempType)
			{
			case MapBuildingCreateableType.NeiZhengDaTing:
				TempMainCanvas.OpenPanel(PanelName.Resource);
				break;
			case MapBuildingCreateableType.TieJiangPu:
				TempMainCanvas.OpenPanel(PanelName.Smithy);
				break;
			case MapBuildingCreateableType.QiShiDaTing:
				TempMainCanvas.OpenPanel(PanelName.Hero);
				break;
			case MapBuildingCreateableType.XueShiTa:
				TempMainCanvas.OpenPanel(PanelName.Treasure);
				break;
			// The barracks panel is opened first and then initialised with the selected building's
			// data through GetUiPanel, so the panel must exist after OpenPanel.
			case MapBuildingCreateableType.BingYing:
				TempMainCanvas.OpenPanel(PanelName.Barracks);

                MapBuilding barracksBuildingData = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();
				TempMainCanvas.GetUiPanel(PanelName.Barracks).GetComponent<UIBarracksList>().InitBarracks(barracksBuildingData);

				break;
			case MapBuildingCreateableType.HuiTuShi:
				TempMainCanvas.OpenPanel(PanelName.HolyClifford);
				break;
			case MapBuildingCreateableType.CONSORTIA_HALL:
				TempMainCanvas.OpenPanel(PanelName.FamilyCanvas);
				break;
			}
		}
	}
    /// <summary>
    /// Builds dialog data of three values in a fixed order: map point id, building id and building
    /// dataId. In the main scene the map point is replaced by the configured main base position.
    /// Nothing happens if no barracks canvas is assigned.
    /// </summary>
    public void OpenBarracksByKingDef()
    {
        if (BarracksCanvas == null)
        {

            return;
        }
        int PPID = MonoSingleton<MapDataManager>.GetInstance().GetMapPointOnlyID();
        if (SceneConfig.GetInstance().GetSceneType() == SceneType.Main)
        {
            PPID = Singleton<GlobalConfig>.GetInstance().MainBasePositionInMap;
        }
        int OnlyID = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().id;
        int dataId = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().dataId;
        DialogData d = new DialogData(new object[3] { PPID, OnlyID, dataId});
        BarracksCanvas.OpenPanel(d);

        MapBuilding barracksBuildingData = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();
        BarracksCanvas.InitBarracks(barracksBuildingData);
    }
	/// <summary>
	/// Asks the server to destroy the selected building and locks the screen until the reply, which
	/// unlocks it outside this class.
	/// </summary>
	void	NetRemoveBuilding()
	{
		msg_c2g_destroy_build msg = new msg_c2g_destroy_build();
		msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
		msg.buildId = (uint)Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData().id;

		NetController.Send(10102, msg, true);
		Singleton<LockCanvasManager>.GetInstance().LockScreen();
	}

    /// <summary>
    /// Runs when the player agrees to cover missing resources with diamonds. The diamond total is
    /// recomputed at this point, and a shortfall leads to the buy-diamond prompt instead of the
    /// request.
    /// </summary>
    void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if (false == Tempb)
            return;

        int tempn = GetDiamondCountForRemove(Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData());
        if (tempn > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
        {
            UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
        }
        else
        {
            NetRemoveBuilding();
        }
    }

    void OnContinueCheck(bool tempb)
    {
        if (false == tempb)
            return;

        NetRemoveBuilding();
    }

    /// <summary>
    /// Sums the diamonds needed to cover each resource the player lacks for removal. Negative type
    /// entries are skipped, and the two arrays are read by the same index. For example, a cost of
    /// 500 against 300 owned asks DiamondManeger for the diamond price of the 200 missing.
    /// </summary>
    int GetDiamondCountForRemove(MapBuilding TempM)
    {
        int[] tempiA = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TempM.dataId, "movecosttype");
        int[] tempiB = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TempM.dataId, "movecostamount");
        int tempiC = 0;
        for (int i = 0; i < tempiA.Length; i++)
        {
            if (tempiA[i] < 0)
                continue;
            if (Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)tempiA[i]) < tempiB[i])
            {
                tempiC += Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(tempiB[i] - Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)tempiA[i]), (SourceType)tempiA[i]);
            }
        }

        return tempiC;
    }

	/// <summary>
	/// After the player confirms removal, a removal needing no diamonds is sent at once; otherwise
	/// a second box with a diamond icon asks to pay the computed amount.
	/// </summary>
	void	OnRemoveCheck(bool tempb)
	{
        if (false == tempb)
            return;

	    Building TempBuilding = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>();
        int tempb2 = GetDiamondCountForRemove(TempBuilding.GetBuildingData());


        if (tempb2 > 0)
        {
            string tempstr = string.Format(Lang.GetUIString(214104),tempb2);
            MessageBoxManager.GetInstance().ShowMessageBoxSelectAddIcon(tempstr, OnUseDiamondSupplyCheck, SourceType.Diamond, tempb2);
        }
        else
        {
            NetRemoveBuilding();
        }

	}

	/// <summary>
	/// Checks the base level requirement from the first baselvl entry of the building's own dataId
	/// row. It then builds a message listing removal costs followed by resources gained.
	/// </summary>
	public	void	OnGameObjectRemove()
	{
		if (null == Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
			return;
		
		Building TempBuilding = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>();

		int Tempn1 = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TempBuilding.GetBuildingData().dataId, "baselvl")[0];

		int Tempn2 = Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel();

		if (Tempn2 < Tempn1)
		{
			MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(210101), Tempn1), MessageAlertType.CENTRE);
            return;
		}

        int[] Tempn3 = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TempBuilding.GetBuildingData().dataId, "movecosttype");
        int[] Tempn4 = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TempBuilding.GetBuildingData().dataId, "movecostamount");

        int[] Tempn5 = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TempBuilding.GetBuildingData().dataId, "movegaintype");
        int[] Tempn6 = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TempBuilding.GetBuildingData().dataId, "movegainamount");

        string Temps7 = Lang.GetUIString(210102);
        // Costs are appended as "amount name," up to the first negative type. For example, types
        // {1,-1} with amounts {500,0} add one entry, and the trailing comma is trimmed right
        // after.
        for (int i = 0; i < Tempn3.Length; i++)
        {
            if (Tempn3[i] < 0)
                break;

            Temps7 += Tempn4[i].ToString();
            Temps7 += " " + Singleton<TableDataManager>.GetInstance().resource.GetString(Tempn3[i], "name");
            Temps7 += ",";
        }

        Temps7 = Temps7.Remove(Temps7.Length - 1, 1);

        Temps7 += "\r\n";

        Temps7 += Lang.GetUIString(210103);
        Overproof = 0;
        // The same loop over gains also counts each resource whose gain plus current stock exceeds
        // the player's maximum into Overproof.
        for (int i = 0; i < Tempn5.Length; i++)
        {
            if (Tempn5[i] < 0)
                break;

            Temps7 += Tempn6[i].ToString();
            Temps7 += " " + Singleton<TableDataManager>.GetInstance().resource.GetString(Tempn5[i], "name");
            Temps7 += ",";

            if (Tempn6[i] + Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)Tempn5[i]) > Singleton<PlayerManager>.GetInstance().GetMoneyMax((SourceType)Tempn5[i]))
            {
                Overproof++;
            }
        }

        Temps7 = Temps7.Remove(Temps7.Length - 1, 1);

        MessageBoxManager.GetInstance().ShowMessageBoxSelect(string.Format(Lang.GetUIString(210104), Temps7), OnRemoveCheck, Lang.GetUIString(210105), string.Empty);
    }

	public void OnGameObjectZM()
	{
	}

	/// <summary>
	/// Shows a speed-up confirmation naming the selected building and its diamond cost;
	/// OnSureUseDiamondToSpeedUp handles the answer.
	/// </summary>
	public	void	OnGameObjectSpeedUP()
	{
		if (null == Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
			return;
		
		MapBuilding TempMB = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();

		MessageBoxManager.GetInstance().ShowMessageBoxSelect(string.Format(Lang.GetUIString(210170), TempMB.Name, BuildingManager.NeedDiamondNumForSpeedUP(TempMB)), OnSureUseDiamondToSpeedUp, string.Empty, string.Empty);
	}

    /// <summary>
    /// Speeds up the building found by GetCurLevelUpBuilding rather than the selection, so it can
    /// finish a different building than the one tapped. The check for enough diamonds is made again
    /// at confirm time.
    /// </summary>
    void OnSureUseDiamondToSpeedUpOther(bool arg1)
    {
        if (arg1 == true)
        {
            MapBuilding TempMB = GetCurLevelUpBuilding();

            if (Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond) < BuildingManager.NeedDiamondNumForSpeedUP(TempMB))
            {
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
            }
            else
            {
                msg_c2g_building_speed_levelup tempMsg = new msg_c2g_building_speed_levelup();
                
                tempMsg.guid = Singleton<PlayerManager>.GetInstance().Guid;
                tempMsg.buildId = (uint)TempMB.id;
                
                NetController.Send(10105 ,tempMsg,true);
                Singleton<LockCanvasManager>.GetInstance().LockScreen();
            }
        }
    }

	/// <summary>
	/// Same diamond check and speed-up request as above, but it uses the building selected when the
	/// player confirms.
	/// </summary>
	void	OnSureUseDiamondToSpeedUp(bool arg1)
	{
		if (arg1 == true)
		{
            MapBuilding TempMB = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();
            
            if (Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond) < BuildingManager.NeedDiamondNumForSpeedUP(TempMB))
            {
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
            }
            else
            {
                msg_c2g_building_speed_levelup tempMsg = new msg_c2g_building_speed_levelup();
                
                tempMsg.guid = Singleton<PlayerManager>.GetInstance().Guid;
                tempMsg.buildId = (uint)TempMB.id;
                
                NetController.Send(10105 ,tempMsg,true);
        		Singleton<LockCanvasManager>.GetInstance().LockScreen();
            }
		}
	}

	void	OnCheckLevelUPCancel(bool Tempb) 
	{
		if (false == Tempb)
			return;
		
		NetLevelUPCancel();
	}
	
	/// <summary>
	/// Cancel requests are silently dropped while the map is entered in either king defense mode.
	/// </summary>
	void	NetLevelUPCancel()
	{
		if (null == Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
			return;

		if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE)
		{
			return;
		}

		if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			return;
		}

		MapBuilding TempM =  Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();
		
		msg_c2g_cancel_building_levelup TempMsg = new msg_c2g_cancel_building_levelup();
		TempMsg.guid = Singleton<PlayerManager>.GetInstance().Guid;
		TempMsg.buildId = (uint)TempM.id;
		
		NetController.Send(10104, TempMsg, true);
		Singleton<LockCanvasManager>.GetInstance().LockScreen();
	}

	/// <summary>
	/// The prompt text depends on whether the building is being newly built (a positive LevelUPTime
	/// equal to CreateTime) or upgraded. It then adds the restore rate as a percentage, so for
	/// example a rate of 0.5 shows 50.
	/// </summary>
	public		void OnGameObjectLevelUPCancel()
	{
		if (null == Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
			return;

		string tempstr = Lang.GetUIString(210710);
		string stre = string.Empty;
		string stre1 = string.Empty;

		MapBuilding TempM = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>().GetBuildingData();
        if (TempM.LevelUPTime > 0 && TempM.CreateTime == TempM.LevelUPTime)
		{
			tempstr += Lang.GetUIString(210711);

			stre = Lang.GetUIString(210051);

			stre1 = Lang.GetUIString(210711);
		}
		else
		{
			tempstr += Lang.GetUIString(210713);

			stre = Lang.GetUIString(210051);

			stre1 = Lang.GetUIString(210713);
		}

        tempstr += string.Format(Lang.GetUIString(210715), Singleton<GlobalConfig>.GetInstance().RestoreRate * 100);

		// The box title and detail are wrapped in rich text colour and size tags; the same title
		// string also serves as one of the button labels.
		MessageBoxManager.GetInstance().ShowMessageBoxSelect(string.Format("<color=#FFFFFFFF><size=30>{0}?</size></color>\n<color=#5FD2EFFF><size=24>{1}</size></color>", stre, tempstr), OnCheckLevelUPCancel, stre, stre1);
	}

	/// <summary>
	/// The server id comes from the subclass-specific OnlyId, so the building data is cast to
	/// PitfallBuilding for flags and to TotemBuilding for snares. Any other type returns without
	/// sending.
	/// </summary>
	void	NetPitfallOrTotemRetrieve()
	{
		GameObject TempObj = null;
		TempObj = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding();
		if (null == TempObj)
			return;
		Building TempB = null;
		TempB = TempObj.GetComponent<Building>();
		if (null == TempB)
			return;
		msg_c2g_trap_totem_recover TempMsg = new msg_c2g_trap_totem_recover();
		if (TempB.GetBuildingData().type == MapBuildingType.Flag)
		{
			TempMsg.id = (uint)(TempB.GetBuildingData() as PitfallBuilding).OnlyId;
		}
		else if (TempB.GetBuildingData().type == MapBuildingType.Snare)
		{
			TempMsg.id = (uint)(TempB.GetBuildingData() as TotemBuilding).OnlyId;
		}
		else
		{
			return ;
		}
		TempMsg.guid = Singleton<PlayerManager>.GetInstance().Guid;		
		NetController.Send(10805, TempMsg, true);
		Singleton<LockCanvasManager>.GetInstance().LockScreen();
	}
	
	void	OnCheckRetrieve(bool Tempb)
	{
		if (false == Tempb)
			return;
		NetPitfallOrTotemRetrieve();
	}


	/// <summary>
	/// The confirmation only appears when the highest digit of the dataId, as read by Util, is 1 or
	/// 2; other values do nothing.
	/// </summary>
	public	void	PitfallOrTotemRetrieve()
	{
		if (null == Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding())
			return;
		Building TempB = null;
		TempB = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>();
		if ( null == TempB )
			return;

		int tempo = Util.GetHighestBitOfPitfallOrTotemID(TempB.GetBuildingData().dataId);
		if (tempo == 1 || tempo == 2)
		{
			string tempType = string.Format(Lang.GetUIString(212610), TempB.GetBuildingData().LevelNum, TempB.GetBuildingData().Name);
			MessageBoxManager.GetInstance().ShowMessageBoxSelect(string.Format(Lang.GetUIString(212611), tempType), OnCheckRetrieve, string.Empty, string.Empty);
		}
	}
	
	/// <summary>
	/// Opens the smithy's strengthen view in trap mode for a highest digit of 1 and in totem mode
	/// for 2. The data is cast to the matching subclass to read OnlyId.
	/// </summary>
	public	void	TrapTotemEvolution()
	{
		UITechupgradeCanvas  TempUIPanel = (UITechupgradeCanvas)Messenger.RequireValue<PanelName>("GET_UI_PANEL", PanelName.Smithy);

		if (null == TempUIPanel)
			return;
		Building TempB = null;
		TempB = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding().GetComponent<Building>();
		if ( null == TempB )
			return;
		
		if ( Util.GetHighestBitOfPitfallOrTotemID(TempB.GetBuildingData().dataId)== 1)
		{
			TempUIPanel.OnBuildOpenStrengthen(OpenTrapListType.EVOTRAP,(TempB.GetBuildingData() as PitfallBuilding).OnlyId);
		}
		else if (Util.GetHighestBitOfPitfallOrTotemID(TempB.GetBuildingData().dataId)== 2)
		{
			TempUIPanel.OnBuildOpenStrengthen(OpenTrapListType.EVOTOTEM,(TempB.GetBuildingData() as TotemBuilding).OnlyId);
		}

	}
}
