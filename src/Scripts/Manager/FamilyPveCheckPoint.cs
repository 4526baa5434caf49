using Common.Base;
using NetProto;

/// <summary>
/// Table data for one checkpoint from family_pveguankaTable. IsMainGK, WinNum, IsUnderAttack and
/// IsPass hold live state that FamilyPveManager sets; Init never touches them.
/// </summary>
public class FamilyPveCheckPoint
{
    public int ID;
    /// <summary>
    /// 是否终点
    /// </summary>
    public bool IsMainGK;
    /// <summary>
    /// 名字
    /// </summary>
    public string Name;
    /// <summary>
    /// 等级
    /// </summary>
    public int Level;
    /// <summary>
    /// 胜利次数
    /// </summary>
    public int WinMaxNum;
    /// <summary>
    /// 先决关卡
    /// </summary>
    public int[] LastCheckPointID;
    /// <summary>
    /// 据点资源类型
    /// </summary>
    public int[] FamilyResTypes;
    /// <summary>
    /// 据点资源类型数量
    /// </summary>
    public int[] FamilyResNums;
    /// <summary>
    /// 获得奖励类型
    /// </summary>
    public int[] ResTypes;
    /// <summary>
    /// 获得奖励数量
    /// </summary>
    public int[] ResNums;
    /// <summary>
    /// 物品ID
    /// </summary>
    public int[] GoodsID;
    /// <summary>
    /// 物品数量
    /// </summary>
    public int[] GoodsNum;
    /// <summary>
    /// 地图贴图
    /// </summary>
    public string MapName;
    /// <summary>
    /// 地图场景
    /// </summary>
    public string MapScene;
    /// <summary>
    /// 傀儡头像
    /// </summary>
    public int[] RobotHead;
    /// <summary>
    /// 傀儡等级
    /// </summary>
    public int[] RobotLevel;
    /// <summary>
    /// 次数
    /// </summary>
    public int WinNum;
    /// <summary>
    /// 是否被攻击中
    /// </summary>
    public bool IsUnderAttack;
    /// <summary>
    /// 是否通过
    /// </summary>
    public bool IsPass;

    #region Init

    /// <summary>
    /// Reads only table columns. Calling it again reloads them and leaves the live flags as they
    /// were.
    /// </summary>
    public void Init(int id)
    {
        ID = id;
        var info = Singleton<TableDataManager>.GetInstance().family_pveguankaTable;
        Name = info.GetString(ID, "familypveguanka_name");
        Level = info.GetInt(ID, "familypveguanka_lv");
        WinMaxNum = info.GetInt(ID, "familypveguanka_victorynum");
        LastCheckPointID = info.GetIntArray(ID, "lastmapid");
        FamilyResTypes = info.GetIntArray(ID, "familyresource_type");
        FamilyResNums = info.GetIntArray(ID, "familyresource_num");
        ResTypes = info.GetIntArray(ID, "gainresource_type");
        ResNums = info.GetIntArray(ID, "gainresource_num");
        GoodsID = info.GetIntArray(ID, "gainid");
        // GoodsID and GoodsNum come from separate columns, and nothing here checks that their
        // lengths match.
        GoodsNum = info.GetIntArray(ID, "gainquantity");
        MapName = info.GetString(ID, "mapname");
        MapScene = info.GetString(ID, "scene");
        RobotHead = info.GetIntArray(ID, "robot_headid");
        RobotLevel = info.GetIntArray(ID, "robot_lv");
    }
    #endregion
}
