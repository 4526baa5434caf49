/*
 * Shows one family PVP building on the map. Init reads the building's table rows to set the icon
 * size, sprite, name and defender heads, and it takes live state from FamilyMapDataManager's PVP
 * building dictionary. A "FAMILY_PVP_POINT_PUSH" message carrying this building's ID reruns Init,
 * so the marker refreshes itself. Init must run before pushes or clicks do anything useful,
 * because both are matched against the ID it stores. A click opens a hold panel on the PVP canvas,
 * except when it ended a camera drag or the building is fighting or lost.
 */
using Common.Base;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Tools;

public class Map_FamilyPVPPoint : MonoBehaviour {
    public AtlasImage Icon;
	public Transform HeadIconParent;
    public GameObject CanClickArea;
    public GameObject PlayersArea;
    public Text Name;
    /// <summary>
    /// Stays zero until Init runs; pushes and clicks are compared against this value.
    /// </summary>
    uint mBuildingID;

	// Use this for initialization
	void Start () {
        // Subscribed here and removed in OnDestroy, so a destroyed marker no longer receives later
        // pushes.
        Messenger.AddListener<uint>("FAMILY_PVP_POINT_PUSH", OnFamilyPVPPointPush);
        EventTriggerManager.SetClickHandler(CanClickArea, OnClick);
	}

    void OnDestroy()
    {
        Messenger.RemoveListener<uint>("FAMILY_PVP_POINT_PUSH", OnFamilyPVPPointPush);
        EventTriggerManager.SetClickHandler(CanClickArea, null);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnFamilyPVPPointPush(uint buildingID)
    {
        // Pushes arrive for every building, and only the one matching this marker's ID rebuilds
        // it.
        if (mBuildingID != buildingID)
            return;
        Init((int)buildingID);
    }

    public void OnClick(GameObject obj, PointerEventData eventData)
    {
        // Ignores a release that ended a map drag, so panning the camera does not open the panel.
        if(FamilyPVEMapCameraController.IsDraggedInCurClick)
            return;
        Dictionary<uint, FamilyPVPBuilding> buildingsInfo = MonoSingleton<FamilyMapDataManager>.GetInstance().GetPVPBuildingsInfo();
        // Buildings missing from the live dictionary are drawn as locked by Init, and clicks on
        // them do nothing.
        if (!buildingsInfo.ContainsKey(mBuildingID))
            return;
        if (buildingsInfo[mBuildingID].IsFighting > 0)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217880), MessageAlertType.CENTRE);
            return;
        }
        if (buildingsInfo[mBuildingID].IsLose > 0)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217881), MessageAlertType.CENTRE);
            return;
        }

        // A new panel is created on each accepted click; its local transform is reset after
        // SetParent so it sits centred at unit scale on the canvas.
        FamilyPVPholdPanelShort tmp = GameObject.Instantiate(Util.LoadResource<FamilyPVPholdPanelShort>("Prefab/Control/FamilyPVPholdPanelShort"));
        tmp.Init(mBuildingID);
        tmp.gameObject.transform.SetParent(MonoSceneSingleton<FamilyPVPCanvas>.GetInstance().transform);
        tmp.gameObject.transform.localScale = Vector3.one;
        tmp.gameObject.transform.localPosition = Vector3.zero;
        tmp.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }

    public void Init(int buildingID)
    {
        mBuildingID = (uint)buildingID;
        int pointID = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt(buildingID, "pointed");
        int point_type = Singleton<TableDataManager>.GetInstance().family_pvepointTable.GetInt(pointID, "pointtype");
        // Point type 1 gets the smaller 200x150 icon, and every other type gets 367x270.
        if (point_type == 1)
        {
            Icon.rectTransform.sizeDelta = new Vector2(200, 150);
        }
        else
        {
            Icon.rectTransform.sizeDelta = new Vector2(367, 270);
        }
        Dictionary<uint, FamilyPVPBuilding> buildingsInfo = MonoSingleton<FamilyMapDataManager>.GetInstance().GetPVPBuildingsInfo();
        if (buildingsInfo.ContainsKey((uint)buildingID))
        {
            // Uses the plain picture when the front buildings are not all lost or a fight is
            // running, and "openimage" only when the point is attackable and idle.
            if (!IsPVPPointCanAttack((uint)buildingID))
            {
                Icon.spriteName = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetString(buildingID, "building_picture");
            }
            else if (buildingsInfo[(uint)buildingID].IsFighting > 0)
            {
                Icon.spriteName = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetString(buildingID, "building_picture");
            }
            else
            {
                Icon.spriteName = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetString(buildingID, "openimage");
            }
            // Checked after the open/closed choice so a lost building always shows the plain
            // picture tinted gray.
            if (buildingsInfo[(uint)buildingID].IsLose > 0)
            {
                Icon.spriteName = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetString(buildingID, "building_picture");
                Icon.color = Color.gray;
            }

            Name.text = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetString(buildingID, "name");
            InitHeads(buildingID);
        }
        else
        {
            // A building absent from live data hides the defender area, shows the gray
            // "cuihuiimage" sprite, and replaces the name with a format string filled with its
            // open level.
            PlayersArea.SetActive(false);
            Icon.spriteName = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetString(buildingID, "cuihuiimage");
            Icon.color = Color.gray;
            int openlv = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt(buildingID, "open_lv");
            Name.text = string.Format(Lang.GetUIString(17811),openlv);
        }
    }

	void InitHeads( int buildingID )
	{
		// Clears old heads back to front with DestroyImmediate, so the child count shrinks at once
		// and repeated pushes do not stack duplicates.
		for( int i=HeadIconParent.transform.childCount-1; i>=0; i-- )
		{
			GameObject.DestroyImmediate(HeadIconParent.transform.GetChild (i).gameObject);
		}

        int showedChildren = 0;

        Dictionary<uint, FamilyPVPBuilding> buildingsInfo = MonoSingleton<FamilyMapDataManager>.GetInstance().GetPVPBuildingsInfo();
        FamilyPVPMapHead tmpChild = Util.LoadResource<FamilyPVPMapHead>("Prefab/Control/FamilyPVPMapHead");
		// Gives the number of defender slots; DefenseUsers is indexed up to this count, so it must
		// hold at least that many entries.
		int userCount = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt(buildingID, "player_defense");
		for( int i=0; i<userCount; i++ )
		{
            // A Guid of 0 marks an empty slot, and no head is made for it.
            if (buildingsInfo[(uint)buildingID].DefenseUsers[i].Guid != 0)
            {
                FamilyPVPMapHead tmp = GameObject.Instantiate(tmpChild);
                tmp.Init(buildingsInfo[(uint)buildingID].DefenseUsers[i].Guid == 0, 
                    buildingsInfo[(uint)buildingID].DefenseUsers[i].IsLose != 0,
                    (int)buildingsInfo[(uint)buildingID].DefenseUsers[i].Head,
                    (int)buildingsInfo[(uint)buildingID].DefenseUsers[i].Level);
                tmp.transform.SetParent(HeadIconParent);
                tmp.transform.localScale = Vector3.one;
                tmp.transform.localRotation = Quaternion.Euler(0, 0, 0);
                tmp.transform.localPosition = Vector3.zero;
                showedChildren += 1;
            }
        }

        // Shown only when at least one head was created; for example, slots with Guids (5, 0, 0)
        // produce one head, so the area is visible.
        PlayersArea.SetActive(showedChildren > 0);
	}

    /// <summary>
    /// Returns true only if every positive ID in "front_building" has a nonzero IsLose; zero or
    /// negative entries are skipped, and an empty list gives true. For example, [12, 0] with
    /// building 12 at IsLose 0 returns false. Every positive ID must be a key in the live
    /// dictionary, or the indexer throws.
    /// </summary>
    public static bool IsPVPPointCanAttack(uint buildingID)
    {
        Dictionary<uint, FamilyPVPBuilding> buildingsInfo = MonoSingleton<FamilyMapDataManager>.GetInstance().GetPVPBuildingsInfo();

        int[] these = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetIntArray((int)buildingID, "front_building");
        for (int i = 0; i < these.Length; i++)
        {
            if (these[i] <= 0)
                continue;
            if (buildingsInfo[(uint)these[i]].IsLose == 0)
                return false;
        }

        return true;
    }
}
