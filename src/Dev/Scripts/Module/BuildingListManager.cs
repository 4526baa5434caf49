/*
 * Defines BuildingData, a flat record of one building's display, combat and upgrade values.
 * BuildingListManager builds lists of these records once, in its constructor. The defense and
 * function lists always come from GlobalConfig id lists. The pitfall, totem and editor lists are
 * filled only when the scene is the map editor. InitBuildingDataByID builds every record, reading
 * either the trigger table or the buildings table according to isPitfallOrTotem, and the getters
 * return the stored lists themselves.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;

/// <summary>
/// id holds the caller's BuildingNum; dataId is the table row that every other field is read from.
/// </summary>
public class BuildingData
{

    public int id;
    public int dataId;
    public string name;
    public int level;
    public int type;
    public string model;
    public int UpgradeNeedTime;
    public MapBuildingCreateableType CreateableType;
    public int[] UpgradeCostType;
    public int[] upgradecostnumber;
    public int diamondcost;
    public int life;
    public int defense;
    public int attack;
    public int attacktime;
    public string represent;
    public string icon;
    public int[] uiModelFactors;
}

public class BuildingListManager : Singleton<BuildingListManager>
{
    /// <summary>
    /// Filled only in the constructor; outside the map editor scene the pitfall, totem and editor
    /// lists stay empty.
    /// </summary>
    List<BuildingData> mUIDefenseBuildingList = new List<BuildingData>();
    List<BuildingData> mUIFunctionBuildingList = new List<BuildingData>();
    List<BuildingData> mUIPitfallBuildingList = new List<BuildingData>();
    List<BuildingData> mUITotemBuildingList = new List<BuildingData>();
    List<BuildingData> mUIEditorBuildingList = new List<BuildingData>();

    public BuildingListManager()
    {
        foreach (int model in Singleton<GlobalConfig>.GetInstance().DefenseBuildingList)
        {
            mUIDefenseBuildingList.Add(InitBuildingDataByID(model));
        }

        foreach (int model in Singleton<GlobalConfig>.GetInstance().FunctionBuildingList)
        {
            mUIFunctionBuildingList.Add(InitBuildingDataByID(model));
        }

        // The scene type is read when the singleton is first created, so the editor-only lists
        // reflect the scene at that moment.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            for (int i = 0; i < Singleton<GlobalConfig>.GetInstance().PitfallBuildingList.Count; i++)
            {
                // Ids go to the pitfall list when GetHighestBitOfPitfallOrTotemID returns 1 and to
                // the totem list when it returns 2; any other result leaves the id out. Both use
                // the trigger table with BuildingNum 0.
                if (Util.GetHighestBitOfPitfallOrTotemID(Singleton<GlobalConfig>.GetInstance().PitfallBuildingList[i]) == 1)
                {
                    mUIPitfallBuildingList.Add(InitBuildingDataByID(Singleton<GlobalConfig>.GetInstance().PitfallBuildingList[i], 0, true));
                }
                else if (Util.GetHighestBitOfPitfallOrTotemID(Singleton<GlobalConfig>.GetInstance().PitfallBuildingList[i]) == 2)
                {
                    mUITotemBuildingList.Add(InitBuildingDataByID(Singleton<GlobalConfig>.GetInstance().PitfallBuildingList[i], 0, true));
                }
            }
        }

        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            List<int> allbuilds = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIDList();
            foreach (var item in allbuilds)
            {
                int type = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(item, "buildtype");
                int level = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(item, "level");
                // Keeps only buildtype 101 rows at level 1, so rows of higher levels are left out.
                if (type == 101 && level == 1)
                {
                    mUIEditorBuildingList.Add(InitBuildingDataByID(item));
                }
            }
        }
    }

    public List<BuildingData> GetDefenseBuildingList()
    {
        return mUIDefenseBuildingList;
    }

    public List<BuildingData> GetFunctionBuildingList()
    {
        return mUIFunctionBuildingList;
    }

    public List<BuildingData> GetPitfallBuildingList()
    {
        return mUIPitfallBuildingList;
    }

    public List<BuildingData> GetTotemBuildingList()
    {
        return mUITotemBuildingList;
    }

    public List<BuildingData> GetEditorBuildingList()
    {
        return mUIEditorBuildingList;
    }

    ///      初始化一个建筑数据
    ///   
    public static BuildingData InitBuildingDataByID(int BuildingID, int BuildingNum = 0,bool isPitfallOrTotem = false, int quality = 0)
    {
        BuildingData mbuilddata = new BuildingData();
        // BuildingNum becomes id in both branches. quality indexes the life, defense and attack
        // arrays only in the trigger branch, so it must be below their length there; the buildings
        // branch ignores it.
        if (isPitfallOrTotem)
        {
            mbuilddata.id = BuildingNum;
            mbuilddata.dataId = BuildingID;
            mbuilddata.name = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(mbuilddata.dataId, "name");
            // Trigger level comes from Util.GetBuildingLevel on the id, not from a table column as
            // in the buildings branch.
            mbuilddata.level = Util.GetBuildingLevel(mbuilddata.dataId);
            mbuilddata.model = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(mbuilddata.dataId, "uimodel");
            mbuilddata.UpgradeNeedTime = Singleton<TableDataManager>.GetInstance().triggerTable.GetInt(mbuilddata.dataId, "uptime");
            mbuilddata.CreateableType = (MapBuildingCreateableType)Singleton<TableDataManager>.GetInstance().triggerTable.GetInt(mbuilddata.dataId, "buildtype");
            // Triggers whose buildtype lies from MBCT_KingTrap to MBCT_QueenTrap in enum order get
            // type 3, any other trigger gets 4. The buildings branch instead reads type from the
            // table.
            if (mbuilddata.CreateableType >= MapBuildingCreateableType.MBCT_KingTrap && mbuilddata.CreateableType <= MapBuildingCreateableType.MBCT_QueenTrap)
            {
                mbuilddata.type = 3;
            }
            else
            {
                mbuilddata.type = 4;
            }
            mbuilddata.UpgradeCostType = Singleton<TableDataManager>.GetInstance().triggerTable.GetIntArray(mbuilddata.dataId, "upcostresourcetype");
            mbuilddata.upgradecostnumber = Singleton<TableDataManager>.GetInstance().triggerTable.GetIntArray(mbuilddata.dataId, "upcostresourceamount");
            mbuilddata.diamondcost = Singleton<TableDataManager>.GetInstance().triggerTable.GetInt(mbuilddata.dataId, "updiamond");
            mbuilddata.life = Singleton<TableDataManager>.GetInstance().triggerTable.GetIntArray(mbuilddata.dataId, "life")[quality];
            mbuilddata.defense = Singleton<TableDataManager>.GetInstance().triggerTable.GetIntArray(mbuilddata.dataId, "defense")[quality];
            mbuilddata.attack = Singleton<TableDataManager>.GetInstance().triggerTable.GetIntArray(mbuilddata.dataId, "attack")[quality];
            mbuilddata.represent = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(mbuilddata.dataId, "represent");
            mbuilddata.icon = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(mbuilddata.dataId, "listpic");
            mbuilddata.uiModelFactors = Singleton<TableDataManager>.GetInstance().triggerTable.GetIntArray(mbuilddata.dataId, "uimodelfactor");
            // Triggers always get attacktime 0; buildings take the first element of their
            // attacktime array.
            mbuilddata.attacktime = 0;
        }
        else
        {
            mbuilddata.id = BuildingNum;
            mbuilddata.dataId = BuildingID;
            mbuilddata.name = Singleton<TableDataManager>.GetInstance().buildingsTable.GetString(mbuilddata.dataId, "name");
            mbuilddata.level = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(mbuilddata.dataId, "level");
            mbuilddata.type = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(mbuilddata.dataId, "type");
            mbuilddata.model = Singleton<TableDataManager>.GetInstance().buildingsTable.GetString(mbuilddata.dataId, "uimodel");
            mbuilddata.UpgradeNeedTime = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(mbuilddata.dataId, "requiretime");
            mbuilddata.CreateableType = (MapBuildingCreateableType)Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(mbuilddata.dataId, "buildtype");
            mbuilddata.UpgradeCostType = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(mbuilddata.dataId, "upgradecosttype");
            mbuilddata.upgradecostnumber = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(mbuilddata.dataId, "upgradecostnumber");
            mbuilddata.diamondcost = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(mbuilddata.dataId, "diamondcost");
            mbuilddata.life = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(mbuilddata.dataId, "life");
            mbuilddata.defense = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(mbuilddata.dataId, "defense");
            mbuilddata.attack = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(mbuilddata.dataId, "attack");
            mbuilddata.represent = Singleton<TableDataManager>.GetInstance().buildingsTable.GetString(mbuilddata.dataId, "represent");
            mbuilddata.icon = Singleton<TableDataManager>.GetInstance().buildingsTable.GetString(mbuilddata.dataId, "icon");
            mbuilddata.uiModelFactors = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(mbuilddata.dataId, "uimodelfactor");
            mbuilddata.attacktime = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(mbuilddata.dataId, "attacktime")[0];
        }
        return mbuilddata;
    }
}
