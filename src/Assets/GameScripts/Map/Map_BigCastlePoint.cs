/*
 * Drives one resource castle marker on the big map through three states set by Init: LOCK shows
 * the name and attack progress, CAN_ATTACK shows the chapter name with an attack effect, and
 * PRODUCING shows a resource bubble once estimated output is above zero. Update rechecks a hidden
 * bubble every 15 seconds and shakes a visible one every 5 seconds through three chained tweens.
 * Tapping a bubble that is not full sends a collect request and locks the screen until
 * CollectMyResource(msg) handles the reply. That reply and the ONE_KEY_COLLECT_RESOURCE broadcast
 * both compare current money with post-collect amounts to choose between a fly-to-HUD effect and
 * the full bubble.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Common.Tools;
using Common.Base;
using DG.Tweening;
using NetProto;

public class Map_BigCastlePoint : MonoBehaviour
{
	/// <summary>
	/// Seconds between checks of whether a hidden bubble should appear, measured with Time.time.
	/// </summary>
	private int mPopTipRefreshInterval = 15;

	public AtlasImage PointIcon;
	public AtlasImage TipBackground;
	
	public AtlasImage ResourceIconBackground;
	public AtlasImage ResourceIcon;

	private NetProto.msg_BossPoint BossPoint;

	public UnityEngine.UI.Text Name;
	
	public GameObject CanClickArea;
	
	public GameObject SpeedDownArrow;
	
	public UnityEngine.UI.Text BossPointProgress;
	
	public GameObject CanAttackEffect;
	
	/// <summary>
	/// Shown as the numerator of the LOCK progress text.
	/// </summary>
	private int mCurCanAttackIndex;
	
	/// <summary>
	/// Key into exploreTable for the resource point, boss point list and lock-state lookups.
	/// </summary>
	private int mCloudID;
	private int mMapID;
	private ResourcePointState mCurState;
	/// <summary>
	/// Starts as the pos passed to Init and is replaced by the boss point position when a boss
	/// point is given; used for placement, the tip panel and the collect request.
	/// </summary>
	private int mPosition;
	private int mBossPointID;

	/// <summary>
	/// Loaded only when the map entry at the position is a RESOURCE point; while null,
	/// CheckShowPopTip returns false and no bubble appears.
	/// </summary>
	private NetProto.msg_ResPoint mResPointInfo = null;
	
	/// <summary>
	/// Read only when Init runs in PRODUCING with resource info; it also indexes the money lists.
	/// </summary>
	private SourceType mProduceResourceType; // 制作气泡框用
	
	private float mPopTipLastRefreshTime = 0.0f;

	/// <summary>
	/// Rest X captured in Awake; every shake is computed from it, so repeated shakes end where they
	/// started and do not drift.
	/// </summary>
	private float mResourceIconOriginalXPos = 0.0f;
	
	private float mResourceIconLastMoveTime = 0.0f;
	
	private float mResourceIconMoveInterval = 5;
	
	private int mResourceIconMoveOffset = 15;

	/// <summary>
	/// One shake lasts 0.12 + 0.24 + 0.12 = 0.48 seconds: left by the offset, across to the right,
	/// back to rest.
	/// </summary>
	private float mResourceIconMoveHalfTime = 0.12f;
	
	/// <summary>
	/// Player money per resource after the latest collect, indexed by (int)SourceType;
	/// ShowAnimation reads the amount for the animated type.
	/// </summary>
	private List<uint> mResourceNumAfterOneKeyCollect = new List<uint>();

	private void Awake()
	{
		if (ResourceIcon != null)
		{
			mResourceIconOriginalXPos = ResourceIcon.gameObject.transform.localPosition.x;
		}
	}
	
	private void Start()
	{
		Messenger.AddListener<List<uint>>("ONE_KEY_COLLECT_RESOURCE", OnOneKeyCollectResource);
		Messenger.AddListener("ON_PLAYER_DATA_CHANGE", OnPlayerDataChange);
		EventTriggerManager.SetClickHandler(CanClickArea, OnClick);
	}
	
	private void Update()
	{
		// Runs only while producing with the bubble hidden; once shown, the bubble stays up until
		// a collect hides it.
		if (mCurState == ResourcePointState.PRODUCING && ResourceIconBackground.gameObject.activeSelf == false)
		{
		    if (Time.time - mPopTipLastRefreshTime > mPopTipRefreshInterval)
		    {
		    	if (CheckShowPopTip())
		    	{
		    	    ResourceIcon.spriteName = UIHellper.GetSpriteNameDependOnSource((int)mProduceResourceType);
		    	    RefreshPopTipBackground();
		    	    ResourceIconBackground.gameObject.SetActive(true);
		    	}

		        // The stamp moves even when the check fails, so a negative result waits a full
		        // interval before retrying.
		        mPopTipLastRefreshTime = Time.time;
		    }
		}

		if (ResourceIconBackground != null && ResourceIconBackground.gameObject.activeSelf == true)
		{
			if (Time.time - mResourceIconLastMoveTime > mResourceIconMoveInterval)
			{
				mResourceIconLastMoveTime = Time.time;
				ResourceIconMove();
			}
		}
	}
	
	private void OnDestroy()
	{
		Messenger.RemoveListener<List<uint>>("ONE_KEY_COLLECT_RESOURCE", OnOneKeyCollectResource);
		Messenger.RemoveListener("ON_PLAYER_DATA_CHANGE", OnPlayerDataChange);
		EventTriggerManager.SetClickHandler(CanClickArea, null);
	}

	private void ResourceIconMove()
	{
		if (ResourceIcon == null)
		{
			return;
		}
		
		if (ResourceIconBackground != null && ResourceIconBackground.gameObject.activeSelf == false)
		{
			return;
		}

		ResourceIconMove1();
	}

	/// <summary>
	/// Each step starts the next in OnComplete, so only ResourceIconMove needs to be called.
	/// </summary>
	private void ResourceIconMove1()
	{
		ResourceIcon.gameObject.transform.DOLocalMoveX(mResourceIconOriginalXPos - mResourceIconMoveOffset, mResourceIconMoveHalfTime).SetEase(DG.Tweening.Ease.Linear).OnComplete(ResourceIconMove2);
	}

	private void ResourceIconMove2()
	{
		ResourceIcon.gameObject.transform.DOLocalMoveX(mResourceIconOriginalXPos + mResourceIconMoveOffset, 2*mResourceIconMoveHalfTime).SetEase(DG.Tweening.Ease.Linear).OnComplete(ResourceIconMove3);
	}

	private void ResourceIconMove3()
	{
		ResourceIcon.gameObject.transform.DOLocalMoveX(mResourceIconOriginalXPos, mResourceIconMoveHalfTime).SetEase(DG.Tweening.Ease.Linear);
	}

	private void RefreshPopTipBackground()
	{
		if (mCurState != ResourcePointState.PRODUCING || ResourceIconBackground == null)
		{
			return;
		}
		
		// d_zyd marks room below the cap and d_zyd02 a full store; OnClick treats d_zyd02 as not
		// collectible.
		if (PlayerManager.GetInstance().GetMoney(mProduceResourceType) < PlayerManager.GetInstance().GetMoneyMax(mProduceResourceType))
		{
			SetPopTipBackground("d_zyd");
		}
		else
		{
			SetPopTipBackground("d_zyd02");
		}
	}
	
	private void OnPlayerDataChange()
	{
		RefreshPopTipBackground();
	}

	/// <summary>
	/// A rise in the produced resource between current money and the post-collect list means this
	/// point paid out.
	/// </summary>
	private void OnOneKeyCollectResource(List<uint> playerMoneyAfterCollect)
	{
		if (ResourceIconBackground == null || ResourceIconBackground.gameObject.activeSelf == false)
		{
			return;
		}

		mResourceNumAfterOneKeyCollect = playerMoneyAfterCollect;

		// With 100 held and 160 in the list, the effect flies and the bubble hides; with no rise
		// and money at the cap, the bubble turns full.
		if (PlayerManager.GetInstance().GetMoney(mProduceResourceType) < mResourceNumAfterOneKeyCollect[(int)mProduceResourceType])
		{
			ShowAnimation(mProduceResourceType);
			ResourceIconBackground.gameObject.SetActive(false);
		}
		else if (PlayerManager.GetInstance().GetMoney(mProduceResourceType) == PlayerManager.GetInstance().GetMoneyMax(mProduceResourceType))
		{
			SetPopTipBackground("d_zyd02");
		}
	}

	private void SetPopTipBackground(string spriteName)
	{
		ResourceIconBackground.spriteName = spriteName;
	}
	private void OnMoveComplete(GameObject effect)
	{
		GameObject.Destroy(effect);
	}

	/// <summary>
	/// Spawns the resource's collect effect at this marker's UI position, flies it to the matching
	/// HUD target over one second and destroys it on arrival.
	/// </summary>
	private void ShowAnimation(SourceType type)
	{
        Vector2 position = Util.GetUIPosition(this.transform.position, null);

        string effectURL = string.Empty;
        Vector3 targetPos = Vector3.zero;

        switch (type)
        {
            case SourceType.Gold:
                effectURL = "Prefab/UIEffect/effects_ui_getgold";
                targetPos = UIMap.GetInstance().EffectTargetForGold.GetComponent<RectTransform>().position;
                break;
            case SourceType.Wood:
                effectURL = "Prefab/UIEffect/effects_ui_getwood";
                targetPos = UIMap.GetInstance().EffectTargetForWood.GetComponent<RectTransform>().position;
                break;
            case SourceType.Stone:
                effectURL = "Prefab/UIEffect/effects_ui_getstone";
                targetPos = UIMap.GetInstance().EffectTargetForStone.GetComponent<RectTransform>().position;
                break;
            case SourceType.Obsidian:
                effectURL = "Prefab/UIEffect/effects_ui_getmonster_crystal";
                targetPos = UIMap.GetInstance().EffectTargetForMonsterCrystal.GetComponent<RectTransform>().position;
                break;
        }
		
        GameObject effect = GameObject.Instantiate(ResourceLoader.LoadResource<GameObject>(effectURL, null), Vector3.zero, Quaternion.identity) as GameObject;
		// The effect takes its amount from mResourceNumAfterOneKeyCollect, so that list must be
		// assigned before this call.
		effect.GetComponent<ResourceCollectEffect>().Init(type, mResourceNumAfterOneKeyCollect[(int)type]);
        EffectCanvasController.GetInstance().AddEffect(effect.GetComponent<RectTransform>(), position);

        Vector3 resPosition = Util.GetUIPosition(targetPos, UICamera.GetInstance().GetCamera());
        Tweener tweener = effect.GetComponent<RectTransform>().DOLocalMove(resPosition, 1);
        tweener.SetAutoKill(true);
        tweener.OnComplete(() =>
        {
            this.OnMoveComplete(effect);
        });
        tweener.Play();
	}

	public void OnClick(GameObject obj, PointerEventData eventData)
	{
		if (MapCameraController.IsDraggedInCurClick)
		{
			return;
		}

		// Attack-ready points take no action on tap here.
		if (mCurState == ResourcePointState.CAN_ATTACK)
		{
			return;
		}

		if (mCurState == ResourcePointState.PRODUCING)
		{
			// Collects only when the bubble is visible and not full; otherwise opens the holding
			// tip for this position.
			if (ResourceIconBackground.gameObject.activeSelf == true && ResourceIconBackground.spriteName != "d_zyd02")
			{
				CollectMyResource();
			}
			else
			{
				GameObject StrongholdPanelGo = null;
				StrongholdPanelGo = (GameObject)GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/BigCastleTip"));
				StrongholdPanelGo.GetComponent<HoldedBigCastlePointTip>().Init(mPosition);
				if (StrongholdPanelGo != null)
				{
					float rectWidth = StrongholdPanelGo.GetComponent<RectTransform>().rect.width;
					float rectHeight = StrongholdPanelGo.GetComponent<RectTransform>().rect.height;
					float parentRectWidth = this.gameObject.GetComponent<RectTransform>().rect.width;
					float parentRectHeight = this.gameObject.GetComponent<RectTransform>().rect.height;
					Util.SetStrongholdPos(StrongholdPanelGo, Camera.main.WorldToViewportPoint(this.gameObject.transform.position), rectWidth, 
						rectHeight, parentRectWidth, parentRectHeight, UIMap.GetInstance().transform, BigMap.mExpandFactor);
				}
			}
		}
		else if (mCurState == ResourcePointState.LOCK)
		{
            // Follows explore to resource point to resource building to find what the locked point
            // would produce.
            int resPointID = TableDataManager.GetInstance().exploreTable.GetInt(mCloudID, "resourcepoint");
            int resourceBuildingID = TableDataManager.GetInstance().resourcepointTable.GetInt(resPointID, "resourcebuildingid");
			SourceType type = (SourceType)TableDataManager.GetInstance().resourseBuildingTable.GetInt(resourceBuildingID, "producetype");
			Messenger.Broadcast<Vector3, SourceType>("CLICK_RESOURCE_POINT_WHEN_LOCK_STATE", this.gameObject.transform.position, type);
		}
	}
	
	public void Init(ResourcePointState state, int cloudID, int pos, int curCanAttackIndex, msg_BossPoint tempBP = null)
	{
		mCloudID = cloudID;
		mCurState = state;
		mPosition = pos;
		mCurCanAttackIndex = curCanAttackIndex;

		// The produce type is read only in PRODUCING, so other states leave it at its default.
		if (MapDataManager.GetInstance().GetMapPointCollect().ContainsKey(mPosition) &&
		    MapDataManager.GetInstance().GetMapPointCollect()[mPosition].PointType == BigMapPointType.RESOURCE)
		{
			mResPointInfo = MapDataManager.GetInstance().GetMapPointCollect()[mPosition].ResPointInfo; 

			if (mCurState == ResourcePointState.PRODUCING)
			{
			    mProduceResourceType = (SourceType)TableDataManager.GetInstance().resourseBuildingTable.GetInt((int)mResPointInfo.dataid, "producetype");
			}
		}
		
		// Runs after the resource lookup, so that lookup used the passed pos; the map id comes
		// from the boss point's chapterid.
		if (tempBP != null)
		{
		    BossPoint = tempBP;
		    mMapID = TableDataManager.GetInstance().bosspointTable.GetInt((int)BossPoint.boss_id, "chapterid");
		    mPosition = Util.MakeBossPointPos((int)BossPoint.boss_id);
		}

		// The last entry of the bosspoint list supplies the icon; an empty list makes the index -1
		// and throws.
		int[] bossPointDatas = TableDataManager.GetInstance().exploreTable.GetIntArray(cloudID, "bosspoint");
		mBossPointID = bossPointDatas[bossPointDatas.Length - 1];
		
		InitPointInfo();
		
		Util.SetMapPointPos(this.gameObject, mPosition, 0);
	}
		
	private void InitPointInfo()
	{
		int resPointID = 0;
			switch (mCurState)
			{
			case ResourcePointState.LOCK:
                resPointID = TableDataManager.GetInstance().exploreTable.GetInt(mCloudID, "resourcepoint");
                Name.text = TableDataManager.GetInstance().resourcepointTable.GetString(resPointID, "name");
				TipBackground.spriteName = "d_wkq6";

				// Counts the list minus its last entry, the one taken as mBossPointID: four
				// entries and index 1 give "1/3".
				int length = TableDataManager.GetInstance().exploreTable.GetIntArray(mCloudID, "bosspoint").Length;
				BossPointProgress.text = mCurCanAttackIndex.ToString() + "/" + (length - 1).ToString();

				break;
			case ResourcePointState.CAN_ATTACK:
				Name.text = TableDataManager.GetInstance().mapidTable.GetString(mMapID, "name");
				TipBackground.spriteName = "d_pvp";

				CanAttackEffect.SetActive(true);
				break;
			case ResourcePointState.PRODUCING:
                resPointID = TableDataManager.GetInstance().exploreTable.GetInt(mCloudID, "resourcepoint");
                Name.text = TableDataManager.GetInstance().resourcepointTable.GetString(resPointID, "name");

			    if (CheckShowPopTip())
			    {
			    	ResourceIcon.spriteName = UIHellper.GetSpriteNameDependOnSource((int)mProduceResourceType);
			        RefreshPopTipBackground();
			        ResourceIconBackground.gameObject.SetActive(true);
			    }
			    else
			    {
			        ResourceIconBackground.gameObject.SetActive(false);
			    }
			    mPopTipLastRefreshTime = Time.time;

				SpeedDownArrow.SetActive(false);
				break;
			}
			// The icon is set the same way in every state.
			PointIcon.spriteName = TableDataManager.GetInstance().bosspointTable.GetString(mBossPointID, "pointimag");
	}

	private bool CheckShowPopTip()
	{
		if (mResPointInfo == null)
		{
			return false;
		}

		ulong lastTime = MapDataManager.GetInstance().GetResPointLastSettlementTime((int)mResPointInfo.boss_id);
		ulong curTime = ServerTimer.GetInstance().GetServerTime();
		
		// The ulong subtraction below would wrap if the server time were behind the settlement
		// time, so that case counts as nothing produced.
		if (curTime < lastTime)
		{
			return false;
		}
		else
		{
			// Elapsed milliseconds become hours, times speed, plus stored production, truncated:
			// 30 minutes at speed 4 with no stored production gives 2 and shows the bubble, while
			// 10 minutes gives 0.67, truncated to 0, and keeps it hidden.
			return (int)(((float)(curTime - lastTime) * 1f / 1000f / 3600f * (float)mResPointInfo.speed) + (float)mResPointInfo.production) > 0;
		}
	}

	private void CollectMyResource()
	{
		// Sends the player guid with mPosition as boss_id, then locks the screen until the reply
		// handler unlocks it.
		msg_c2g_map_res_collect Msg = new msg_c2g_map_res_collect();
		Msg.guid = PlayerManager.GetInstance().Guid;
		Msg.boss_id = (uint)mPosition;
		NetController.Send(10624, Msg, true);

		LockCanvasManager.GetInstance().LockScreen();
	}

	/// <summary>
	/// Handles the collect reply; only result 0 changes money-related state.
	/// </summary>
	public void CollectMyResource(msg_g2c_map_res_collect msg)
	{
		if ((int)(msg.result) == 0)
		{
			// A gain shows as msg.money exceeding current money: 100 held and 160 returned means
			// 60 is deducted from the point's stored production below.
			if (PlayerManager.GetInstance().GetMoney(mProduceResourceType) < msg.money[(int)mProduceResourceType])
			{
				mResourceNumAfterOneKeyCollect = msg.money;
                ShowAnimation(mProduceResourceType);
				ResourceIconBackground.gameObject.SetActive(false);

				MapDataManager.GetInstance().ReduceResPointCurProduce((int)msg.boss_id, (uint)(msg.money[(int)mProduceResourceType] - PlayerManager.GetInstance().GetMoney(mProduceResourceType)));
				// Resetting the settlement time makes CheckShowPopTip measure output from this
				// collect.
				MapDataManager.GetInstance().SetResPointLastSettlementTime((int)msg.boss_id, ServerTimer.GetInstance().GetServerTime());
			}
			else if (PlayerManager.GetInstance().GetMoney(mProduceResourceType) == PlayerManager.GetInstance().GetMoneyMax(mProduceResourceType))
			{
				SetPopTipBackground("d_zyd02");
			}
		}

		// Unlocking, time sync and the sound run for every reply, failures included.
		LockCanvasManager.GetInstance().UnlockScreen();
		
		ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
		
		AudioPlayer.GetInstance().PlayAudio("snd_main_get");
	}
}
