/*
 * A clickable building marker on the family domain map. Init sizes and skins the icon from table
 * rows, uses the ruined picture while the family level is below open_lv, places its labels by
 * table offsets and spawns one head icon per defense slot. Selection is tracked through
 * FamilyMapDataManager's current building ID. A click first broadcasts an unselect, which only the
 * current marker acts on, then marks this one and broadcasts its position. Defense changes at this
 * marker's grid position refresh its heads. The show-players toggle hides or shows the heads of
 * every marker except the selected one.
 */
using Common.Base;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;

public class Map_FamilyDomainPoint : MonoBehaviour 
{
    public AtlasImage   Icon;
    public Transform    HeadIconParent;
    public GameObject CanClickArea;

    public Text         Name;
    public Text         TopName;
    public GameObject   PlayersArea;
    public GameObject   Ring;   //守护神光圈

    //用于定位
    private int[]       mPos;
    private FamilyDomainBuilding    mFamilyDomainBuilding;
    //据点防守队列
    private List<FamilyPVEMapHead> mDefensePlayers = new List<FamilyPVEMapHead>();

	// Use this for initialization
	void Start () 
    {
        EventTriggerManager.SetClickHandler(CanClickArea, OnClick);
        // All three listeners are removed again in OnDestroy.
        Messenger.AddListener<bool>("FAMILY_DOMAIN_SHOW_PLAYERS", OnShowPlayers);
        Messenger.AddListener<int, int, uint, uint, ulong>("FAMILY_DOMAIN_DEFENSE_CHANGE", OnDefensePlayersChanged);
        Messenger.AddListener("FAMILY_UNSELECT_CUR_SELECTED_DOMAIN_BUILDING", OnUnSelectCurSelectedBuilding);
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(CanClickArea, null);
        Messenger.RemoveListener<bool>("FAMILY_DOMAIN_SHOW_PLAYERS", OnShowPlayers);
        Messenger.RemoveListener<int, int, uint, uint, ulong>("FAMILY_DOMAIN_DEFENSE_CHANGE", OnDefensePlayersChanged);
        Messenger.RemoveListener("FAMILY_UNSELECT_CUR_SELECTED_DOMAIN_BUILDING", OnUnSelectCurSelectedBuilding);
    }

    /// <summary>
    /// Must run before any broadcast reaches this marker, because the handlers read
    /// mFamilyDomainBuilding and mPos without checks.
    /// </summary>
    public void Init(FamilyDomainBuilding point, int[] pos)
    {
        mFamilyDomainBuilding = point;
        mPos = pos;

        //选中的领土区域是长方形显示设置
        uint pointId = (uint)Singleton<TableDataManager>.GetInstance().family_buildingTable
            .GetInt((int)point.BuildingID, "pointed");
        int nPointType = Singleton<TableDataManager>.GetInstance().family_pvepointTable
            .GetInt((int)pointId, "pointtype");
        // Point type 1 gets a 200x150 icon and other types 367x270, which differ from the sizes
        // the defense panel uses for the same types.
        if (nPointType == 1)
        {
            Icon.rectTransform.sizeDelta = new Vector2(200, 150);
        }
        else
        {
            Icon.rectTransform.sizeDelta = new Vector2(367, 270);
        }

        //据点图片信息
        //据点等级未达到解锁条件时使用崔毁图片
        int nFamilyLv = (int)Singleton<FamilyManager>.GetInstance().GetFamilyData().lv;
        int nOpenLvLimit = Singleton<TableDataManager>.GetInstance().family_buildingTable
            .GetInt((int)point.BuildingID, "open_lv");
        // For example, family level 3 with open_lv 5 shows the ruined image, while level 5 shows
        // the normal picture.
        if (nFamilyLv < nOpenLvLimit)
        {
            Icon.spriteName = Singleton<TableDataManager>.GetInstance().family_buildingTable
            .GetString((int)point.BuildingID, "cuihuiimage");
        }
        else
        {
            Icon.spriteName =
            Singleton<TableDataManager>.GetInstance().family_buildingTable
            .GetString((int)point.BuildingID, "building_picture");
        }
        //据点名称
        Name.text = Singleton<TableDataManager>.GetInstance().family_buildingTable
            .GetString((int)point.BuildingID, "name");
        TopName.text = Name.text;
        //据点守卫设置
        InitPlayers();

        // The three yoffset columns place the name, the head area and the top name vertically
        // within the marker, with x kept at 0.
        int yOffset = 0;
        yOffset = Singleton<TableDataManager>.GetInstance().family_buildingTable
            .GetInt((int)point.BuildingID, "yoffset1");
        Name.gameObject.transform.localPosition = new Vector3(0, yOffset, 0);
        yOffset = Singleton<TableDataManager>.GetInstance().family_buildingTable
            .GetInt((int)point.BuildingID, "yoffset2");
        PlayersArea.gameObject.transform.localPosition = new Vector3(0, yOffset, 0);
        yOffset = Singleton<TableDataManager>.GetInstance().family_buildingTable
            .GetInt((int)point.BuildingID, "yoffset3");
        TopName.gameObject.transform.localPosition = new Vector3(0, yOffset, 0);
    }

    private void InitPlayers()
    {
        // Loads the head prefab once and instantiates one copy per slot. Each call adds nCount new
        // heads to mDefensePlayers without clearing the earlier ones.
        FamilyPVEMapHead prefab = Util.LoadResource<FamilyPVEMapHead>("Prefab/Control/FamilyPVEMapHead");
        Dictionary<ulong, FamilyMemberData> players = Singleton<FamilyManager>.GetInstance().GetFamilyMemberDatas();
        int nCount = Singleton<TableDataManager>.GetInstance().family_buildingTable
            .GetInt((int)mFamilyDomainBuilding.BuildingID, "player_defense");
        for (int i = 0; i < nCount; ++i)
        {
            FamilyPVEMapHead obj = GameObject.Instantiate(prefab) as FamilyPVEMapHead;
            // An empty slot, or a member no longer in the family, gets a head initialised with -1,
            // -1.
            if (mFamilyDomainBuilding.Players[i] == 0 || !players.ContainsKey(mFamilyDomainBuilding.Players[i]))
            {
                obj.Init(-1, -1);
            }
            else
            {
                obj.Init((int)players[mFamilyDomainBuilding.Players[i]].photo_id, (int)players[mFamilyDomainBuilding.Players[i]].lv);
            }
            // Scale, rotation and position are reset after parenting, so each head sits at the
            // parent's origin with unit scale whatever the prefab's own transform was.
            obj.transform.SetParent(HeadIconParent);
            obj.transform.localScale = Vector3.one;
            obj.transform.localRotation = Quaternion.Euler(0, 0, 0);
            obj.transform.localPosition = Vector3.zero;

            mDefensePlayers.Add(obj);
        }
    }

    /// <summary>
    /// 防守队列发生变化
    /// </summary>
    void OnDefensePlayersChanged(int posX, int posY, uint buildingID, uint pos, ulong guid)
    {
        // Changes are matched by map position, not by building ID or slot. All heads are redrawn
        // from the Players list of the building object given to Init.
        if(mPos[0] != posX || mPos[1] != posY)
            return;
        RefreshPlayers();
    }

    /// <summary>
    /// 刷新守卫
    /// </summary>
    private void RefreshPlayers()
    {
        Dictionary<ulong, FamilyMemberData> players = Singleton<FamilyManager>.GetInstance().GetFamilyMemberDatas();
        // Stops at whichever is shorter, the Players list or the heads created in InitPlayers, so
        // a longer list never indexes past the heads.
        for (int i = 0; i < mFamilyDomainBuilding.Players.Count; ++i)
        {
            if (i >= mDefensePlayers.Count)
                break;
            if (mFamilyDomainBuilding.Players[i] == 0 || !players.ContainsKey(mFamilyDomainBuilding.Players[i]))
            {
                mDefensePlayers[i].Init(-1, -1);
            }
            else
            {
                mDefensePlayers[i].Init((int)players[mFamilyDomainBuilding.Players[i]].photo_id, (int)players[mFamilyDomainBuilding.Players[i]].lv);
            }
        }
    }

    void OnShowPlayers(bool bShow)
    {
        //如果当前点击的据点图标显示守护者信息则不屏蔽“显示守卫者信息”操作
        uint id = MonoSingleton<FamilyMapDataManager>.GetInstance().GetCurSelectedBuildingID();
        // The selected marker keeps its heads hidden, because OnBuildingSelected hid them.
        if (id == mFamilyDomainBuilding.BuildingID)
            return;
        PlayersArea.SetActive(bShow);
    }

    public void OnClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // A click that ended a camera drag is ignored, so dragging the map does not select
        // buildings.
        if (FamilyPVEMapCameraController.IsDraggedInCurClick)
            return;
        int nFamilyLv = (int)Singleton<FamilyManager>.GetInstance().GetFamilyData().lv;
        int nOpenLvLimit = Singleton<TableDataManager>.GetInstance().family_buildingTable
            .GetInt((int)mFamilyDomainBuilding.BuildingID, "open_lv");
        if (nFamilyLv < nOpenLvLimit)
        {   //等级不足
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(
                string.Format(Lang.GetUIString(18360), nOpenLvLimit), MessageAlertType.CENTRE);
            return;
        }

        //防止重复选中据点
        uint id = MonoSingleton<FamilyMapDataManager>.GetInstance().GetCurSelectedBuildingID();
        if (id == mFamilyDomainBuilding.BuildingID)
            return;

        // Order matters here. The unselect broadcast runs while the old ID is still current, so
        // only the previously selected marker resets itself and clears the ID. After that, this
        // marker sets its own ID.
        Messenger.Broadcast("FAMILY_UNSELECT_CUR_SELECTED_DOMAIN_BUILDING");
        OnBuildingSelected();
        Messenger.Broadcast<uint, Vector3>("FAMILY_DOMAIN_BUILDING_SELECTED", mFamilyDomainBuilding.BuildingID, this.gameObject.transform.position);
    }

    /// <summary>
    /// 建筑选中时点击自身逻辑
    /// </summary>
    void OnBuildingSelected()
    {
        //选中后生成等比例的gameObject便于拉到摄像机中心点
        GameObject go = new GameObject();
        // The temporary child is offset by yoffset4 in local space only to turn that point into a
        // world position. That position is handed to FamilyMapDataManager, and the object is
        // destroyed right afterwards.
        go.transform.SetParent(this.gameObject.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = Quaternion.identity;
         Vector3 vPos = Vector3.zero;
         vPos.y = vPos.y +
             Singleton<TableDataManager>.GetInstance().family_buildingTable
             .GetInt((int)mFamilyDomainBuilding.BuildingID, "yoffset4");
        go.transform.localPosition = vPos;
        MonoSingleton<FamilyMapDataManager>.GetInstance().SetCurSelectedBuildingID(
            mFamilyDomainBuilding.BuildingID, go.transform.position);
        Name.gameObject.SetActive(false);
        TopName.gameObject.SetActive(true);
        PlayersArea.SetActive(false);
        // Only the building with ID 10001 turns on the Ring effect when selected.
        if (mFamilyDomainBuilding.BuildingID == 10001u)
        {   //神战之地播放选中后的光圈效果
            Ring.SetActive(true);
        }

        GameObject.Destroy(go);
    }

    /// <summary>
    /// 建筑取消选中逻辑
    /// </summary>
    void OnBuildingUnSelected()
    {
        Name.gameObject.SetActive(true);
        TopName.gameObject.SetActive(false);
        UIFamilyDomainCanvas domain = (UIFamilyDomainCanvas)MonoSceneSingleton<UIFamilyMapRoot>.GetInstance()
                                                .GetPanel(FamilyPanelName.UIFamilyDomainCanvas);
        // Heads return only if the domain canvas's defense-info toggle is on, matching what the
        // show-players broadcast would have set.
        if (domain.ShowDefenseInfo.isOn)
        {
            PlayersArea.SetActive(true);
        }
        if (mFamilyDomainBuilding.BuildingID == 10001u)
        {   
            //神战之地关闭选中后的光圈效果
            Ring.SetActive(false);
        }

        // Clearing the ID to 0 lets OnShowPlayers affect this marker again, and no marker then
        // counts as selected.
        MonoSingleton<FamilyMapDataManager>.GetInstance().SetCurSelectedBuildingID(0, Vector3.zero);
    }


    void OnUnSelectCurSelectedBuilding()
    {
        uint id = MonoSingleton<FamilyMapDataManager>.GetInstance().GetCurSelectedBuildingID();
        // Every marker receives the unselect broadcast; only the one whose ID is current resets.
        if (id != mFamilyDomainBuilding.BuildingID)
            return;

        OnBuildingUnSelected();
    }
}
