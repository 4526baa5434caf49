/*
 * Drives the family PVE battle panel: when opened it shows the stage name, difficulty stars, the
 * count of unpassed checkpoints, the score slider, progress text and one reward box per
 * non-negative reward score. Messenger events keep it current: point changes recount checkpoints,
 * score changes move the slider and restate the boxes, and score rewards show the granted items
 * and restate the boxes. Update rewrites the countdown once per second and loads the main scene
 * once when server time reaches the end time. A side arrow slides the detail panel in and out with
 * a tween.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common.Base;
using Common.Tools;
using DG.Tweening;
using NetProto;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class UIFamilyPveCanvas : UIPanel
{
	public GameObject mCloseBtn;

	public GameObject mHelpBtn;

	public GameObject mArrow;

	public Text mName;

	/// <summary>
	/// The first Diffculty entries are shown, the rest hidden.
	/// </summary>
	public AtlasImage[] xings;

	public Text mAttNum;

	public Text mTime;

	public Text mMyNum;

	public Slider mSlider;

	public RectTransform BoxParent;

	public RectTransform DetailInfoBackGround;

	public Text TextInBattlePmt;

	public GameObject mNotInBattle;

	private bool mDetailInfoPanelFold;

	/// <summary>
	/// Blocks arrow clicks until the running slide tween completes.
	/// </summary>
	private bool mDetailInfoPanelIsMoving;

	/// <summary>
	/// Unfolded x, captured in Start before any slide.
	/// </summary>
	private float mDetailInfoOriginalPosX;

	/// <summary>
	/// Real time of the last countdown refresh; limits text updates to one per second.
	/// </summary>
	private float mLastUpdateTime;

	/// <summary>
	/// Set when the end is reached so the main scene is loaded only once.
	/// </summary>
	private bool mCriticalLock;

	public Text TextFightProgress;

	/// <summary>
	/// Built by InitRewardBox in the order of the non-negative RewardIntegral entries; RefreshBox
	/// relies on that order.
	/// </summary>
	private List<FamilyRewardBox> mFamilyRewardBox = new List<FamilyRewardBox>();

	public ScoreRewards MRewardItem;

	private void Start()
	{
		EventTriggerManager.SetClickHandler(mArrow, OnArrowClick);
		mDetailInfoOriginalPosX = DetailInfoBackGround.localPosition.x;
	}

	private void Update()
	{
		if (Time.realtimeSinceStartup - mLastUpdateTime >= 1f)
		{
			mLastUpdateTime = Time.realtimeSinceStartup;
			// EndTime is scaled by 1000 to match the server time's unit; the remainder is clamped
			// at 0 because the values are unsigned and a negative difference would wrap.
			ulong num = ((Singleton<FamilyPveManager>.GetInstance().EndTime * 1000uL <= Singleton<ServerTimer>.GetInstance().GetServerTime()) ? 0uL : (Singleton<FamilyPveManager>.GetInstance().EndTime * 1000uL - Singleton<ServerTimer>.GetInstance().GetServerTime()));
			mTime.text = string.Format(Lang.GetUIString(18404), Util.GetNeedTimeStr(num));
		}
		// Checked every frame rather than inside the one-second throttle, so the scene change is
		// not delayed.
		if (Singleton<FamilyPveManager>.GetInstance().EndTime * 1000uL <= Singleton<ServerTimer>.GetInstance().GetServerTime() && !mCriticalLock)
		{
			mCriticalLock = true;
			Singleton<GSceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainSceneName);
		}
	}

	private void OnEnable()
	{
		// The close handler is bound on enable and unbound on disable; the arrow handler is bound
		// in Start and unbound in OnDestroy.
		EventTriggerManager.SetClickHandler(mCloseBtn, OnCloseBtnClick);
	}

	private void OnDisable()
	{
		EventTriggerManager.SetClickHandler(mCloseBtn, null);
	}

	private void OnArrowMoveEnd()
	{
		mDetailInfoPanelIsMoving = false;
	}

	private void OnCloseBtnClick(GameObject go, PointerEventData eventData)
	{
		Singleton<GSceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainSceneName);
	}

	private void OnArrowClick(GameObject go, PointerEventData eventData)
	{
		if (!mDetailInfoPanelIsMoving)
		{
			mDetailInfoPanelIsMoving = true;
			// Each click flips the fold state and rotates the arrow to point the other way.
			if (mDetailInfoPanelFold)
			{
				mDetailInfoPanelFold = false;
				DetailInfoBackGround.DOLocalMoveX(mDetailInfoOriginalPosX, 0.4f).OnComplete(OnArrowMoveEnd);
				mArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
			}
			else
			{
				mDetailInfoPanelFold = true;
				// Folding moves left by panel width minus arrow width: a 400-wide panel with a
				// 40-wide arrow ends 360 left of the original x.
				DetailInfoBackGround.DOLocalMoveX(mDetailInfoOriginalPosX - DetailInfoBackGround.rect.width + mArrow.GetComponent<RectTransform>().rect.width, 0.4f).OnComplete(OnArrowMoveEnd);
				mArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			}
		}
	}

	private void OnFamilyPVEPointChange(int xPos, int yPos)
	{
		mAttNum.text = string.Format(Lang.GetUIString(18403), CalculateCanAttackNum());
	}

	private void Awake()
	{
		Messenger.AddListener<int, int>("FAMILY_PVE_POINT_CHANGE", OnFamilyPVEPointChange);
		Messenger.AddListener("FAMILY_PVE_SCORE_CHANGE", OnFamilyPVEScoreChange);
		Messenger.AddListener<msg_g2c_coc_combat_score_reward>("FAMILY_PVE_SCORE_REWARD", OnFamilyPVEScoreReward);
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener<int, int>("FAMILY_PVE_POINT_CHANGE", OnFamilyPVEPointChange);
		Messenger.RemoveListener("FAMILY_PVE_SCORE_CHANGE", OnFamilyPVEScoreChange);
		Messenger.RemoveListener<msg_g2c_coc_combat_score_reward>("FAMILY_PVE_SCORE_REWARD", OnFamilyPVEScoreReward);
		EventTriggerManager.SetClickHandler(mArrow, null);
	}

	private void OnFamilyPVEScoreReward(msg_g2c_coc_combat_score_reward msg)
	{
		// The reward fields are merged into one queue for the shared get-items display.
		Queue<GetObj> dataQueue = UIHellper.GetDataQueue(msg.reward_item, msg.reward_res, msg.reward_hero, msg.reward_trap_totem, msg.reward_treasure);
		MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(dataQueue, null);
		RefreshBox();
	}

	private void OnFamilyPVEScoreChange()
	{
		FamilyPVEFightData pveFightNowData = Singleton<FamilyPveManager>.GetInstance().GetPveFightNowData();
		// The slider fraction is score over max, e.g. 300 of 1200 gives 0.25.
		mSlider.value = (float)Singleton<FamilyPveManager>.GetInstance().NowScore * 1f / (float)pveFightNowData.IntergralMax;
		RefreshBox();
	}

	private void RefreshBox()
	{
		FamilyPVEFightData pveFightNowData = Singleton<FamilyPveManager>.GetInstance().GetPveFightNowData();
		// dataIndex walks RewardIntegral alongside the boxes, skipping negative entries as
		// InitRewardBox did, so each box gets back the array index it was built with.
		int dataIndex = -1;
		for (int i = 0; i < mFamilyRewardBox.Count; i++)
		{
			dataIndex++;
			while (pveFightNowData.RewardIntegral[dataIndex] < 0)
			{
				dataIndex++;
			}
			FamilyRewardBoxState boxState = FamilyRewardBoxState.NONE;
			// Below the box's score it is disabled; otherwise it is claimed if its reward id is in
			// GetRewardID, else claimable.
			if (Singleton<FamilyPveManager>.GetInstance().NowScore < mFamilyRewardBox[i].GetScore())
			{
				boxState = FamilyRewardBoxState.DISABLE;
			}
			else
			{
				boxState = ((!Singleton<FamilyPveManager>.GetInstance().GetRewardID.Contains((uint)mFamilyRewardBox[i].GetRewardID())) ? FamilyRewardBoxState.CAN_RECEIVE : FamilyRewardBoxState.RECEIVE_END);
			}
			mFamilyRewardBox[i].Init(boxState, mFamilyRewardBox[i].GetScore(), mFamilyRewardBox[i].GetRewardID(), dataIndex, InitRewardInfo);
		}
	}

	protected override void OnOpenPanel()
	{
		base.OnOpenPanel();
		FamilyPVEFightData pveFightNowData = Singleton<FamilyPveManager>.GetInstance().GetPveFightNowData();
		mName.text = pveFightNowData.Name;
		mAttNum.text = string.Format(Lang.GetUIString(18403), CalculateCanAttackNum());
		for (int i = 0; i < xings.Length; i++)
		{
			if (i < pveFightNowData.Diffculty)
			{
				xings[i].gameObject.SetActive(true);
			}
			else
			{
				xings[i].gameObject.SetActive(false);
			}
		}
		InitRewardBox();
		// A battle_Flag of 0 shows the not-in-battle part with the own battle count beside the
		// shareconfig row 100198 value; any other value shows the in-battle prompt.
		if (Singleton<FamilyPveManager>.GetInstance().battle_Flag == 0)
		{
			mNotInBattle.gameObject.SetActive(true);
			TextInBattlePmt.gameObject.SetActive(false);
			mMyNum.text = string.Format(Lang.GetUIString(18410), Singleton<FamilyPveManager>.GetInstance().MyBattleNum.ToString(), Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100198, "value"));
		}
		else
		{
			mNotInBattle.gameObject.SetActive(false);
			TextInBattlePmt.gameObject.SetActive(true);
		}
	}

	private void InitRewardBox()
	{
		mFamilyRewardBox.Clear();
		FamilyRewardBox original = Util.LoadResource<FamilyRewardBox>("Prefab/Control/FamilyRewardBox");
		FamilyPVEFightData pveFightNowData = Singleton<FamilyPveManager>.GetInstance().GetPveFightNowData();
		for (int i = 0; i < pveFightNowData.RewardIntegral.Length; i++)
		{
			// Negative entries get no box.
			if (pveFightNowData.RewardIntegral[i] < 0)
			{
				continue;
			}
			FamilyRewardBox familyRewardBox = UnityEngine.Object.Instantiate(original);
			familyRewardBox.transform.SetParent(BoxParent);
			familyRewardBox.transform.localScale = Vector3.one;
			familyRewardBox.transform.localRotation = Quaternion.identity;
			// x is the score fraction minus 0.5 times the parent width, from the parent's local
			// origin: 300 of 1200 on a 400-wide parent gives (0.25 - 0.5) * 400 = -100.
			float x = ((float)pveFightNowData.RewardIntegral[i] * 1f / (float)pveFightNowData.IntergralMax - 0.5f) * BoxParent.rect.width;
			familyRewardBox.transform.localPosition = new Vector3(x, 0f, 0f);
			FamilyRewardBoxState familyRewardBoxState = FamilyRewardBoxState.NONE;
			if (Singleton<FamilyPveManager>.GetInstance().NowScore < pveFightNowData.RewardIntegral[i])
			{
				familyRewardBoxState = FamilyRewardBoxState.DISABLE;
			}
			else
			{
				familyRewardBoxState = ((!Singleton<FamilyPveManager>.GetInstance().GetRewardID.Contains((uint)pveFightNowData.RewardID[i])) ? FamilyRewardBoxState.CAN_RECEIVE : FamilyRewardBoxState.RECEIVE_END);
			}
			// i is the index into the full RewardIntegral and RewardID arrays, not into the box
			// list; boxes hand it back to InitRewardInfo.
			familyRewardBox.Init(familyRewardBoxState, pveFightNowData.RewardIntegral[i], pveFightNowData.RewardID[i], i, InitRewardInfo);
			mFamilyRewardBox.Add(familyRewardBox);
		}
		mSlider.value = (float)Singleton<FamilyPveManager>.GetInstance().NowScore * 1f / (float)pveFightNowData.IntergralMax;
		// Progress text reads as score slash max, e.g. "300/1200".
		TextFightProgress.text = Singleton<FamilyPveManager>.GetInstance().NowScore + "/" + pveFightNowData.IntergralMax;
	}

	/// <summary>
	/// Box callback: a click shows MRewardItem for the tier at pIndex with its world x set to
	/// pPosX; otherwise it is hidden.
	/// </summary>
	private void InitRewardInfo(int pIndex, int pPosX, bool ifClick)
	{
		if (ifClick)
		{
			MRewardItem.gameObject.SetActive(true);
			FamilyPVEFightData pveFightNowData = Singleton<FamilyPveManager>.GetInstance().GetPveFightNowData();
			MRewardItem.Init(pveFightNowData.RewardIntegral[pIndex], pveFightNowData.RewardID[pIndex]);
			Vector3 position = MRewardItem.transform.position;
			position.x = pPosX;
			MRewardItem.transform.position = position;
		}
		else
		{
			MRewardItem.gameObject.SetActive(false);
		}
	}

	private int CalculateCanAttackNum()
	{
		int num = 0;
		// Counts checkpoints whose IsPass is false; the dictionary keys are ignored.
		Dictionary<int, FamilyPveCheckPoint>.Enumerator enumerator = Singleton<FamilyPveManager>.GetInstance().GetAllCheckpoint().GetEnumerator();
		while (enumerator.MoveNext())
		{
			if (!enumerator.Current.Value.IsPass)
			{
				num++;
			}
		}
		return num;
	}
}
