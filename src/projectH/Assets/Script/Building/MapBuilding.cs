/*
 * Holds a map building's stats, read from the buildings table row keyed by dataId, plus the grid
 * placement derived for it. MapParser.InitMapBuildingData picks the concrete class from the
 * building ID (plain, pitfall or totem) and calls InitById. It then sets the placement grid,
 * computes the world center from it, and derives the lower-left path-grid cell from that center,
 * so the order of those steps matters. TowerData carries the attack parameters that InitById fills
 * in. TowerBulletAIData and MapBuildingList are plain containers.
 */
using Common.Base;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MapBuilding
{
    /// <summary>
    /// id is the per-instance identifier passed in by the caller (TempID in MapParser); dataId is
    /// the table row key every lookup in InitById uses.
    /// </summary>
    public int id;
    public int dataId;
    public int SerialNum;
    public string Name;
    public string model{ get; set; }
    public string uimodel{ get; set; }
    public string represent;
    public MapBuildingType type;
    public AttackableData attackable = new AttackableData();
    public TowerData tower = new TowerData();
    public DamageData damage = new DamageData();
    /// <summary>
    /// Both grid indices stay at (-1,-1) until MapParser.InitMapBuildingData assigns them after
    /// InitById.
    /// </summary>
    public GridIndex GridPosIndexForPlace = new GridIndex(-1, -1);
    public GridIndex GridPosIndexForPath = new GridIndex(-1, -1);
    public string destroyModel;
    public int BuildingGridSize{ get; set; }
    public int PathGridSize{ get; set; }
    public Vector3 CenterPos;
    /// <summary>
    /// Remains -1 unless the row's level is 1, so a non-negative value marks a first-level row with
    /// a build time.
    /// </summary>
    public int NeedTimeForCreate = -1;
    public ulong CreateTime;
    public ulong LevelUPTime;
    public int NeedTimeForLevelUP;
    public int LevelNum;
    public MapBuildingCreateableType CreateableType;
    public int SkillPowerReward;
    public bool bCanAttackAir = false;
    public int[] uimodelfactor;
    public string unlockfunction;
    public int Heroslots;
    public int Heroamounts;

    /// <summary>
    /// Backing field for IsMaxLevel. It stays 0 unless InitById or a subclass finds no next-level
    /// row and sets it to 3.
    /// </summary>
    protected int ismaxlevel;
    public virtual int IsMaxLevel
    {
        get
        {
            return ismaxlevel;
        }
        set
        {
            ismaxlevel = value;
        }
    }
    /// <summary>
    /// Sets the ids and SerialNum, then copies columns of row dataId. If the buildings table is
    /// null, only the ids and SerialNum are set. Subclasses call this first and then overlay
    /// trigger-table data.
    /// </summary>
    public virtual void InitById(int iBuildingId, int iDataId)
    {
        id = iBuildingId;
        dataId = iDataId;
        // Milliseconds since startup, truncated: 12.3456 s gives 12345.
        SerialNum = (int)(Time.realtimeSinceStartup * 1000);
        TableInfo info = Singleton<TableDataManager>.GetInstance().buildingsTable;
        if (info != null)
        {
            Name = info.GetString(dataId, "name");
            model = info.GetString(dataId, "model");
            uimodel = info.GetString(dataId, "uimodel");
            BuildingGridSize = info.GetInt(dataId, "floorspace");
            PathGridSize = info.GetInt(dataId, "floorspace1");
            type = (MapBuildingType)info.GetInt(dataId, "type");
            LevelNum = info.GetInt(dataId, "level");
            represent = info.GetString(dataId, "represent");
            attackable.hp = info.GetInt(dataId, "life");
			attackable.attackableRange = info.GetInt(dataId , "attackablerange");
            attackable.hitYOffset = info.GetInt(dataId, "hithight");
			attackable.heightOffset = info.GetInt(dataId , "heightoffset");
			attackable.HealthHeight = info.GetInt(dataId ,"healthheight");
            attackable.scale = info.GetFloat(dataId, "scale");
			destroyModel = info.GetString(dataId , "damagemodel");
            CreateableType = (MapBuildingCreateableType)info.GetInt(dataId, "buildtype");
            tower.range = info.GetInt(dataId, "warning");
            // The first element is the attack interval and an optional second is the minimum
            // interval. [0] is read unconditionally, so the column must hold at least one value.
            // With one value, MinAttackInterval keeps its default of -1.
            int[] attackAT = info.GetIntArray(dataId, "attacktime");
            tower.attackInterval = attackAT[0];
            if (attackAT.Length > 1)
            {
                tower.MinAttackInterval = attackAT[1];
            }
            tower.bulletName = info.GetString(dataId, "bulletmodel");
            tower.attackAudio = info.GetString(dataId, "attacksound");
            tower.targetType = (TowerTargetType)info.GetInt(dataId, "targetselecttypes");
            tower.minRange = info.GetInt(dataId, "minattackradius");
            // Only the first element of each array is used, so both columns must be non-empty.
            Heroslots = info.GetIntArray(dataId, "heroslots")[0];
            Heroamounts = info.GetIntArray(dataId, "heroamounts")[0];
            damage.FightObjectTypeOfOwner = FightObjectType.NORMAL_BUILDING;
            damage.baseDamage = info.GetInt(dataId, "attack");
            // A value of 1 means physical; any other value, including 0, means magical.
            damage.Type = info.GetInt(dataId, "attacktypes") == 1 ? DamageType.PHYSICAL : DamageType.MAGICAL;
            damage.guard = info.GetInt(dataId, "defense");
            damage.magicalDamageDec = info.GetFloat(dataId, "magicresistance");
            SkillPowerReward = info.GetInt(dataId, "destroypoint");
            bCanAttackAir = info.GetInt(dataId, "airtarget") > 0;
            uimodelfactor = info.GetIntArray(dataId, "uimodelfactor");
            unlockfunction = info.GetString(dataId, "unlockfunction");
            // baselvl needs at least two elements. A positive second element means a next level
            // exists, and its upgrade time is read from row dataId + 1 (dataId 1003 reads
            // requiretime of 1004). Otherwise IsMaxLevel becomes 3 and NeedTimeForLevelUP stays 0.
            int[] basLve = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(dataId ,"baselvl");
            if (basLve[1]>0)
            {
                NeedTimeForLevelUP = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(dataId + 1 ,"requiretime");
			}
            else
			{
                IsMaxLevel = 3;
			}
            // Only level-1 rows take a creation time, read from their own requiretime.
            if (LevelNum == 1)
            {
                NeedTimeForCreate = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(dataId, "requiretime");
            }
        }
    }
}
//防御塔的数据
[Serializable]
public class TowerData
{
    /// <summary>
    /// range comes from the "warning" column and minRange from "minattackradius". MinAttackInterval
    /// stays -1 when attacktime has a single entry.
    /// </summary>
    public int range;
    public int minRange;
    public TowerTargetType targetType;
    public int attackInterval;
    public string bulletName;
    public string attackAudio;
    public int MinAttackInterval = -1;
}
/// <summary>
/// Bare auto-properties with no defaults or logic.
/// </summary>
public class TowerBulletAIData
{
    public float Speed
    {
        get;
        set;
    }
    public float Damage
    {
        get;
        set;
    }
    public string Model
    {
        get;
        set;
    }
}
public class MapBuildingList
{
    public List<MapBuilding> list;
}

/// <summary>
/// Only static helpers; none of them uses MonoBehaviour state.
/// </summary>
public class MapParser : MonoBehaviour
{
    /// <summary>
    /// For pitfalls and totems, the last two decimal digits of BuildingID are the quality and the
    /// rest, rounded down to a multiple of 100, is the row ID. For example, 12345 gives quality 45
    /// and row 12300. The value from Util.GetHighestBitOfPitfallOrTotemID selects the class: 1 for
    /// PitfallBuilding, 2 for TotemBuilding.
    /// </summary>
    public static MapBuilding InitMapBuildingData(int TempID , int BuildingID , int PosIndexForPlaceX , int PosIndexForPlaceZ , bool isPitfallOrTotem = false)
    {
		MapBuilding mapBuilding = null;
		if (isPitfallOrTotem)
		{
			int bit = Util.GetHighestBitOfPitfallOrTotemID(BuildingID);
			int quality = BuildingID % 100;
			BuildingID = BuildingID / 100 * 100;
			if (bit == 1)
			{
				mapBuilding = new PitfallBuilding();
				mapBuilding.InitById(TempID , BuildingID);
			}
			else if (bit == 2)
			{
				mapBuilding = new TotemBuilding();
				mapBuilding.InitById(TempID , BuildingID);
			}
			(mapBuilding as TrapAndStatueBase).Quality = quality;
		}
		else
		{
			mapBuilding = new MapBuilding();
			mapBuilding.InitById(TempID , BuildingID);
		}
        mapBuilding.GridPosIndexForPlace.XIndex = PosIndexForPlaceX;
        mapBuilding.GridPosIndexForPlace.ZIndex = PosIndexForPlaceZ;
        // The center comes from Building.GetCenterPos, not this class's GetCenterPos. The path
        // footprint is then derived from that center, so it stays centered under the placement
        // footprint even when the two grid sizes differ.
        mapBuilding.CenterPos = Building.GetCenterPos(mapBuilding.GridPosIndexForPlace, mapBuilding.BuildingGridSize);
        GridIndex LeftDownGrid = MapParser.GetLeftDownGrid(mapBuilding.PathGridSize, mapBuilding.CenterPos);
        mapBuilding.GridPosIndexForPath.XIndex = LeftDownGrid.XIndex;
        mapBuilding.GridPosIndexForPath.ZIndex = LeftDownGrid.ZIndex;
        return mapBuilding;
    }
    
    /// <summary>
    /// Shifts the cell's grid position by (N+1)/2 building cells on x and z, and forces y to 0.
    /// With N = 3 and a cell size of 1, x and z each move by +2.
    /// </summary>
    public static Vector3 GetCenterPos(int DimensionForPlace, GridIndex PosForPlace)
    {
        Vector3 centerPos = GridPlane.GetBuildingGridPosition(PosForPlace);
        centerPos.x += (DimensionForPlace + 1) / 2.0f * GlobalConfig.GetInstance().GridSizeForBuilding;
        centerPos.y = 0;
        centerPos.z += (DimensionForPlace + 1) / 2.0f * GlobalConfig.GetInstance().GridSizeForBuilding;
        return centerPos;
    }
	
	/// <summary>
	/// Uses (N-1)/2 instead. N = 3 moves by +1, and N = 1 leaves the object exactly on its cell's
	/// grid position.
	/// </summary>
	public static Vector3 GetCenterPosForStaticObject(int DimensionForPlace, GridIndex PosForPlace)
    {
        Vector3 centerPos = GridPlane.GetBuildingGridPosition(PosForPlace);
        centerPos.x += (DimensionForPlace - 1) / 2.0f * GlobalConfig.GetInstance().GridSizeForBuilding;
        centerPos.y = 0;
        centerPos.z += (DimensionForPlace - 1) / 2.0f * GlobalConfig.GetInstance().GridSizeForBuilding;
        return centerPos;
    }
    /// <summary>
    /// 返回建筑占路格子的左下角格子
    /// </summary>
    public static GridIndex GetLeftDownGrid(int DimensionForPath, Vector3 CenterPos)
    {
        GridIndex pathGridIndex = GridPlane.GetPathGridIndex(CenterPos);

        int leftDownXIndex = 0;
        int leftDownZIndex = 0;
        //偶数时，先转换一下
        if (DimensionForPath % 2 == 0)
        {
            Vector3 pathGridCenterPos = GridPlane.GetPathGridPosition(pathGridIndex);
            leftDownXIndex = pathGridIndex.XIndex;
            leftDownZIndex = pathGridIndex.ZIndex;
            if (pathGridCenterPos.x >= CenterPos.x)// Quadrant I（第1象限）、IV
			{
				if (pathGridCenterPos.z >= CenterPos.z)// Quadrant I（第1象限）
				{
					leftDownXIndex -= DimensionForPath / 2;
					leftDownZIndex -= DimensionForPath / 2;
				}
				else// Quadrant IV （第4象限）
				{
					leftDownXIndex -= DimensionForPath / 2;
					leftDownZIndex -= (DimensionForPath / 2 - 1);
				}
			}
			else// Quadrant II （第2象限）、 III
			{
				if (pathGridCenterPos.z >= CenterPos.z)// Quadrant II（第2象限）
				{
					leftDownXIndex -= (DimensionForPath / 2 - 1);
					leftDownZIndex -= DimensionForPath / 2;
				}
				else// Quadrant III （第3象限）
				{
					leftDownXIndex -= (DimensionForPath / 2 - 1);
					leftDownZIndex -= (DimensionForPath / 2 - 1);
				}
			}
        }
        else
        {
            leftDownXIndex = pathGridIndex.XIndex - DimensionForPath / 2;
            leftDownZIndex = pathGridIndex.ZIndex - DimensionForPath / 2;
        }

        GridIndex leftDownGridIndex = new GridIndex(leftDownXIndex, leftDownZIndex);
        return leftDownGridIndex;
    }
}
