/*
 * Drives the family PVP entry panel, a three-tab view (reward, battle, sign-up) whose contents
 * depend on which configured day-and-hour window the server clock falls in. GetPVPCurStage maps
 * server time onto the SIGN_UP, FIGHT_READY, FIGHT and REWARD windows of the family war table,
 * OnOpenPanel picks the tab for that stage, and each tab's Init method fills its area from
 * FamilyManager and the FamilyMapDataManager singleton. When a tab toggle finds that the stage has
 * moved on since the last render, it asks for fresh PVP info and records the tab in
 * mPendingShowPanel, which the load-response event later replays. Sign-up and reward claims go out
 * as network packets that lock the screen until their response handlers run. Reward lists are
 * built by coroutines that add one item per yield under a parent transform.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common.Base;
using Common.Tools;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Field groups follow the panel's areas: the tab toggles, the sign-up, reward and fight areas, the
/// battle report popup and the reward preview popup. Only one of the three main areas is active at
/// a time, and each Init method switches the other two off.
/// </summary>
public class UIFamilyPVPEntryCanvas : UIPanel
{
	/// <summary>
	/// Server reply ids, each bound to a handler in Start and unbound with the same handler in
	/// OnDestroy; the two lists must stay in step.
	/// </summary>
	private const int SMSG_COC_KGVG_REQ_REWARD = 22334;
	private const int SMSG_COC_KICKED = 22401;
	private const int SMSG_COC_KGVG_SIGN_UP = 22330;
	/// <summary>
	/// Outgoing ids used by NetFamilyPVPRewardReceive and NetSignUp; their replies arrive under the
	/// matching server ids above.
	/// </summary>
	private const int CMSG_COC_KGVG_REQ_REWARD = 12334;
	private const int CMSG_COC_KGVG_SIGN_UP = 12330;

	// Default
	public GameObject CloseBtn;
	public Toggle RewardToggleBtn;
	public Toggle BattleToggleBtn;
	public Toggle SignUpToggleBtn;
	public Text RewardToggleText;
	public Text BattleToggleText;
	public Text SignUpToggleText;
	// SignUp
	public GameObject SignUpArea;
	public Text SignUpTimeText;
	public Text SignCondition1;
	public Text SignCondition2;
	public Text SignBtnText;
	public GameObject SignUpBtn;
	public Image SignBtnImage;
	// Reward
	public GameObject RewardArea;
	public GameObject RewardDescribeText;
	public GameObject RewardInfo;
	public Text RewardTitle;
	public AtlasImage FamilyBattleResultImage;
	public GameObject ReceiveBtn;
	public Image ReceiveBtnImage;
	public Transform RewardItemsParent;
	/// <summary>
	/// Handle of the fight-result reward fill, kept so InitRewardArea can stop a running fill
	/// before clearing and restarting it.
	/// </summary>
	private Coroutine mGenerateRewardItemInResultPanel;
	/// <summary>
	/// Incremented by GenerateRewardItemInFightResult for each reward resource that would push the
	/// player past its maximum, e.g. holding 900 with a cap of 1000 and a reward of 200 counts one.
	/// </summary>
	public int mOverproof = 0;
	// Fight
	public GameObject FightArea;
	public Text BattleTitle;
	public Text BattleDescribeText;
	public GameObject BattleFamilyInfo;
	public FmlFlagItem MyFamilyFlag;
	public Text MyFamilyLevelText;
	public Text MyNameText;
	public FmlFlagItem EnemyFamilyFlag;
	public Text EnemyFamilyLevelText;
	public Text EnemyNameText;
	public GameObject RewardButton;
	public GameObject EnterBattleButton;
	public GameObject BattleReportButton;
	public Image BattleReportBtnImage;
	public GameObject BattleReportPanel;
	public GameObject BattleReportCloseBtn;
	// Battle Report
	public Text MyFamilyName;
	public Text MyLevelText;
	public Text MyCupNum;
	public FmlFlagItem MyFlag;
	public Text EnemyFamilyName;
	public Text EnemyLevelText;
	public Text EnemyCupNum;
	public FmlFlagItem EnemyFlag;
	public Text TimeText;
	public Text MyTotalAttackNum;
	public Text EnemyTotalAttackNum;
	public Text MyWinNum;
	public Text EnemyWinNum;
	public Text MyOccupyNum;
	public Text EnemyOccupyNum;
	public Text MyRemainNum;
	public Text EnemyRemainNum;
	// Reward Preview
	public GameObject RewardPanel;
	public GameObject CloseBtnForRewardPanel;
	public Transform WinRewardItemParent;
	public Transform DrawRewardItemParent;
	public Transform LoseRewardItemParent;
	/// <summary>
	/// Handles of the three preview fills, stopped by InitRewardPanel before it destroys their
	/// children.
	/// </summary>
	private Coroutine mGenerateWinRewardItem;
	private Coroutine mGenerateDrawRewardItem;
	private Coroutine mGenerateLoseRewardItem;

	/// <summary>
	/// Tab currently rendered: 0 none, 1 reward, 2 battle, 3 sign-up. Set by the *ToggleClick
	/// methods and read by the toggle-change handlers to ignore a change to the tab already shown.
	/// </summary>
	private int mCurSelectedToggle = 0;

	/// <summary>
	/// Stage as of the last render. The toggle handlers compare it with a fresh GetPVPCurStage to
	/// decide whether the cached server data must be reloaded first.
	/// </summary>
	private FamilyPVPStage mCurFamilyPVPStage = FamilyPVPStage.NONE;

	// 0:Null; 1:Reward; 2:PVPInfo; 3:Sign
	private int mPendingShowPanel = 0;

	/// <summary>
	/// Throttle timestamp for the once-per-second text refreshes in Update; both refresh blocks
	/// read and write this one value.
	/// </summary>
	private float mLastRefreshTime = 0;
	
	/// <summary>
	/// With no family the method returns before binding anything, so no buttons or network handlers
	/// work, and the message box callback loads the main scene.
	/// </summary>
	void Start()
	{
		if (!FamilyManager.GetInstance().GetFamilyData().ifInFamily)
		{
			MessageBoxManager.GetInstance().ShowMessageBox(Lang.GetUIString(217807), OnReturnMainScene);
			return;
		}

		// Handlers are bound here rather than in Awake so the no-family case above never binds
		// them.
		NetMsgQueue.AddHandler(SMSG_COC_KGVG_REQ_REWARD, OnFamilyPVPRewardReceiveResponse);
		NetMsgQueue.AddHandler(SMSG_COC_KICKED, OnFamilyKickedPush);
		NetMsgQueue.AddHandler(SMSG_COC_KGVG_SIGN_UP, OnSignUpResponse);

		EventTriggerManager.SetClickHandler(CloseBtn, CloseUI);

		EventTriggerManager.SetClickHandler(BattleReportCloseBtn, CloseBattleReportPanel);
		EventTriggerManager.SetClickHandler(CloseBtnForRewardPanel, OnCloseBtnForRewardPanelClick);
		EventTriggerManager.SetClickHandler(RewardButton, OnRewardButtonClick);
		EventTriggerManager.SetClickHandler(EnterBattleButton, OnEnterBattleButtonClick);
		EventTriggerManager.SetClickHandler(BattleReportButton, OnBattleReportButtonClick);
		EventTriggerManager.SetClickHandler(SignUpBtn, OnSignUpBtnClick);
		EventTriggerManager.SetClickHandler(ReceiveBtn, OnReceiveBtnClick);

		RewardToggleBtn.onValueChanged.AddListener(OnRewardToggleChange);
		BattleToggleBtn.onValueChanged.AddListener(OnBattleToggleChange);
		SignUpToggleBtn.onValueChanged.AddListener(OnSignUpToggleChange);
		
		// This event drives the deferred tab display that the toggle handlers set up when the
		// stage has changed.
		Messenger.AddListener("FAMILY_PVP_INFO_LOAD_RESPONSE", OnFamilyPVPInfoLoadResponse);
	}

	/// <summary>
	/// Runs two countdowns, each refreshed at most once per real-time second: the battle report
	/// timer and the fight-start countdown on the battle tab.
	/// </summary>
	void Update()
	{
		if (BattleReportPanel.activeSelf)
		{
			if (Time.realtimeSinceStartup - mLastRefreshTime >= 1f)
			{
				mLastRefreshTime = Time.realtimeSinceStartup;
			
				// Uses a fresh GetPVPCurStage, not the cached stage, so the timer drops to zero as
				// soon as the server clock leaves the fight window, even while the popup stays
				// open.
				if (GetPVPCurStage() != FamilyPVPStage.FIGHT)
				{
					TimeText.text = AttachmentRender.FormatTimeStr(0);
				}
				else
				{
					DateTime currTime = Util.GetUTCFromServerTimeStamps((long)ServerTimer.GetInstance().GetServerTime());
					// Remaining time runs to the FIGHT window's close day and hour from the family
					// war table.
					int closeDay = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT, "close_day");
					int closeTime = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT, "close_time");

					int remainTime = Util.GetRemainTime(currTime, closeDay, closeTime);

					TimeText.text = AttachmentRender.FormatTimeStr(remainTime);
				}
			}
		}

		// Uses the cached stage, so this countdown only runs while the battle tab is showing the
		// FIGHT_READY layout for a family that has signed up.
		if (FightArea.activeSelf && mCurFamilyPVPStage == FamilyPVPStage.FIGHT_READY && MonoSingleton<FamilyMapDataManager>.GetInstance().IsSignUp)
		{
			if (Time.realtimeSinceStartup - mLastRefreshTime >= 1f)
			{
				mLastRefreshTime = Time.realtimeSinceStartup;

				// The localized string holds a literal backslash-n; Replace turns it into a real
				// line break before the countdown is inserted.
				BattleDescribeText.text = string.Format(Lang.GetUIString(217934).Replace("\\n", "\n"),
					GetFightBeginCountdownStr());
			}
		}
	}

	void Awake()
	{
		
	}

	void OnDestroy()
	{
		NetMsgQueue.RemoveHandler(SMSG_COC_KGVG_REQ_REWARD, OnFamilyPVPRewardReceiveResponse);
		NetMsgQueue.RemoveHandler(SMSG_COC_KICKED, OnFamilyKickedPush);
		NetMsgQueue.RemoveHandler(SMSG_COC_KGVG_SIGN_UP, OnSignUpResponse);

		EventTriggerManager.SetClickHandler(CloseBtn, null);

		EventTriggerManager.SetClickHandler(BattleReportCloseBtn, null);
		EventTriggerManager.SetClickHandler(CloseBtnForRewardPanel, null);
		EventTriggerManager.SetClickHandler(RewardButton, null);
		EventTriggerManager.SetClickHandler(EnterBattleButton, null);
		EventTriggerManager.SetClickHandler(BattleReportButton, null);
		EventTriggerManager.SetClickHandler(SignUpBtn, null);
		EventTriggerManager.SetClickHandler(ReceiveBtn, null);

		RewardToggleBtn.onValueChanged.RemoveListener(OnRewardToggleChange);
		BattleToggleBtn.onValueChanged.RemoveListener(OnBattleToggleChange);
		SignUpToggleBtn.onValueChanged.RemoveListener(OnSignUpToggleChange);

		Messenger.RemoveListener("FAMILY_PVP_INFO_LOAD_RESPONSE", OnFamilyPVPInfoLoadResponse);
	}

	/// <summary>
	/// Clears any deferred tab, caches the current stage and opens the tab that suits it. SIGN_UP
	/// opens sign-up, FIGHT_READY and FIGHT open battle, REWARD opens reward; NONE opens no tab, so
	/// the areas keep their previous state.
	/// </summary>
	protected override void OnOpenPanel()
	{
		base.OnOpenPanel();

		// Without this reset, an info response arriving after reopening could switch to a tab
		// chosen in an earlier session.
		mPendingShowPanel = 0;
		
		mCurFamilyPVPStage = GetPVPCurStage();
		if(mCurFamilyPVPStage == FamilyPVPStage.SIGN_UP)
		{
			SignUpToggleClick();
		}
		else if(mCurFamilyPVPStage == FamilyPVPStage.FIGHT_READY)
		{
			BattleToggleClick();
		}
		else if(mCurFamilyPVPStage == FamilyPVPStage.FIGHT)
		{
			BattleToggleClick();
		}
		else if(mCurFamilyPVPStage == FamilyPVPStage.REWARD)
		{
			RewardToggleClick();
		}
	}

	/// <summary>
	/// Reply to NetFamilyPVPRewardReceive. On result 0 it marks the reward claimed, greys the
	/// receive button, applies the new money total and shows the gained items. The server clock is
	/// synced whatever the result.
	/// </summary>
	void OnFamilyPVPRewardReceiveResponse(object sender, EventArgs pack)
	{
		// Releases the screen lock taken by NetFamilyPVPRewardReceive.
		LockCanvasManager.GetInstance().UnlockScreen();

		var package = (pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_kgvg_req_reward>();
		if (package.result == 0)
		{
			// RewardIsReceive above zero makes OnReceiveBtnClick refuse further claims and makes
			// InitRewardArea grey the button on later renders.
			MonoSingleton<FamilyMapDataManager>.GetInstance().RewardIsReceive = 1;
			ReceiveBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");

			PlayerManager.GetInstance().SetMoney(package.money, null, 0);
			
			// Builds the display queue from the items and money the reply says were added, for the
			// shared gain popup.
			Queue<GetObj> queue = UIHellper.GetDataQueue(package.add_item, package.add_money);
			MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(queue, null);
		}

		// Resyncs the client's view of server time from the reply, which feeds every stage and
		// countdown computation.
		ServerTimer.GetInstance().UpdateTime(package.server_timestampms);

		LockCanvasManager.GetInstance().UnlockScreen();
	}

	/// <summary>
	/// Time left until the FIGHT window opens, from the current server time and the window's open
	/// day and hour, formatted by AttachmentRender.FormatTimeStr.
	/// </summary>
	string GetFightBeginCountdownStr()
	{
		var currTime = Util.GetUTCFromServerTimeStamps((long)ServerTimer.GetInstance().GetServerTime());
		int openDay = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT, "open_day");
		int openTime = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT, "open_time");

		int remainTime = Util.GetRemainTime(currTime, openDay, openTime);

		return AttachmentRender.FormatTimeStr(remainTime);
	}

	/// <summary>
	/// Server push with result 0 shows the same message as the no-family case in Start, and
	/// confirming it returns to the main scene.
	/// </summary>
	void OnFamilyKickedPush(object sender, EventArgs pk)
	{
		var package = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_kicked_push>();

		if (package.result == 0)
		{
			MessageBoxManager.GetInstance().ShowMessageBox(Lang.GetUIString(217807), OnReturnMainScene);
		}
	}

	/// <summary>
	/// Replays the tab recorded by a toggle handler once fresh PVP info has arrived, so the tab
	/// renders with data for the new stage. The value stays set after replay, so later responses
	/// show the same tab again until OnOpenPanel clears it.
	/// </summary>
	void OnFamilyPVPInfoLoadResponse()
	{
		if (mPendingShowPanel == 1)
		{
			RewardToggleClick();
		}
		else if (mPendingShowPanel == 2)
		{
			BattleToggleClick();
		}
		else if (mPendingShowPanel == 3)
		{
			SignUpToggleClick();
		}
	}

	/// <summary>
	/// Reply to NetSignUp. It releases the screen lock and, on result 0, marks the family signed up
	/// and greys the sign button; the server clock is synced either way.
	/// </summary>
	void OnSignUpResponse(object sender, EventArgs pack)
	{
		LockCanvasManager.GetInstance().UnlockScreen();

		var package = (pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_kgvg_sign_up>();
		if (package.result == 0)
		{
			MonoSingleton<FamilyMapDataManager>.GetInstance().IsSignUp = true;
			SignBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
		}

		ServerTimer.GetInstance().UpdateTime(package.server_timestampms);
	}

	void OnReturnMainScene(bool ok)
	{
		GSceneManager.GetInstance().LoadScene(GlobalConfig.GetInstance().MainSceneName);
	}

	/// <summary>
	/// Claim guard. An already-claimed reward returns silently, and a member for whom IfIIsNewOne
	/// holds gets a centred alert; otherwise the claim is sent.
	/// </summary>
	void OnReceiveBtnClick(GameObject go, PointerEventData eventData)
	{
		if (MonoSingleton<FamilyMapDataManager>.GetInstance().RewardIsReceive > 0)
		{
			return;
		}

		if (FamilyManager.GetInstance().IfIIsNewOne())
		{
			MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217954), MessageAlertType.CENTRE);
			return;
		}
		
		NetFamilyPVPRewardReceive();
	}

	bool IsOverproofWhenReceive()
	{
		return false;
	}

	/// <summary>
	/// Has the bool-argument shape of a message box callback: false does nothing, true sends the
	/// reward claim.
	/// </summary>
	void OnContinueCheck(bool tempb)
	{
		if (tempb == false)
		{
			return;
		}
		NetFamilyPVPRewardReceive();
	}

	/// <summary>
	/// Sends the claim with the player's guid and locks the screen;
	/// OnFamilyPVPRewardReceiveResponse unlocks it.
	/// </summary>
	void NetFamilyPVPRewardReceive()
	{
		var package = new NetProto.msg_c2g_coc_kgvg_req_reward();
		package.guid = PlayerManager.GetInstance().Guid;
		NetController.Send(CMSG_COC_KGVG_REQ_REWARD, package, true);
		LockCanvasManager.GetInstance().LockScreen();
	}

	/// <summary>
	/// Sign-up guard chain: wrong stage, already signed up, family level or total cups below their
	/// thresholds all return silently. Only a lacking post permission shows an alert.
	/// </summary>
	void OnSignUpBtnClick(GameObject go, PointerEventData eventData)
	{
		if (mCurFamilyPVPStage != FamilyPVPStage.SIGN_UP)
		{
			return;
		}

		if (MonoSingleton<FamilyMapDataManager>.GetInstance().IsSignUp)
		{
			return;
		}
		
		// Same threshold keys as InitSignUpArea, so the button does nothing exactly when that area
		// shows a condition in red.
		int temp1 = Int32.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100152, "value"));
		if (FamilyManager.GetInstance().GetFamilyData().lv < temp1)
		{
			return;
		}

		int temp2 = Int32.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100206, "value"));
		if (FamilyManager.GetInstance().GetFamilyData().sum_cup < temp2)
		{
			return;
		}

		// The player's post is the row key into the family people table; a manage_pvp value of
		// zero or less means the post may not sign up.
		int myPost = FamilyManager.GetInstance().GetMyPostInFamily();
		if (TableDataManager.GetInstance().family_peopleTable.GetInt(myPost, "manage_pvp") <= 0)
		{
			MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217923), MessageAlertType.CENTRE);
			return;
		}

		NetSignUp();
	}

	/// <summary>
	/// Opens only in the cached FIGHT stage with a valid target family, the same condition under
	/// which InitBattleArea shows the report button in normal colour.
	/// </summary>
	public void OnBattleReportButtonClick(GameObject go, PointerEventData eventData)
	{
		if (mCurFamilyPVPStage == FamilyPVPStage.FIGHT && MonoSingleton<FamilyMapDataManager>.GetInstance().TargetFamilyIsValid > 0)
		{
			InitBattleReportPanel();
			BattleReportPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Copies a snapshot of both families' names, levels, scores, flags and attack, win, occupy and
	/// remain counts. Apart from TimeText, which Update refreshes, nothing changes until the popup
	/// is opened again.
	/// </summary>
	void InitBattleReportPanel()
	{
		MyFamilyName.text = FamilyManager.GetInstance().GetFamilyData().name;
		MyLevelText.text = "Lv." + FamilyManager.GetInstance().GetFamilyData().lv.ToString();
		MyCupNum.text = MonoSingleton<FamilyMapDataManager>.GetInstance().MyFamilyScore.ToString();
		MyFlag.Init(FamilyManager.GetInstance().GetFamilyData().photo_id);

		EnemyFamilyName.text = MonoSingleton<FamilyMapDataManager>.GetInstance().TargetFamilyName;
		EnemyLevelText.text = "Lv." + MonoSingleton<FamilyMapDataManager>.GetInstance().TargetFamilyLevel.ToString();
		EnemyCupNum.text = MonoSingleton<FamilyMapDataManager>.GetInstance().EnemyFamilyScore.ToString();
		EnemyFlag.Init(MonoSingleton<FamilyMapDataManager>.GetInstance().TargetFamilyFlag);

		MyTotalAttackNum.text = MonoSingleton<FamilyMapDataManager>.GetInstance().MyFamilyAttackCount.ToString();
		EnemyTotalAttackNum.text = MonoSingleton<FamilyMapDataManager>.GetInstance().EnemyFamilyAttackCount.ToString();
		MyWinNum.text = MonoSingleton<FamilyMapDataManager>.GetInstance().MyFamilyWinCount.ToString();
		EnemyWinNum.text = MonoSingleton<FamilyMapDataManager>.GetInstance().EnemyFamilyWinCount.ToString();
		MyOccupyNum.text = MonoSingleton<FamilyMapDataManager>.GetInstance().MyFamilyOccupyCount.ToString();
		EnemyOccupyNum.text = MonoSingleton<FamilyMapDataManager>.GetInstance().EnemyFamilyOccupyCount.ToString();
		MyRemainNum.text = MonoSingleton<FamilyMapDataManager>.GetInstance().MyFamilyRemainCount.ToString();
		EnemyRemainNum.text = MonoSingleton<FamilyMapDataManager>.GetInstance().EnemyFamilyRemainCount.ToString();
	}

	/// <summary>
	/// The map type is set before loading family_map so the singleton already holds the fight mode
	/// when the scene starts.
	/// </summary>
	void OnEnterBattleButtonClick(GameObject go, PointerEventData eventData)
	{
		MonoSingleton<FamilyMapDataManager>.GetInstance().SetFamilyMapType(FamilyMapType.Family_PVP_Fight);
		GSceneManager.GetInstance().LoadScene("family_map");
	}

	public void OnRewardButtonClick(GameObject go, PointerEventData eventData)
	{
		RewardPanel.SetActive(true);

		InitRewardPanel();
	}

	/// <summary>
	/// Rebuilds the win, draw and lose preview lists. Running fills are stopped first so a
	/// half-finished one cannot add items after the clear, then each list is regenerated from the
	/// family table row for the family's level.
	/// </summary>
	void InitRewardPanel()
	{
		if (mGenerateWinRewardItem != null)
		{
			StopCoroutine(mGenerateWinRewardItem);
		}
		if (mGenerateDrawRewardItem != null)
		{
			StopCoroutine(mGenerateDrawRewardItem);
		}
		if (mGenerateLoseRewardItem != null)
		{
			StopCoroutine(mGenerateLoseRewardItem);
		}

		// Iterates from the last child down because DestroyImmediate removes the child at once and
		// would shift later indices in a forward loop.
		for (int i = WinRewardItemParent.transform.childCount - 1; i >= 0; i--)
		{
			DestroyImmediate(WinRewardItemParent.transform.GetChild(i).gameObject);
		}
		for (int i = DrawRewardItemParent.transform.childCount - 1; i >= 0; i--)
		{
			DestroyImmediate(DrawRewardItemParent.transform.GetChild(i).gameObject);
		}
		for (int i = LoseRewardItemParent.transform.childCount - 1; i >= 0; i--)
		{
			DestroyImmediate(LoseRewardItemParent.transform.GetChild(i).gameObject);
		}

		// Preview uses the family's current level, while the fight-result list uses
		// LevelForRewardReceive from the map data.
		var level = (int) FamilyManager.GetInstance().GetFamilyData().lv;

		// Reward For Victory
		int[] vicResTypeArray = TableDataManager.GetInstance().familyTable.GetIntArray(level, "pvpvictory_restype");
		int[] vicResNumArray = TableDataManager.GetInstance().familyTable.GetIntArray(level, "pvpvictory_resnum");
		int[] vicItemNumArray = TableDataManager.GetInstance().familyTable.GetIntArray(level, "pvpvictory_itemsid");
		int[] vicItemCountArray = TableDataManager.GetInstance().familyTable.GetIntArray(level, "pvpvictory_itemsnum");
		mGenerateWinRewardItem = StartCoroutine(GenerateRewardItemInRewardPanel(vicResTypeArray, vicResNumArray,
			vicItemNumArray, vicItemCountArray, WinRewardItemParent));

		// Reward For Draw
		int[] tieResTypeArray = TableDataManager.GetInstance().familyTable.GetIntArray(level, "pvptie_restype");
		int[] tieResNumArray = TableDataManager.GetInstance().familyTable.GetIntArray(level, "pvptie_resnum");
		int[] tieItemNumArray = TableDataManager.GetInstance().familyTable.GetIntArray(level, "pvptie_itemsid");
		int[] tieItemCountArray = TableDataManager.GetInstance().familyTable.GetIntArray(level, "pvptie_itemsnum");
		mGenerateDrawRewardItem = StartCoroutine(GenerateRewardItemInRewardPanel(tieResTypeArray, tieResNumArray,
			tieItemNumArray, tieItemCountArray, DrawRewardItemParent));

		// Reward For Lose
		int[] losResTypeArray = TableDataManager.GetInstance().familyTable.GetIntArray(level, "pvplose_restype");
		int[] losResNumArray = TableDataManager.GetInstance().familyTable.GetIntArray(level, "pvplose_resnum");
		int[] losItemNumArray = TableDataManager.GetInstance().familyTable.GetIntArray(level, "pvplose_itemsid");
		int[] losItemCountArray = TableDataManager.GetInstance().familyTable.GetIntArray(level, "pvplose_itemsnum");
		mGenerateLoseRewardItem = StartCoroutine(GenerateRewardItemInRewardPanel(losResTypeArray, losResNumArray,
			losItemNumArray, losItemCountArray, LoseRewardItemParent));
	}

	/// <summary>
	/// Adds one reward item per yield under parent. The arrays are parallel, resType[i] with
	/// resNum[i] and itemType[i] with itemNum[i], and entries of zero or less are skipped; e.g.
	/// resType {1,0,3} yields two resource items. Resources go first with the currency atlas and
	/// quality -1, then items with the goods atlas and their table quality.
	/// </summary>
	IEnumerator GenerateRewardItemInRewardPanel(int[] resType, int[] resNum, int[] itemType, int[] itemNum,
		Transform parent)
	{
		var tempItem = Util.LoadResource<PamilyPVPRewardItem>("Prefab/Control/PamilyPVPRewardItem");

		Atlas currencyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
		Atlas goodsAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);

		for (int i = 0; i < resType.Length; i++)
		{
			if (resType[i] <= 0)
			{
				continue;
			}

			// Each item gets this canvas's transform as an Init argument, separate from the list
			// parent it is placed under below.
			var item = Instantiate(tempItem);
			item.Init(TableDataManager.GetInstance().resource.GetString(resType[i], "icon_bg"), currencyAtlas, -1,
				resNum[i],
				gameObject.transform,
				TableDataManager.GetInstance().resource.GetString(resType[i], "name"),
				TableDataManager.GetInstance().resource.GetString(resType[i], "application"));
			// SetParent keeps the world transform by default, so scale, rotation and local
			// position are reset afterwards to sit the item cleanly in the list layout.
			item.transform.SetParent(parent);
			item.transform.localScale = Vector3.one;
			item.transform.localRotation = Quaternion.Euler(0, 0, 0);
			item.transform.localPosition = Vector3.zero;

			// A zero-second wait still suspends until a later frame, spreading instantiation
			// across frames.
			yield return new WaitForSeconds(0);
		}

		for (int i = 0; i < itemType.Length; i++)
		{
			if (itemType[i] <= 0)
			{
				continue;
			}

			var item = Instantiate(tempItem);
			item.Init(TableDataManager.GetInstance().itemsTable.GetString(itemType[i], "icon"), goodsAtlas,
				TableDataManager.GetInstance().itemsTable.GetInt(itemType[i], "quality"), itemNum[i],
				gameObject.transform,
				TableDataManager.GetInstance().itemsTable.GetString(itemType[i], "name"),
				TableDataManager.GetInstance().itemsTable.GetString(itemType[i], "remarks"));
			item.transform.SetParent(parent);
			item.transform.localScale = Vector3.one;
			item.transform.localRotation = Quaternion.Euler(0, 0, 0);
			item.transform.localPosition = Vector3.zero;

			yield return new WaitForSeconds(0);
		}

		yield return null;
	}

	public void OnCloseBtnForRewardPanelClick(GameObject go, PointerEventData eventData)
	{
		RewardPanel.SetActive(false);
	}

	public void CloseBattleReportPanel(GameObject go, PointerEventData eventData)
	{
		BattleReportPanel.SetActive(false);
	}

	public void CloseUI(GameObject go, PointerEventData eventData)
	{
		ClosePanel(null, null);
	}

	/// <summary>
	/// Marks tab 1 as rendered, enlarges its toggle to 1.2 and colours its label cyan while
	/// resetting the other two, then fills the reward area. The other two *ToggleClick methods
	/// follow the same pattern.
	/// </summary>
	void RewardToggleClick()
	{
		mCurSelectedToggle = 1;

		RewardToggleBtn.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		BattleToggleBtn.gameObject.transform.localScale = Vector3.one;
		SignUpToggleBtn.gameObject.transform.localScale = Vector3.one;
		RewardToggleText.color = Color.cyan;
		BattleToggleText.color = Color.white;
		SignUpToggleText.color = Color.white;

		InitRewardArea();
	}

	/// <summary>
	/// Title shows the REWARD window in local time. Only in the REWARD stage with a signed-up
	/// family does the fight-result list replace the description; every other case shows the
	/// description. The receive button's grey state follows RewardIsReceive.
	/// </summary>
	public void InitRewardArea()
	{
		RewardTitle.text = Lang.GetUIString(217940) +
		                   GetLocalTimeStr(
			                   TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.REWARD, "open_day"),
			                   TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.REWARD, "open_time"),
			                   TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.REWARD, "close_day"),
			                   TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.REWARD, "close_time"));

		if (mCurFamilyPVPStage == FamilyPVPStage.SIGN_UP)
		{
			RewardDescribeText.SetActive(true);
			RewardInfo.SetActive(false);
		}
		else if (mCurFamilyPVPStage == FamilyPVPStage.FIGHT_READY)
		{
			RewardDescribeText.SetActive(true);
			RewardInfo.SetActive(false);
		}
		else if (mCurFamilyPVPStage == FamilyPVPStage.FIGHT)
		{
			RewardDescribeText.SetActive(true);
			RewardInfo.SetActive(false);
		}
		else if (mCurFamilyPVPStage == FamilyPVPStage.REWARD)
		{
			if (MonoSingleton<FamilyMapDataManager>.GetInstance().IsSignUp)
			{
				// Stopping the old fill before clearing prevents its remaining yields from adding
				// items to the freshly cleared list.
				if (mGenerateRewardItemInResultPanel != null)
				{
					StopCoroutine(mGenerateRewardItemInResultPanel);
				}
				ClearRewardItemInFightResult();
				mGenerateRewardItemInResultPanel = StartCoroutine(GenerateRewardItemInFightResult());

				RewardDescribeText.SetActive(false);
				RewardInfo.SetActive(true);
			}
			else
			{
				RewardDescribeText.SetActive(true);
				RewardInfo.SetActive(false);
			}
		}

		// Receive
		if (MonoSingleton<FamilyMapDataManager>.GetInstance().RewardIsReceive > 0)
		{
			// Set Receive BTN Gray Effect
			ReceiveBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
		}
		else
		{
			// Set Receive BTN Normal Effect
			ReceiveBtnImage.material = null;
		}

		SignUpArea.SetActive(false);
		FightArea.SetActive(false);
		RewardArea.SetActive(true);
	}

	/// <summary>
	/// Destroys children from the end for the same index reason as InitRewardPanel.
	/// </summary>
	void ClearRewardItemInFightResult()
	{
		for (int i = RewardItemsParent.transform.childCount - 1; i >= 0; i--)
		{
			DestroyImmediate(RewardItemsParent.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Builds the fight-result reward list. FamilyFightResult 1, 2 and 3 select the lose, tie and
	/// victory columns of the family table and a matching result sprite, using
	/// LevelForRewardReceive as the row. Items are then added one per yield as in
	/// GenerateRewardItemInRewardPanel.
	/// </summary>
	IEnumerator GenerateRewardItemInFightResult()
	{
		int tempLevel = (int)MonoSingleton<FamilyMapDataManager>.GetInstance().LevelForRewardReceive;

		int[] resourceType = null;
		int[] resourceNum = null;
		int[] itemID = null;
		int[] itemNum = null;

		if (MonoSingleton<FamilyMapDataManager>.GetInstance().FamilyFightResult == 1)
		{
			FamilyBattleResultImage.spriteName = "gonghuizhan_fu";
			resourceType = TableDataManager.GetInstance().familyTable.GetIntArray(tempLevel, "pvplose_restype");
			resourceNum = TableDataManager.GetInstance().familyTable.GetIntArray(tempLevel, "pvplose_resnum");
			itemID = TableDataManager.GetInstance().familyTable.GetIntArray(tempLevel, "pvplose_itemsid");
			itemNum = TableDataManager.GetInstance().familyTable.GetIntArray(tempLevel, "pvplose_itemsnum");
		}
		else if (MonoSingleton<FamilyMapDataManager>.GetInstance().FamilyFightResult == 2)
		{
			FamilyBattleResultImage.spriteName = "gonghuizhan_ping";
			resourceType = TableDataManager.GetInstance().familyTable.GetIntArray(tempLevel, "pvptie_restype");
			resourceNum = TableDataManager.GetInstance().familyTable.GetIntArray(tempLevel, "pvptie_resnum");
			itemID = TableDataManager.GetInstance().familyTable.GetIntArray(tempLevel, "pvptie_itemsid");
			itemNum = TableDataManager.GetInstance().familyTable.GetIntArray(tempLevel, "pvptie_itemsnum");
		}
		else if (MonoSingleton<FamilyMapDataManager>.GetInstance().FamilyFightResult == 3)
		{
			FamilyBattleResultImage.spriteName = "gonghuizhan_sheng";
			resourceType = TableDataManager.GetInstance().familyTable.GetIntArray(tempLevel, "pvpvictory_restype");
			resourceNum = TableDataManager.GetInstance().familyTable.GetIntArray(tempLevel, "pvpvictory_resnum");
			itemID = TableDataManager.GetInstance().familyTable.GetIntArray(tempLevel, "pvpvictory_itemsid");
			itemNum = TableDataManager.GetInstance().familyTable.GetIntArray(tempLevel, "pvpvictory_itemsnum");
		}

		var tempItem = Util.LoadResource<PamilyPVPRewardItem>("Prefab/Control/PamilyPVPRewardItem");

		Atlas currencyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
		Atlas goodsAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);

		for (int i = 0; i < resourceType.Length; i++)
		{
			if(resourceType[i] <= 0)
			{
				continue;
			}

			var item = Instantiate(tempItem);
			item.Init(TableDataManager.GetInstance().resource.GetString(resourceType[i], "icon_bg"),
				currencyAtlas, -1, resourceNum[i],
				gameObject.transform,
				TableDataManager.GetInstance().resource.GetString(resourceType[i], "name"),
				TableDataManager.GetInstance().resource.GetString(resourceType[i], "application"));
			item.transform.SetParent(RewardItemsParent);
			item.transform.localScale = Vector3.one;
			item.transform.localRotation = Quaternion.Euler(0, 0, 0);
			item.transform.localPosition = Vector3.zero;

			// Counts resources whose reward would exceed the cap, e.g. reward 200 plus current 900
			// against a maximum of 1000 gives 1100 > 1000 and increments mOverproof.
			if (resourceNum[i] + PlayerManager.GetInstance().GetMoney((SourceType)resourceType[i]) > PlayerManager.GetInstance().GetMoneyMax((SourceType)resourceType[i]))
			{
				mOverproof++;
			}

			yield return new WaitForSeconds(0);
		}

		for (int i = 0; i < itemID.Length; i++)
		{
			if(itemID[i] <= 0)
			{
				continue;
			}

			var item = Instantiate(tempItem);
			item.Init(TableDataManager.GetInstance().itemsTable.GetString(itemID[i], "icon"), goodsAtlas,
				TableDataManager.GetInstance().itemsTable.GetInt(itemID[i], "quality"), itemNum[i],
				gameObject.transform,
				TableDataManager.GetInstance().itemsTable.GetString(itemID[i], "name"),
				TableDataManager.GetInstance().itemsTable.GetString(itemID[i], "remarks"));
			item.transform.SetParent(RewardItemsParent);
			item.transform.localScale = Vector3.one;
			item.transform.localRotation = Quaternion.Euler(0, 0, 0);
			item.transform.localPosition = Vector3.zero;

			yield return new WaitForSeconds(0);
		}

		yield return null;
	}

	/// <summary>
	/// Called for both on and off changes, and isOn is ignored. A repeat of the current tab returns
	/// early. If the stage has moved since the last render, the cache is updated, fresh info is
	/// requested and the reward tab is deferred to OnFamilyPVPInfoLoadResponse; otherwise it
	/// renders at once.
	/// </summary>
	void OnRewardToggleChange(bool isOn)
	{
		if (mCurSelectedToggle == 1)
		{
			return;
		}

		FamilyPVPStage stage = GetPVPCurStage();
		if (stage != mCurFamilyPVPStage)
		{
			mCurFamilyPVPStage = stage;
			MonoSingleton<FamilyMapDataManager>.GetInstance().NetFamilyPVPInfoLoad();

			mPendingShowPanel = 1;
		}
		else
		{
			RewardToggleClick();
		}
	}

	void BattleToggleClick()
	{
		mCurSelectedToggle = 2;

		RewardToggleBtn.gameObject.transform.localScale = Vector3.one;
		BattleToggleBtn.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		SignUpToggleBtn.gameObject.transform.localScale = Vector3.one;
		RewardToggleText.color = Color.white;
		BattleToggleText.color = Color.cyan;
		SignUpToggleText.color = Color.white;

		InitBattleArea();
	}

	/// <summary>
	/// Label plus the FIGHT_READY window in local time; used as the battle title in every layout
	/// except the matched-fight one.
	/// </summary>
	string GetReadyTimeStr()
	{
		return Lang.GetUIString(217920) +
		       GetLocalTimeStr(
			       TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT_READY, "open_day"),
			       TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT_READY, "open_time"),
			       TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT_READY, "close_day"),
			       TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT_READY, "close_time"));
	}

	/// <summary>
	/// Inserts the SIGN_UP window, in local time, into a localized format string.
	/// </summary>
	string GetSignUpTimeStr()
	{
		string temp = GetLocalTimeStr(
			TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.SIGN_UP, "open_day"),
			TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.SIGN_UP, "open_time"),
			TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.SIGN_UP, "close_day"),
			TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.SIGN_UP, "close_time"));
		return string.Format(Lang.GetUIString(217921), temp);
	}

	/// <summary>
	/// Battle tab layout per cached stage. Only FIGHT with a signed-up family and a valid target
	/// shows the two families, the enter button and a normal report button; every other path shows
	/// a description, hides the enter button and greys the report button.
	/// </summary>
	void InitBattleArea()
	{
		if (mCurFamilyPVPStage == FamilyPVPStage.SIGN_UP)
		{
			BattleTitle.text = GetReadyTimeStr();
			BattleDescribeText.text = GetSignUpTimeStr();
			BattleDescribeText.gameObject.SetActive(true);
			BattleFamilyInfo.SetActive(false);
			EnterBattleButton.SetActive(false);
			BattleReportBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
		}
		else if (mCurFamilyPVPStage == FamilyPVPStage.FIGHT_READY)
		{
			BattleTitle.text = GetReadyTimeStr();
			if (MonoSingleton<FamilyMapDataManager>.GetInstance().IsSignUp)
			{
				BattleDescribeText.text = string.Format(Lang.GetUIString(217934).Replace("\\n", "\n"),
					GetFightBeginCountdownStr());
			}
			else
			{
				BattleDescribeText.text = GetSignUpTimeStr();
			}
			BattleDescribeText.gameObject.SetActive(true);
			BattleFamilyInfo.SetActive(false);
			EnterBattleButton.SetActive(false);
			BattleReportBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
		}
		else if (mCurFamilyPVPStage == FamilyPVPStage.FIGHT)
		{
			// Signed up but no valid target in FIGHT shows a fixed localized message instead of
			// the matchup.
			if (MonoSingleton<FamilyMapDataManager>.GetInstance().IsSignUp)
			{
				if (MonoSingleton<FamilyMapDataManager>.GetInstance().TargetFamilyIsValid > 0)
				{
					BattleTitle.text = Lang.GetUIString(217930) +
					                   GetLocalTimeStr(
						                   TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT, "open_day"),
						                   TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT, "open_time"),
						                   TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT, "close_day"),
						                   TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT, "close_time"));

					MyFamilyFlag.Init(FamilyManager.GetInstance().GetFamilyData().photo_id);
					MyFamilyLevelText.text = "Lv." + FamilyManager.GetInstance().GetFamilyData().lv.ToString();
					MyNameText.text = FamilyManager.GetInstance().GetFamilyData().name;
					EnemyFamilyFlag.Init(MonoSingleton<FamilyMapDataManager>.GetInstance().TargetFamilyFlag);
					EnemyFamilyLevelText.text = "Lv." + MonoSingleton<FamilyMapDataManager>.GetInstance().TargetFamilyLevel.ToString();
					EnemyNameText.text = MonoSingleton<FamilyMapDataManager>.GetInstance().TargetFamilyName;

					BattleDescribeText.gameObject.SetActive(false);
					BattleFamilyInfo.SetActive(true);
					EnterBattleButton.SetActive(true);
					BattleReportBtnImage.material = null;
				}
				else
				{
					BattleTitle.text = GetReadyTimeStr();
					BattleDescribeText.text = Lang.GetUIString(217935).Replace("\\n", "\n");
					BattleDescribeText.gameObject.SetActive(true);
					BattleFamilyInfo.SetActive(false);
					EnterBattleButton.SetActive(false);
					BattleReportBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
				}
			}
			else
			{
				BattleTitle.text = GetReadyTimeStr();
				BattleDescribeText.text = GetSignUpTimeStr();
				BattleDescribeText.gameObject.SetActive(true);
				BattleFamilyInfo.SetActive(false);
				EnterBattleButton.SetActive(false);
				BattleReportBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
			}
		}
		else if (mCurFamilyPVPStage == FamilyPVPStage.REWARD)
		{
			BattleTitle.text = GetReadyTimeStr();
			BattleDescribeText.text = GetSignUpTimeStr();
			BattleDescribeText.gameObject.SetActive(true);
			BattleFamilyInfo.SetActive(false);
			EnterBattleButton.SetActive(false);
			BattleReportBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
		}

		RewardArea.SetActive(false);
		SignUpArea.SetActive(false);
		FightArea.SetActive(true);
	}

	/// <summary>
	/// Same flow as OnRewardToggleChange for tab 2, deferring to the battle tab when the stage has
	/// changed.
	/// </summary>
	void OnBattleToggleChange(bool isOn)
	{
		if (mCurSelectedToggle == 2)
		{
			return;
		}

		FamilyPVPStage stage = GetPVPCurStage();
		if (mCurFamilyPVPStage != stage)
		{
			mCurFamilyPVPStage = stage;
			MonoSingleton<FamilyMapDataManager>.GetInstance().NetFamilyPVPInfoLoad();

			mPendingShowPanel = 2;
		}
		else
		{
			BattleToggleClick();
		}
	}

	void SignUpToggleClick()
	{
		mCurSelectedToggle = 3;

		RewardToggleBtn.gameObject.transform.localScale = Vector3.one;
		BattleToggleBtn.gameObject.transform.localScale = Vector3.one;
		SignUpToggleBtn.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		RewardToggleText.color = Color.white;
		BattleToggleText.color = Color.white;
		SignUpToggleText.color = Color.cyan;

		InitSignUpArea();
	}

	/// <summary>
	/// Sign button state per stage: a signed-up family always sees the grey done label, and only
	/// SIGN_UP without sign-up shows the normal sign label. Afterwards the level and cup checks
	/// run, and either failing greys the button even when the stage block left it normal, so they
	/// must stay after it.
	/// </summary>
	void InitSignUpArea()
	{
		if (mCurFamilyPVPStage == FamilyPVPStage.SIGN_UP)
		{
			if (MonoSingleton<FamilyMapDataManager>.GetInstance().IsSignUp)
			{
				SignBtnText.text = Lang.GetUIString(18498);
				SignBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
			}
			else
			{
				SignBtnText.text = Lang.GetUIString(18483);
				SignBtnImage.material = null;
			}
		}
		else if (mCurFamilyPVPStage == FamilyPVPStage.FIGHT_READY)
		{
			if (MonoSingleton<FamilyMapDataManager>.GetInstance().IsSignUp)
			{
				SignBtnText.text = Lang.GetUIString(18498);
				SignBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
			}
			else
			{
				SignBtnText.text = Lang.GetUIString(18499);
				SignBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
			}
		}
		else if (mCurFamilyPVPStage == FamilyPVPStage.FIGHT)
		{
			if (MonoSingleton<FamilyMapDataManager>.GetInstance().IsSignUp)
			{
				SignBtnText.text = Lang.GetUIString(18498);
				SignBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
			}
			else
			{
				SignBtnText.text = Lang.GetUIString(18499);
				SignBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
			}
		}
		else if (mCurFamilyPVPStage == FamilyPVPStage.REWARD)
		{
			if (MonoSingleton<FamilyMapDataManager>.GetInstance().IsSignUp)
			{
				SignBtnText.text = Lang.GetUIString(18498);
				SignBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
			}
			else
			{
				SignBtnText.text = Lang.GetUIString(18499);
				SignBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
			}
		}

		SignUpTimeText.text = GetLocalTimeStr(
			TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.SIGN_UP, "open_day"),
			TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.SIGN_UP, "open_time"),
			TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.SIGN_UP, "close_day"),
			TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.SIGN_UP, "close_time"));

		// Each condition line is a fixed prefix plus a met or unmet suffix, coloured green or red,
		// using the same shared config thresholds as OnSignUpBtnClick.
		string temp = Lang.GetUIString(18487);
		int temp1 = Int32.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100152, "value"));
		if (FamilyManager.GetInstance().GetFamilyData().lv < temp1)
		{
			SignBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
			SignCondition1.color = Color.red;
			temp = temp + Lang.GetUIString(18490);
		}
		else
		{
			SignCondition1.color = Color.green;
			temp = temp + Lang.GetUIString(18489);
		}

		SignCondition1.text = temp;

		temp = Lang.GetUIString(18488);
		int temp2 = Int32.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100206, "value"));
		if (FamilyManager.GetInstance().GetFamilyData().sum_cup < temp2)
		{
			SignBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
			SignCondition2.color = Color.red;
			temp = temp + Lang.GetUIString(18490);
		}
		else
		{
			SignCondition2.color = Color.green;
			temp = temp + Lang.GetUIString(18489);
		}
		SignCondition2.text = temp;

		RewardArea.SetActive(false);
		FightArea.SetActive(false);
		SignUpArea.SetActive(true);
	}

	/// <summary>
	/// Same flow as OnRewardToggleChange for tab 3, deferring to the sign-up tab when the stage has
	/// changed.
	/// </summary>
	void OnSignUpToggleChange(bool isOn)
	{
		if (mCurSelectedToggle == 3)
		{
			return;
		}

		FamilyPVPStage stage = GetPVPCurStage();
		if (mCurFamilyPVPStage != stage)
		{
			mCurFamilyPVPStage = stage;
			MonoSingleton<FamilyMapDataManager>.GetInstance().NetFamilyPVPInfoLoad();

			mPendingShowPanel = 3;
		}
		else
		{
			SignUpToggleClick();
		}
	}

	/// <summary>
	/// Static, so other code can ask for the stage without a panel instance. Windows are read from
	/// the family war table row keyed by each stage's int value and tested in the order SIGN_UP,
	/// FIGHT_READY, FIGHT, REWARD, so the first match wins where windows overlap; outside all four
	/// it returns NONE.
	/// </summary>
	public static FamilyPVPStage GetPVPCurStage()
	{
		var currTime = Util.GetUTCFromServerTimeStamps((long)ServerTimer.GetInstance().GetServerTime());

		int openDay = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.SIGN_UP, "open_day");
		int openTime = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.SIGN_UP, "open_time");
		int closeDay = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.SIGN_UP, "close_day");
		int closeTime = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.SIGN_UP, "close_time");
		if (Util.IsTimeInRange(currTime, openDay, openTime, closeDay, closeTime))
		{
			return FamilyPVPStage.SIGN_UP;
		}

		openDay = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT_READY, "open_day");
		openTime = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT_READY, "open_time");
		closeDay = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT_READY, "close_day");
		closeTime = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT_READY, "close_time");
		if (Util.IsTimeInRange(currTime, openDay, openTime, closeDay, closeTime))
		{
			return FamilyPVPStage.FIGHT_READY;
		}

		openDay = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT, "open_day");
		openTime = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT, "open_time");
		closeDay = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT, "close_day");
		closeTime = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.FIGHT, "close_time");
		if (Util.IsTimeInRange(currTime, openDay, openTime, closeDay, closeTime))
		{
			return FamilyPVPStage.FIGHT;
		}

		openDay = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.REWARD, "open_day");
		openTime = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.REWARD, "open_time");
		closeDay = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.REWARD, "close_day");
		closeTime = TableDataManager.GetInstance().family_warTable.GetInt((int)FamilyPVPStage.REWARD, "close_time");
		if (Util.IsTimeInRange(currTime, openDay, openTime, closeDay, closeTime))
		{
			return FamilyPVPStage.REWARD;
		}

		return FamilyPVPStage.NONE;
	}

	/// <summary>
	/// Converts UTC day and hour pairs into local weekday and time text for both window ends. The
	/// offset is split into floored hours and a minute remainder: +5:30 gives 5 and 30, and -3:30
	/// gives -4 and 30. A UTC start of day 2, hour 22 at +5:30 becomes hour 27, wraps to 3 on day
	/// 3, and reads as 3:30.
	/// </summary>
	string GetLocalTimeStr(int utcStartDay, int utcStartHour, int utcEndDay, int utcEndHour)
	{
		// Uses the device's local zone at the current moment, so any daylight saving in effect now
		// applies to both displayed times.
		TimeSpan tzOffset = TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now);
		int offsetHours = (int)Math.Floor(tzOffset.TotalHours);
		int offsetMinutes = (int)Math.Round(tzOffset.TotalMinutes) - offsetHours * 60;

		string formatStr = Lang.GetUIString(217945);

		string day1Str = null;
		string day2Str = null;

		// One ±24 wrap covers table hours of 0 to 23 plus an offset of under a day, moving the day
		// forward or back by one.
		utcStartHour += offsetHours;
		if (utcStartHour >= 24)
		{
			utcStartHour -= 24;
			utcStartDay++;
		}
		else if (utcStartHour < 0)
		{
			utcStartHour += 24;
			utcStartDay--;
		}

		// The double modulo keeps the weekday index in 0 to 6 after a wrap, e.g. day -1 becomes 6
		// and day 7 becomes 0; tzOffset.Days is zero for offsets under a day.
		day1Str = Util.GetWeekString(((utcStartDay + tzOffset.Days)%7 + 7)%7) + " ";
		// Table times are whole hours, so the minute part comes only from the zone offset, showing
		// 00 when the offset is a whole number of hours.
		day1Str += utcStartHour.ToString() + ":" + (offsetMinutes != 0 ? offsetMinutes.ToString() : "00");

		utcEndHour += offsetHours;
		if (utcEndHour >= 24)
		{
			utcEndHour -= 24;
			utcEndDay++;
		}
		else if (utcEndHour < 0)
		{
			utcEndHour += 24;
			utcEndDay--;
		}

		day2Str = Util.GetWeekString(((utcEndDay + tzOffset.Days)%7 + 7)%7) + " ";
		day2Str += utcEndHour.ToString() + ":" + (offsetMinutes != 0 ? offsetMinutes.ToString() : "00");

		return string.Format(formatStr, day1Str, day2Str);
	}

	/// <summary>
	/// Sends the sign-up request with the player's guid and locks the screen until OnSignUpResponse
	/// unlocks it.
	/// </summary>
	void NetSignUp()
	{
		var package = new NetProto.msg_c2g_coc_kgvg_sign_up();
		package.guid = PlayerManager.GetInstance().Guid;
		NetController.Send(CMSG_COC_KGVG_SIGN_UP, package, true);
		LockCanvasManager.GetInstance().LockScreen();
	}
}
