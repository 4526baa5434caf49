/*
 * Shows one activity marker on the big map, configured from a boss point record passed to Init and
 * kept in step with game state through Messenger broadcasts. InitInfoPanel reads the marker's type
 * and icon from the boss point table, discards the effect objects that type does not use, sets the
 * label and attaches a guide hook for the PVE and FEN_ZU_SAI types. For FEN_ZU_SAI, Update calls
 * RefreshNameText about once a second, which shows either the point's name while a configured UTC
 * hour window is open or a countdown to its next opening. Listeners are added in Awake and removed
 * in OnDestroy, and a tap broadcasts SHOW_ACTIVITY_PANEL with the type.
 */
using System;
using Common.Base;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Tools;

public class Map_ActPoint : MonoBehaviour {

	/// <summary>
	/// Boss point record supplied by Init; every table lookup and the MAP_POINT_PUSH handler key on
	/// its boss_id, so Init must run before any of them.
	/// </summary>
	private BigMapPoint mActPoint;
	public AtlasImage mIcon;
	public AtlasImage mIcon1;
	public Text mName;

	/// <summary>
	/// Overwritten from the pointtype column in InitInfoPanel; the handlers and RefreshNameText
	/// branch on it.
	/// </summary>
	public ActPointTypt type;

	public GameObject EffectForFenZuSai;
	public GameObject EffectForPVE;
	public GameObject EffectForCanFenZuSaiAward;
	
	/// <summary>
	/// Realtime stamp of the last label refresh, used by Update to throttle RefreshNameText to
	/// roughly once per second.
	/// </summary>
	private float mLaseRefreshTime = 0.0f;
	
	private void Awake()
	{
		Messenger.AddListener<int>("MAP_POINT_PUSH", OnMapPointPush);
		Messenger.AddListener("REFRESH_ACT_POINT", OnRefreshPoint);
		Messenger.AddListener("POWER_VALUE_CHANGE", OnPowerValueChange);
		Messenger.AddListener("AWARD_STATE_CHANGE", OnAwardStateChange);
		Messenger.AddListener("REMAIN_PVE_ATTACK_COUNT_CHANGE", OnRemainPVEAttackCountChange);
		EventTriggerManager.SetClickHandler(gameObject, OnClick);
	}
	
	private void Update()
	{
		// realtimeSinceStartup ignores Time.timeScale, so the countdown keeps ticking when game
		// time is scaled or paused.
		if (Time.realtimeSinceStartup - mLaseRefreshTime > 1.0f)
		{
			mLaseRefreshTime = Time.realtimeSinceStartup;
			RefreshNameText();
		}
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener<int>("MAP_POINT_PUSH", OnMapPointPush);
		Messenger.RemoveListener("REFRESH_ACT_POINT", OnRefreshPoint);
		Messenger.RemoveListener("POWER_VALUE_CHANGE", OnPowerValueChange);
		Messenger.RemoveListener("AWARD_STATE_CHANGE", OnAwardStateChange);
		Messenger.RemoveListener("REMAIN_PVE_ATTACK_COUNT_CHANGE", OnRemainPVEAttackCountChange);
		EventTriggerManager.SetClickHandler(gameObject, null);
	}

	private void OnMapPointPush(int pointID)
	{
		// Every marker hears this broadcast; only the one whose boss_id matches removes itself.
		if (pointID != (int)mActPoint.ActPoint.boss_id)
		{
			return;
		}

		GameObject.Destroy(gameObject);
	}

	private void OnRefreshPoint()
	{
		InitInfoPanel();
	}

	/// <summary>
	/// Splits a second count into hours, minutes and seconds and drops leading zero units: 3725
	/// gives "1h2m5s", 125 gives "2m5s", 59 gives "59s".
	/// </summary>
	private void SetNameText(int totalSeconds)
	{
		int h = totalSeconds / 3600;
		int m = (totalSeconds - h * 3600) / 60;
		int s = totalSeconds - h * 3600 - m * 60;
		
		if (h > 0)
		{
			mName.text = h.ToString() + "h" + m.ToString() + "m" + s.ToString() + "s";
		}
		else if (m > 0)
		{
			mName.text = m.ToString() + "m" + s.ToString() + "s";
		}
		else
		{
			mName.text = s.ToString() + "s";
		}
	}

	private void RefreshNameText()
	{
		if (type != ActPointTypt.FEN_ZU_SAI)
		{
			return;
		}
		
		DateTime utc = Util.GetUTCFromServerTimeStamps((long)(ServerTimer.GetInstance().GetServerTime()));
		
		// The entry holds two UTC hours as "begin|end"; a missing separator or non-numeric text
		// makes the indexing or int.Parse throw.
		string timelimit = TableDataManager.GetInstance().shareconfigTable.GetString(100117, "value");
		string[] timelimit1 = timelimit.Split(new char[]{'|'});
		int beginHour = int.Parse(timelimit1[0]);
		int endHour = int.Parse(timelimit1[1]);
		
		// With begin below end the window lies inside one day; otherwise it wraps past midnight,
		// and equal hours count as always open because hour < end or hour >= begin then holds for
		// every hour.
		if (beginHour < endHour)
		{
			if (utc.Hour >= beginHour && utc.Hour < endHour)
			{
				// The IsOpen guard makes the switch to the open look happen once rather than on
				// every tick; these branches never set it back to false.
				if (!PvpGroupManager.GetInstance().IsOpen)
				{
					PvpGroupManager.GetInstance().IsOpen = true;
				
			
					mIcon1.spriteName = "d_pvp";
			
					mName.text = TableDataManager.GetInstance().bosspointTable.GetString((int)mActPoint.ActPoint.boss_id, "name");

					if (PvpGroupManager.GetInstance().GetPower() > 0)
					{
						EffectForFenZuSai.SetActive(true);
					}
				}
			}
			else if (utc.Hour < beginHour)
			{
				// Before today's window: count down to beginHour:00 today.
				DateTime curDTime = new DateTime(utc.Year, utc.Month, utc.Day, utc.Hour, utc.Minute, utc.Second, utc.Millisecond);
				DateTime dayBeginTime = new DateTime(utc.Year, utc.Month, utc.Day, beginHour, 0, 0, 0);	
			
				TimeSpan span = dayBeginTime - curDTime;
				int remainSeconds = (int)(span.TotalSeconds);
			
				SetNameText(remainSeconds);
			
				// Falls back to the closed icon only if the open one is showing.
				if (mIcon1.spriteName == "d_pvp")
				{
					mIcon1.spriteName = "d_pvp01";
				}
			}
			else
			{
				DateTime curDTime = new DateTime(utc.Year, utc.Month, utc.Day, utc.Hour, utc.Minute, utc.Second, utc.Millisecond);
				DateTime dayEndTime = new DateTime(utc.Year, utc.Month, utc.Day, 23, 59, 59, 0);
				
				TimeSpan span = dayEndTime - curDTime;
				// After today's window: seconds to 23:59:59, plus one to reach midnight, plus
				// beginHour hours of tomorrow; with a 20|22 window at 23:30:00 that is 1799 + 1 +
				// 72000 = 73800, shown as "20h30m0s".
				int remainSeconds = (int)(span.TotalSeconds) + 1 + 3600 * beginHour;
			
				SetNameText(remainSeconds);

				if (mIcon1.spriteName == "d_pvp")
				{
					mIcon1.spriteName = "d_pvp01";
				}
			}
		}
		else
		{
			if (utc.Hour < endHour || utc.Hour >= beginHour)
			{
				if (!PvpGroupManager.GetInstance().IsOpen)
				{
					PvpGroupManager.GetInstance().IsOpen = true;
					
				
					mIcon1.spriteName = "d_pvp";
					
					mName.text = TableDataManager.GetInstance().bosspointTable.GetString((int)mActPoint.ActPoint.boss_id, "name");

					if (PvpGroupManager.GetInstance().GetPower() > 0)
					{
						EffectForFenZuSai.SetActive(true);
					}
				}
			}
			else
			{
				// Outside a wrapped window the hour lies between end and begin, so the next
				// opening is today at beginHour.
				DateTime curDTime = new DateTime(utc.Year, utc.Month, utc.Day, utc.Hour, utc.Minute, utc.Second, utc.Millisecond);
				DateTime dayBeginTime = new DateTime(utc.Year, utc.Month, utc.Day, beginHour, 0, 0, 0);	
				
				
				int remainSeconds = (int)((dayBeginTime - curDTime).TotalSeconds);
				
				SetNameText(remainSeconds);
			
				if (mIcon1.spriteName == "d_pvp")
				{
					mIcon1.spriteName = "d_pvp01";
				}
			}
		}


	} 

	private void OnRemainPVEAttackCountChange()
	{
		if (type == ActPointTypt.PVE)
		{
			// The PVE effect is shown while attacks remain; this handler never hides it.
			if (PveActivityManager.GetInstance().GetAttNum() > 0)
			{
				EffectForPVE.SetActive(true);
			}
		}
	}

	private void OnAwardStateChange()
	{
		if (type == ActPointTypt.FEN_ZU_SAI)
		{
			// The award effect mirrors IsGetBox, visible only when it equals 1.
			if (PvpGroupManager.GetInstance().IsGetBox == 1)
			{
				EffectForCanFenZuSaiAward.SetActive(true);
			}
			else
			{
				EffectForCanFenZuSaiAward.SetActive(false);
			}
		}
	}
	
	private void OnPowerValueChange()
	{
		if (type == ActPointTypt.FEN_ZU_SAI)
		{
			// Needs both the window open and positive power; like the other handlers it only
			// switches the effect on.
			if (PvpGroupManager.GetInstance().IsOpen && PvpGroupManager.GetInstance().GetPower() > 0)
			{
				EffectForFenZuSai.SetActive(true);
			}
		}
	}
	
	public void Init(BigMapPoint actPoint)
	{
		mActPoint = actPoint;
		SetMapID();
		InitInfoPanel();
	}

	/// <summary>
	/// Reruns the same setup as Init against the record already stored.
	/// </summary>
	public void ReSetPointPanelInfo()
	{
		SetMapID();
		InitInfoPanel();
	}
	
	private void SetMapID()
	{
	}
	


	private void InitInfoPanel()
	{
		mIcon.spriteName = TableDataManager.GetInstance().bosspointTable.GetString((int)mActPoint.ActPoint.boss_id, "pointimag");

		type = (ActPointTypt)TableDataManager.GetInstance().bosspointTable.GetInt((int)mActPoint.ActPoint.boss_id, "pointtype");

		
		
		// Effects the type does not use are destroyed, so afterwards those fields point at
		// destroyed objects and the handlers rely on their type checks to avoid touching them.
		if (type != ActPointTypt.PVE)
		{
			UnityEngine.Object.Destroy(EffectForPVE);
		}

		if (type != ActPointTypt.FEN_ZU_SAI)
		{
			UnityEngine.Object.Destroy(EffectForFenZuSai);
			UnityEngine.Object.Destroy(EffectForCanFenZuSaiAward);
		}

		// This type is hidden entirely, though the steps below still run for it.
		if (type == ActPointTypt.FANG_SHOU_ZHAN)
		{
			gameObject.SetActive(false);
		}
		
		if (type == ActPointTypt.SHUA_KA)
		{
			mIcon1.spriteName = "d_sk";
			
			mName.text = TableDataManager.GetInstance().bosspointTable.GetString((int)mActPoint.ActPoint.boss_id, "name");
		}
		else if (type == ActPointTypt.FEN_ZU_SAI)
		{
			if (PvpGroupManager.GetInstance().IsOpen)
			{
				mIcon1.spriteName = "d_pvp";
			
				mName.text = TableDataManager.GetInstance().bosspointTable.GetString((int)mActPoint.ActPoint.boss_id, "name");
			}
			else
			{
				mIcon1.spriteName = "d_pvp01";
				// While closed, the label gets its countdown at once instead of waiting for the
				// first Update tick.
				RefreshNameText();
			}
		}
		else
		{
			mIcon1.spriteName = "d_pvp";
			
			mName.text = TableDataManager.GetInstance().bosspointTable.GetString((int)mActPoint.ActPoint.boss_id, "name");
		}
		
		Util.SetMapPointPos(this.gameObject, (int)mActPoint.ActPoint.boss_id, 0);

		if (type == ActPointTypt.PVE)
		{
			// Fetches or adds the guide agent, then reads it back so the same instance is
			// configured, binding it to step 2 of PVEFignt as a MapUI object.
			GuideAgentController guideAgentController = GetComponent<GuideAgentController>();
			if (guideAgentController == null)
			this.gameObject.AddComponent<GuideAgentController>();
			guideAgentController = GetComponent<GuideAgentController>();
			guideAgentController.scaleDependent = 0;
			guideAgentController.ObjectType = BelongToObjectType.MapUI;
			GuideStepInfo info = new GuideStepInfo();
			info.Group = GuideGroupEnum.PVEFignt;
			info.Step = 2;
			guideAgentController.Ids = new GuideStepInfo[]{ info };
		}

		if (type == ActPointTypt.FEN_ZU_SAI)
		{
			// Same setup as the PVE branch, bound to step 2 of GroupBattle.
			GuideAgentController guideAgentController = GetComponent<GuideAgentController>();
			if (guideAgentController == null)
			this.gameObject.AddComponent<GuideAgentController>();
			guideAgentController = GetComponent<GuideAgentController>();
			guideAgentController.scaleDependent = 0;
			guideAgentController.ObjectType = BelongToObjectType.MapUI;
			GuideStepInfo info = new GuideStepInfo();
			info.Group = GuideGroupEnum.GroupBattle;
			info.Step = 2;
			guideAgentController.Ids = new GuideStepInfo[]{ info };
		}
	}

	public void OnClick(GameObject go, PointerEventData eventData)
	{
		// Taps that end a camera drag are ignored so panning the map does not open panels.
		if (MapCameraController.IsDraggedInCurClick)
		{
			return;
		}

		Messenger.Broadcast("SHOW_ACTIVITY_PANEL", (int)type);
	}

	/// <summary>
	/// When bIsViewed is true, instantiates the Enemyhelunbao panel, initialises it with map id,
	/// position and data id, then places it beside PointGO using the point's viewport position,
	/// both rect sizes, the map transform and the current expand factor.
	/// </summary>
	public static void ShwoStrongholdPanelForAct(bool bIsViewed, int TempMapID, int TempPos, int dataid, GameObject PointGO)
	{
		GameObject StrongholdPanelGo = null;
		
		if (bIsViewed == true)
		{
			int[] getItemIDs = TableDataManager.GetInstance().mapidTable.GetIntArray(TempMapID, "gainitems");

			StrongholdPanelGo = (GameObject)GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/Enemyhelunbao"));
			if (StrongholdPanelGo == null)
			{
				return;
			}

			Enemyhelunbao PointInfoPanel = StrongholdPanelGo.GetComponent<Enemyhelunbao>();
			if (PointInfoPanel != null)
			{
				PointInfoPanel.Init(TempMapID, TempPos, dataid);
			}
		}
		

		// Placement is skipped when no panel was created, which includes every call with bIsViewed
		// false.
		if (StrongholdPanelGo != null)
		{
			float rectWidth = StrongholdPanelGo.GetComponent<RectTransform>().rect.width;
			float rectHeight = StrongholdPanelGo.GetComponent<RectTransform>().rect.height;
			float parentRectWidth = PointGO.GetComponent<RectTransform>().rect.width;
			float parentRectHeight = PointGO.GetComponent<RectTransform>().rect.height;
			Util.SetStrongholdPos(StrongholdPanelGo, Camera.main.WorldToViewportPoint(PointGO.transform.position), rectWidth, rectHeight, parentRectWidth, parentRectHeight, UIMap.GetInstance().transform, BigMap.mExpandFactor);
		}
	}

}
