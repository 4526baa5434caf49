/*
 * Handles the level choice for a building picked in the map editor. SetCurSelectBuildingID must be
 * called first to store the base id and whether it is a pitfall or totem. OnSelectBuildingLevel
 * then discards any unconfirmed placement, derives the levelled id, asks BuildingEditor to create
 * that building and hides the selection panel.
 */
using Common;
using Common.Base;
using System;
using UnityEngine;
using UnityEngine.UI;

public class BuildingLevelSelectUI : MonoBehaviour {

    /// <summary>
    /// 当前选择的建筑的id，不含等级信息
    /// </summary>
    private int CurSelectBuildingID;

    private bool mCurSelectBuildingIsPitfallOrTotem;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetCurSelectBuildingID(int buildingID, bool isPitfallOrTotem)
    {
        mCurSelectBuildingIsPitfallOrTotem = isPitfallOrTotem;
        CurSelectBuildingID = buildingID;
    }

    public void OnSelectBuildingLevel(int BuildingLevel)
    {
        if (Singleton<BuildingEditor>.GetInstance().IsCreateBuildingConfirmCanvasOpen())
        {
            GameObject go = Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding();
            // With the confirm canvas open but nothing selected, the method exits without creating
            // a building or hiding the panel.
            if (go == null)
            {
                return;
            }

            UnityEngine.Object.Destroy(Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding());
        }

        Singleton<BuildingEditor>.GetInstance().CancelDrag();

        int buildingID = 0;
        // Pitfall and totem ids step by 100 per level, others by 1: base 1200 at level 3 gives
        // (12+3-1)*100 = 1400, base 1001 at level 3 gives 1003, and level 1 yields the base id.
        if (mCurSelectBuildingIsPitfallOrTotem)
        {
            buildingID = (CurSelectBuildingID / 100 + BuildingLevel - 1) * 100;
        }
        else
        {
            buildingID = CurSelectBuildingID + BuildingLevel - 1;
        }
        Singleton<BuildingEditor>.GetInstance().BuildingCreate(buildingID, -1, mCurSelectBuildingIsPitfallOrTotem);
        //隐藏面板
        Singleton<MapEditor>.GetInstance().BuildingLevelSelectCanvas.transform.FindChild("Panel").gameObject.SetActive(false);
    }
}
