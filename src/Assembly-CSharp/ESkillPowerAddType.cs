/// <summary>
/// 在战斗中会使技能缓存值增加的类型
/// </summary>
public enum ESkillPowerAddType
{
    /// <summary>
    /// NONE 0 is the default; BUILDING_DESTROY is the only other member.
    /// </summary>
    NONE = 0,
    /// <summary>
    /// 摧毁建筑物
    /// </summary>
    BUILDING_DESTROY = 1,
}
