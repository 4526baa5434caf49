/*
 * Map marker for one family PVE checkpoint. Init stores the checkpoint and its grid position,
 * creates one head icon per RobotHead entry, then RefresshPoint updates the name, greys heads
 * already beaten, sizes the icon by point type and picks the cleared, open or locked sprite. It
 * listens for FAMILY_PVE_POINT_CHANGE and refreshes only when the message coordinates match its
 * own. Clicking opens a FamilyPveholdPanelShort under FamilyPveCanvas, unless the click was a
 * camera drag or the checkpoint is passed.
 */
using UnityEngine;
using Common.Tools;
using Common.Base;
using UnityEngine.UI;
using System.Collections.Generic;

public class Map_FamilyPvePoint : MonoBehaviour
{
	public AtlasImage Icon;
	public Transform HeadIconParent;
	public GameObject CanClickArea;
	public Text Name;
	
	FamilyPveCheckPoint mFamilyPveCheckPoint;

	/// <summary>
	/// Holds the x and y position, set by Init. The listener registered in Awake indexes it, so
	/// Init must run before any change message arrives.
	/// </summary>
	int[] mPos;

	List<AtlasImage> mHeads = new List<AtlasImage>();
	// Use this for initialization

	void Awake()
	{
		EventTriggerManager.SetClickHandler(CanClickArea, OnClick);
		Messenger.AddListener<int, int>("FAMILY_PVE_POINT_CHANGE",OnFamilyPVEPointChange);
	}

	void OnDestroy()
	{
		Messenger.RemoveListener<int, int>("FAMILY_PVE_POINT_CHANGE",OnFamilyPVEPointChange);
		EventTriggerManager.SetClickHandler(CanClickArea, null);
	}

	void OnFamilyPVEPointChange(int xPos, int yPos)
	{
		if(xPos != mPos[0] || yPos != mPos[1])
			return;

		RefresshPoint();
	}

	public void Init(FamilyPveCheckPoint point, int[] pos)
	{
		mFamilyPveCheckPoint = point;
		mPos = pos;
		InitHeads();
		RefresshPoint();
	}

	void InitHeads()
	{
		FamilyPVEMapHead item = Util.LoadResource<FamilyPVEMapHead>("Prefab/Control/FamilyPVEMapHead");
		for( int i = 0; i <mFamilyPveCheckPoint.RobotHead.Length; i++)
		{
			FamilyPVEMapHead head = GameObject.Instantiate(item) as FamilyPVEMapHead;
			// RobotHead and RobotLevel are parallel arrays read with the same index.
			head.Init(mFamilyPveCheckPoint.RobotHead[i], mFamilyPveCheckPoint.RobotLevel[i]);

			head.transform.SetParent(HeadIconParent);
			head.transform.localScale = Vector3.one;
			head.transform.localRotation = Quaternion.Euler(0, 0, 0);
			head.transform.localPosition = Vector3.zero; 
			mHeads.Add(head.Head);
		}
	}

	void RefresshPoint()
	{
		Name.text = mFamilyPveCheckPoint.Name;

		// Heads below WinNum count as beaten. With WinNum 2 and three heads, the first two are
		// grey and the third is white.
		for( int i = 0; i < mHeads.Count; i++)
		{
			if(i< mFamilyPveCheckPoint.WinNum)
			{
				mHeads[i].color = Color.gray;
			}
			else
			{
				mHeads[i].color = Color.white;
			}
		}

		int tableid = FamilyPveManager.GetInstance().GetCheckpointAndStrongholdData()[mFamilyPveCheckPoint.ID];

		// The point counts as cleared when the win count equals the number of heads created.
		bool PointCleared = (mFamilyPveCheckPoint.WinNum == 
		                     mHeads.Count ? true : false);

		int pointType = TableDataManager.GetInstance().family_pvepointTable.GetInt(tableid, "pointtype");

		// Point type 1 gets the small icon size, and every other type gets the large one.
		if(pointType == 1)
			Icon.rectTransform.sizeDelta = new Vector2(200f, 150f);
		else
			Icon.rectTransform.sizeDelta = new Vector2(367f,270f);

		if(PointCleared)
		{
			Icon.color = Color.gray;
			Icon.spriteName = 
				TableDataManager.GetInstance().family_pvepointTable.GetString(tableid, "cuihuiimage");
		}
		else
		{
			// This open branch leaves Icon.color as it is, while the cleared and locked branches
			// set it to grey.
			if(PreposeCheckPointPassed(mFamilyPveCheckPoint))
			{
				Icon.spriteName = 
					TableDataManager.GetInstance().family_pvepointTable.GetString(tableid, "openimage");
			}
			else
			{
				Icon.color = Color.gray;
				Icon.spriteName = 
					TableDataManager.GetInstance().family_pvepointTable.GetString(tableid, "pointimage");
			}
		}
	}

	/// <summary>
	/// Returns false at the first real prerequisite that is missing from the passed IDs. An empty
	/// list, or one holding only values of zero or less, returns true.
	/// </summary>
	public static bool PreposeCheckPointPassed(FamilyPveCheckPoint point)
	{
		for(int i = 0; i < point.LastCheckPointID.Length; i++)
		{
			if(point.LastCheckPointID[i] <= 0)
				continue;

			if( !FamilyPveManager.GetInstance().GetPassedCheckPointIDs().Contains(point.LastCheckPointID[i]))
				return false;
		}
		return true;
	}

	public void OnClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
	{
		// Ignores the click that ends a camera drag, so panning the map does not open the popup.
		if(FamilyPVEMapCameraController.IsDraggedInCurClick)
			return;

		if(mFamilyPveCheckPoint.IsPass)
		{
			MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217862), MessageAlertType.CENTRE);
			return;
		}

		FamilyPveholdPanelShort go = GameObject.Instantiate(
			Util.LoadResource<FamilyPveholdPanelShort>( "Prefab/Control/FamilyPveholdPanelShort" )
			) as FamilyPveholdPanelShort;

		go.Init(mFamilyPveCheckPoint);
		go.gameObject.transform.SetParent(MonoSceneSingleton<FamilyPveCanvas>.GetInstance().transform);

		go.gameObject.transform.localScale = Vector3.one;
		go.gameObject.transform.localPosition = Vector3.zero;
		go.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
	}

}
