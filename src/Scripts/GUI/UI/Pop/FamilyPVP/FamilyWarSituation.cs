/*
 * Shows one building's row in the war situation list: its type, icon, destroyed mark and one slot
 * per defender. It keeps the selection in step with the other rows through Messenger. A click
 * broadcasts the building ID to every row; the matching row selects its first standing defender
 * and broadcasts that choice, while the other rows clear theirs. A point push for this building
 * rebuilds the row from FamilyMapDataManager and reselects if the row was selected. Init must run
 * before any message arrives, because the handlers read the stored building.
 */
using UnityEngine;
using Common;
using Common.Base;
using System;
using UnityEngine.UI;
using Common.Tools;
using System.Collections.Generic;
using UnityEngine.EventSystems;


/// <summary>
/// 家族领地战争态势项目
/// </summary>
public class FamilyWarSituation : MonoBehaviour
{
    public Text BuildingType;
    public AtlasImage BuildingIcon;
    public Text BuildingName;
    public GameObject AlreadyDestroyImage;
    /// <summary>
    /// Defender slot views; slots beyond the building's player_defense count are set up as empty.
    /// </summary>
    public WarSituationPlayerInfo[] Player;


    private FamilyPVPBuilding mFamilyPVPBuilding;

    /// <summary>
    /// Whether this row holds the selection, so that a refresh push can restore it.
    /// </summary>
    private bool mIsSelected = false;
    /// <summary>
    /// Index into Player and DefenseUsers of the selected defender, or -1 when none is selected.
    /// </summary>
    private int mCurSelectedPlayer = -1;

    private void Start()
    {
        EventTriggerManager.SetClickHandler(this.gameObject, OnClick);
        Messenger.AddListener<uint>("FAMILY_PVP_WAR_SITUATION_ITEM_CLICK", OnWarSituationItemClick);
        Messenger.AddListener<uint>("FAMILY_PVP_POINT_PUSH", OnFamilyPVPPointSyncPush);
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        Messenger.RemoveListener<uint>("FAMILY_PVP_WAR_SITUATION_ITEM_CLICK", OnWarSituationItemClick);
        EventTriggerManager.SetClickHandler(this.gameObject, null);
        Messenger.RemoveListener<uint>("FAMILY_PVP_POINT_PUSH", OnFamilyPVPPointSyncPush);
    }



    void OnFamilyPVPPointSyncPush(uint buildingID)
    {

        if (mFamilyPVPBuilding.BuildingID != buildingID)
        {
            return;
        }

        Dictionary<uint, FamilyPVPBuilding> allFamilyPVPBuildingInfo = MonoSingleton<FamilyMapDataManager>.GetInstance().GetPVPBuildingsInfo();
        Init(allFamilyPVPBuildingInfo[buildingID]);

        if (mIsSelected)
        {
            SelectFirstNotDestroyPlayer();
        }
    }

    void OnWarSituationItemClick(uint buildingID)
    {
        // Clicking a row that is already selected selects it again; clicks never toggle the
        // selection off.
        if (buildingID == mFamilyPVPBuilding.BuildingID)
        {
            SelectFirstNotDestroyPlayer();
            return;
        }

        UnSelectItem();
    }

    void OnClick(GameObject go, PointerEventData eventData)
    {
        ClickGameObject();
    }

#region PublicFunc
    /// <summary>
    /// 接口提供当前游戏对象被点击 
    /// </summary>
    public void ClickGameObject()
    {
        Messenger.Broadcast<uint>("FAMILY_PVP_WAR_SITUATION_ITEM_CLICK", mFamilyPVPBuilding.BuildingID);
    }
    /// <summary>
    /// 初始化信息
    /// </summary>
    public void Init(FamilyPVPBuilding building)
    {
        mFamilyPVPBuilding = building;
        BuildingType.text = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetString((int)building.BuildingID, "building_typerepresent");
        BuildingName.text = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetString((int)building.BuildingID, "name");

        int buildingType = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt((int)building.BuildingID, "building_type");
        if (buildingType == 1)
        {
            BuildingIcon.rectTransform.sizeDelta = new Vector2(171, 128);
        }
        else
        {
            BuildingIcon.rectTransform.sizeDelta = new Vector2(174, 128);
        }

        BuildingIcon.spriteName = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetString((int)building.BuildingID, "building_icon");
        if (building.IsLose > 0)
        {
            AlreadyDestroyImage.SetActive(true);
        }
        else
        {
            AlreadyDestroyImage.SetActive(false);
        }

        int defenceCount = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt((int)building.BuildingID, "player_defense");
        for (int i = 0; i < Player.Length; i++)
        {
            // Example: with 5 slots and player_defense 3, slots 3 and 4 get the empty flag.
            if (i >= defenceCount)
            {
                Player[i].Init(building, i, true);
                continue;
            }
            Player[i].Init(building, i, false);
        }
    }
    void UnSelectItem()
    {
        for (int i = 0; i < Player.Length; i++)
        {
            Player[i].PlayerSelect(false);
        }
        mIsSelected = false;
    }
    /// <summary>
    /// Clears every slot first, then broadcasts the building ID with the chosen index. The index is
    /// -1 when the building is lost or no defender is standing, so listeners get a message on every
    /// call.
    /// </summary>
    public void SelectFirstNotDestroyPlayer()
    {
        UnSelectItem();

        mIsSelected = true;
        mCurSelectedPlayer = -1;

        if (mFamilyPVPBuilding.IsLose > 0)
        {
            Messenger.Broadcast<uint, int>("FAMILY_PVP_WAR_SITUATION_ITEM_SELECTED", mFamilyPVPBuilding.BuildingID, -1);
            return;
        }
        for (int i = 0; i < mFamilyPVPBuilding.DefenseUsers.Count; i++)
        {
            if (mFamilyPVPBuilding.DefenseUsers[i].Guid > 0 && mFamilyPVPBuilding.DefenseUsers[i].IsLose == 0)
            {
                mCurSelectedPlayer = i;
                break;
            }
        }

        if (mCurSelectedPlayer >= 0)
        {
            Player[mCurSelectedPlayer].PlayerSelect(true);
        }
        Messenger.Broadcast<uint, int>("FAMILY_PVP_WAR_SITUATION_ITEM_SELECTED", mFamilyPVPBuilding.BuildingID, mCurSelectedPlayer);
    }

#endregion
}
