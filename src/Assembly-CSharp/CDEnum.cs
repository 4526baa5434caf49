/// <summary>
/// 武将技能与行军时间
/// </summary>
public enum CaptainSkillType 
{
    /// <summary>
    /// NONE is 0, the default for an uninitialised captain skill type.
    /// </summary>
    NONE = 0,
    /// <summary>
    /// 冰魄旋风
    /// </summary>
    BINGXUANFENG = 1,
    /// <summary>
    /// 冰霜突袭
    /// </summary>
    BINGSHUANGTUXI = 2,
}
