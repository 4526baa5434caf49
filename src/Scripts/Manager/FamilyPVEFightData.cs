using NetProto;
using Common.Base;
/// <summary>
/// One row of family_pveTable, filled by Init. Some arrays are read by index together: ResType with
/// ResNum, ItemID with ItemNum, and GuanKa with JudianID.
/// </summary>
public class FamilyPVEFightData
{
    /// <summary>
    /// 关联ID
    /// </summary>
    public int ID;
    /// <summary>
    ///  名称
    /// </summary>
    public string Name;
    /// <summary>
    /// 背景图
    /// </summary>
    public string BGImg;
    /// <summary>
    /// 活动描述
    /// </summary>
    public string Explain;
    /// <summary>
    /// 解锁等级
    /// </summary>
    public int Level;
    /// <summary>
    /// 难度
    /// </summary>
    public int Diffculty;
    /// <summary>
    /// 需要扣除的资源
    /// </summary>
    public int Clouded;
    /// <summary>
    /// 资源类型
    /// </summary>
    public int[] ResType;
    /// <summary>
    /// 资源数据
    /// </summary>
    public int[] ResNum;
    /// <summary>
    /// 物品ID
    /// </summary>
    public int[] ItemID;
    /// <summary>
    /// 物品数量
    /// </summary>
    public int[] ItemNum;
    /// <summary>
    /// 奖励ID
    /// </summary>
    public int[] RewardID;
    /// <summary>
    /// 所需积分
    /// </summary>
    public int[] RewardIntegral;
    /// <summary>
    /// 最高积分
    /// </summary>
    public int IntergralMax;
    /// <summary>
    /// 该活动持续时间
    /// </summary>
    public int Time;
    /// <summary>
    /// 关卡ID
    /// </summary>
    public int[] GuanKa;
    /// <summary>
    /// 据点ID
    /// </summary>
    public int[] JudianID;
    /// <summary>
    /// 主关卡
    /// </summary>
    public int[] MainGuanKa;

    #region Init
    /// <summary>
    /// Reads every field from the row keyed by id. InitDic only calls this with a positive group
    /// ID.
    /// </summary>
    public void Init(int id)
    {
        ID = id;

        var info = Singleton<TableDataManager>.GetInstance().family_pveTable;
        Name = info.GetString(id, "familypve_name");
        BGImg = info.GetString(id, "familypve_background");
        Explain = info.GetString(id, "familypve_explain");
        Level = info.GetInt(id, "familypve_lv");
        // FamilyPveFightItem shows one mark per difficulty level, up to three.
        Diffculty = info.GetInt(id, "familypve_difficulty");
        ResType = info.GetIntArray(id, "familypve_resourcetype");
        ResNum = info.GetIntArray(id, "familypve_resourcenum");
        ItemID = info.GetIntArray(id, "familypve_goods");
        ItemNum = info.GetIntArray(id, "familypve_value");
        RewardID = info.GetIntArray(id, "familypve_rewardid");
        RewardIntegral = info.GetIntArray(id, "familypve_rewardintegral");
        IntergralMax = info.GetInt(id, "familypve_integralmax");
        // FamilyPveFightItem multiplies this by 1000 before formatting it, so 90 becomes 90000.
        Time = info.GetInt(id, "familypve_time");
        GuanKa = info.GetIntArray(id, "familypve_guanka");
        JudianID = info.GetIntArray(id, "familypve_point");
        MainGuanKa = info.GetIntArray(id, "familypve_mainguanka");
        // Unlike the other columns, this one has no familypve_ prefix.
        Clouded = info.GetInt(id, "clouded");
    }
    #endregion
}
