/// <summary>
/// 陷阱/图腾的等级状态（MapBuilding.IsMaxLevel 的值）
/// </summary>
public class BuildLevelType
{
    public const int MaxLevel_Not_Express = 1;  // 未到当前品阶的等级上限，可升级
    public const int Max_Level_No_Express = 2;  // 到了当前品阶的等级上限，需进阶
    public const int Max_Level_Express = 3;     // 已到最高等级
}
