/*
 * Popup for one family PVE checkpoint. Init fills in the name, level, progress lines for
 * prerequisite checkpoints and reward icons, and greys the attack button unless every prerequisite
 * is passed. While a fight cooldown runs, Update redraws the attack button text once per second
 * until the cooldown reaches zero. Scouting sets a detect-mode map entry and loads the
 * checkpoint's scene. Attacking either clears the cooldown, shows an alert, or opens squad
 * selection, whose DoAttack callback sends the begin-combat request and records the checkpoint.
 * Init must run before any click, since both handlers read the stored checkpoint.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using Common.Utils;
using Common.Base;

public class FamilyPveholdPanelShort : MonoBehaviour
{
	public Text mName;
	public Text mLevel;
	public Transform PreposePointParent;
	public Transform RewardParent;
	public GameObject mScoutBtn;
	public GameObject mAttactBtn;

	public Image AttactBtnImage;
	public Text AttackText;

	public GameObject Label0;

	/// <summary>
	/// Real time of the last cooldown redraw. Update compares it plus one second against the clock,
	/// so the text changes at most once per second.
	/// </summary>
	float mLastUpdateTime;

	FamilyPveCheckPoint mFamilyPveCheckPoint;

	private bool mPreposeCheckPointPassed;

	/// <summary>
	/// Set in Init when a cooldown is running. RefreshAttackText clears it once the cooldown
	/// reaches zero, which stops the per-second redraw.
	/// </summary>
	private bool mFightCDUpdate;

	/// <summary>
	/// Counts resource reward types whose amount, added to the player's current holding, would
	/// exceed that holding's maximum. Init increments it.
	/// </summary>
	int mOverproof;
	// Use this for initialization
	void Start ()
	{
		EventTriggerManager.SetClickHandler(mScoutBtn, OnScoutBtnClick);
		EventTriggerManager.SetClickHandler(mAttactBtn, OnAttactBtnClick);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Uses realtimeSinceStartup, so time scale has no effect. For example, after a redraw at
		// 10.0 the next one happens on the first frame past 11.0.
		if(mFightCDUpdate && Time.realtimeSinceStartup > mLastUpdateTime+1f )
		{
			mLastUpdateTime = Time.realtimeSinceStartup;
			RefreshAttackText();
		}
	}

	private void RefreshAttackText()
	{
		if(PlayerData.GetInstance().GetCurFightCDTime() > 0)
		{
			// The cast applies to the cooldown value before the multiply, so the product is a
			// ulong. A cooldown of 90 passes 90000.
			AttackText.text = Util.GetNeedTimeStr((ulong)PlayerData.GetInstance().GetCurFightCDTime()*1000);
		}
		else
		{
			// Ends the refresh loop and shows the localized text instead of a countdown.
			mFightCDUpdate = false;
			AttackText.text = Lang.GetUIString(13008);
		}
	}

	void OnDestroy()
	{
		// Clears the click handlers that Start registered.
		EventTriggerManager.SetClickHandler(mScoutBtn, null);
		EventTriggerManager.SetClickHandler(mAttactBtn, null);
	}

	void OnScoutBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData  eventData)
	{
		// The entry info is set before LoadScene. The scene name comes from this checkpoint's
		// "scene" column.
		MapDataManager.GetInstance().SetFamilyPVEEnterMapInfo(EnterMapModle.FAMILY_PVE_DETECT,
		            mFamilyPveCheckPoint.ID, false);

		GSceneManager.GetInstance().LoadScene(TableDataManager.GetInstance().family_pveguankaTable.GetString(
			mFamilyPveCheckPoint.ID, "scene"));

		Destroy(gameObject);
	}

	void OnAttactBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData  eventData)
	{
		// Clicks are ignored when a prerequisite is not passed, which matches the grey material
		// Init applies.
		if(mPreposeCheckPointPassed == false)
			return;

		int CdTime = PlayerData.GetInstance().GetCurFightCDTime();
		// Any nonzero cooldown sends the click to the clear-cooldown flow and closes the popup
		// without attacking.
		if( CdTime != 0)
		{
			PlayerData.GetInstance().OnClearFightCDClick();
			Destroy(gameObject);
			return;
		}
		else
		{
			// These alert cases return early and leave the popup open.
			if(mFamilyPveCheckPoint.IsUnderAttack)
			{
				MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217861), MessageAlertType.CENTRE);
				return;
			}

			if(mFamilyPveCheckPoint.IsPass)
			{
				MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217862), MessageAlertType.CENTRE);
				return;
			}
		}

		// The squad UI receives DoAttack as its callback, so the combat request is only sent once
		// a squad is confirmed there.
		MonoSceneSingleton<SquadUIBridge>.GetInstance().
			ShowSquad(SquadShowType.FAMILY_PVE,new Callback(DoAttack), null);

 		Destroy(gameObject);
	}

	/// <summary>
	/// Opens squad selection only when passed true. False leaves the popup open.
	/// </summary>
	void OnContinueCheck(bool tempb)
	{
		if(tempb == false)
			return;
		
		MonoSceneSingleton<SquadUIBridge>.GetInstance().
			ShowSquad(SquadShowType.FAMILY_PVE,new Callback(DoAttack), null);
		
		Destroy(gameObject);
	}

	void DoAttack()
	{
		// Sends the begin-combat request first, then stores the attacked checkpoint ID with
		// FamilyMapDataManager.
		NetDoAttackForFamilyPVE(mFamilyPveCheckPoint.ID);

		MonoSingleton<FamilyMapDataManager>.GetInstance().SetPVEAttackCheckPointID(mFamilyPveCheckPoint.ID);
	}

	public static void NetDoAttackForFamilyPVE(int checkpointID)
	{
		NetProto.msg_c2g_coc_combat_pve_begin send = new NetProto.msg_c2g_coc_combat_pve_begin();
		send.guid = PlayerManager.GetInstance().Guid;
		send.guanka_id = checkpointID;
		
		// The request carries the player's Guid and the checkpoint ID. The screen is locked right
		// after it is sent.
		NetController.Send<NetProto.msg_c2g_coc_combat_pve_begin>(12382, send, true);
		LockCanvasManager.GetInstance().LockScreen();
	}

	public void Init(FamilyPveCheckPoint info)
	{
		// RefreshAttackText only reads PlayerData, so it can run before the checkpoint is stored.
		// With no cooldown it shows the localized text at once and the flag stays false.
		if(PlayerData.GetInstance().GetCurFightCDTime() > 0)
			mFightCDUpdate = true;

		RefreshAttackText();
		mFamilyPveCheckPoint = info;

		mName.text = info.Name;
		mLevel.text = "Lv." + info.Level.ToString();

		// Counts the prerequisite lines actually created. If it stays zero, the label and
		// container are hidden.
		int PreposePointCount = 0;

		Label0.gameObject.SetActive(true);
		PreposePointParent.gameObject.SetActive(true);
		//instantiate prepose point
		var item = Util.LoadResource<GameObject>( "Prefab/Control/FamilyPVETipProgress" );
		for( int i = 0; i <info.LastCheckPointID.Length; i++)
		{
			// IDs of zero or less are empty slots and are skipped, the same rule
			// PreposeCheckPointPassed uses.
			if(info.LastCheckPointID[i] <= 0)
				continue;

			GameObject go = GameObject.Instantiate(item) as GameObject;
			Text txt = go.GetComponent<Text>();
			string ret = TableDataManager.GetInstance().
				family_pveguankaTable.GetString(info.LastCheckPointID[i], "familypveguanka_name");

			FamilyPveCheckPoint checkpointinfo = 
				FamilyPveManager.GetInstance().GetAllCheckpoint()[info.LastCheckPointID[i]];

			int progress = checkpointinfo.WinNum;
			int max = checkpointinfo.WinMaxNum;
			// Appends format placeholders to the table name. A name "A" with WinNum 2 and
			// WinMaxNum 3 becomes "A(2/3)" in red, and "A(3/3)" is shown in green.
			ret += "({0}/{1})";

			txt.text = string.Format(ret, progress, max);
			if(progress >= max)
				txt.color = Color.green;
			else
				txt.color = Color.red;
			
			// SetParent keeps world position by default, so local scale, rotation and position are
			// reset afterwards to sit cleanly in the layout.
			go.transform.SetParent(PreposePointParent);
			go.transform.localScale = Vector3.one;
			go.transform.localRotation = Quaternion.Euler(0, 0, 0);
			go.transform.localPosition = Vector3.zero; 

			PreposePointCount++;
		}

		if(PreposePointCount == 0)
		{
			PreposePointParent.gameObject.SetActive(false);
			Label0.gameObject.SetActive(false);
		}

		//create reward icon
		Common.Tools.Atlas domainsRes = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
		Common.Tools.Atlas domainsGoodsRes = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
		FamilyPVETipRewardItem RewardItemPrf = Util.LoadResource<FamilyPVETipRewardItem>( "Prefab/Control/FamilyPVETipRewardItem" );
		// ResTypes and ResNums are parallel arrays read with the same index.
		for( int i = 0; i <info.ResTypes.Length; i++)
		{
			if(info.ResTypes[i] <= 0)
				continue;

			FamilyPVETipRewardItem RewardItem = GameObject.Instantiate(RewardItemPrf) as FamilyPVETipRewardItem;
			// Resources pass -1 where goods pass a quality value read from the items table.
			RewardItem.Init(TableDataManager.GetInstance().resource.GetString(info.ResTypes[i], "icon_bg"), domainsRes, 
			                -1, info.ResNums[i]);
			RewardItem.transform.SetParent(RewardParent);
			RewardItem.transform.localScale = Vector3.one;
			RewardItem.transform.localRotation = Quaternion.Euler(0, 0, 0);
			RewardItem.transform.localPosition = Vector3.zero; 

			RewardItem.gameObject.AddComponent<GeneralTipController>().SetTips(
				TableDataManager.GetInstance().resource.GetString(info.ResTypes[i],"application"),
				TableDataManager.GetInstance().resource.GetString(info.ResTypes[i], "name"));

			// Example: a reward of 500 with 9800 held and a maximum of 10000 gives 10300, which is
			// over the cap, so the count goes up.
			if(info.ResNums[i] + PlayerManager.GetInstance().GetMoney((SourceType)info.ResTypes[i]) >
			   PlayerManager.GetInstance().GetMoneyMax((SourceType)info.ResTypes[i]))
			{
				mOverproof++;
			}
		}

		// Goods use the Goods atlas and the item's quality. GoodsID and GoodsNum are read in
		// parallel.
		for( int i = 0; i <info.GoodsID.Length; i++)
		{
			if(info.GoodsID[i] <= 0)
				continue;
			
			FamilyPVETipRewardItem RewardItem = GameObject.Instantiate(RewardItemPrf) as FamilyPVETipRewardItem;
			RewardItem.Init(TableDataManager.GetInstance().itemsTable.GetString(info.GoodsID[i], "icon"), 
			                domainsGoodsRes, 
			                TableDataManager.GetInstance().itemsTable.GetInt(info.GoodsID[i], "quality"), 
			                info.GoodsNum[i]);

			RewardItem.gameObject.AddComponent<GeneralTipController>().SetTips(
				TableDataManager.GetInstance().itemsTable.GetString(info.GoodsID[i],"remarks"),
				TableDataManager.GetInstance().itemsTable.GetString(info.GoodsID[i], "name"));

			RewardItem.transform.SetParent(RewardParent);
			RewardItem.transform.localScale = Vector3.one;
			RewardItem.transform.localRotation = Quaternion.Euler(0, 0, 0);
			RewardItem.transform.localPosition = Vector3.zero; 
		}

		// Family resources are looked up in their own table but drawn from the Currency atlas.
		// They get no cap check.
		for( int i = 0; i < info.FamilyResTypes.Length; i++)
		{
			if(info.FamilyResTypes[i] <= 0 )
				continue;

			FamilyPVETipRewardItem RewardItem = GameObject.Instantiate(RewardItemPrf) as FamilyPVETipRewardItem;
			RewardItem.Init(TableDataManager.GetInstance().family_resourceTable.GetString(info.FamilyResTypes[i], "icon_bg"), domainsRes, 
			                -1, info.FamilyResNums[i]);

			RewardItem.gameObject.AddComponent<GeneralTipController>().SetTips(
				TableDataManager.GetInstance().family_resourceTable.GetString(info.FamilyResTypes[i],"application"),
				TableDataManager.GetInstance().family_resourceTable.GetString(info.FamilyResTypes[i], "name"));

			RewardItem.transform.SetParent(RewardParent);
			RewardItem.transform.localScale = Vector3.one;
			RewardItem.transform.localRotation = Quaternion.Euler(0, 0, 0);
			RewardItem.transform.localPosition = Vector3.zero; 
		}


		// set can attack btn state
		mPreposeCheckPointPassed = Map_FamilyPvePoint.PreposeCheckPointPassed(info);
		if(mPreposeCheckPointPassed)
			AttactBtnImage.material = null;
		else
			AttactBtnImage.material = Resources.Load("Materials/ImageGray") as Material;

	}
}
