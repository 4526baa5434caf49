/// <summary>
/// 使用者可以描述 IIkillTreasureData, 粘接效果器和技能效果
/// </summary>
public interface SkillTreasureData : SkillBaseData {
    /// <summary>
    /// 初始化技能能量
    /// </summary>
    int SkillNeedPowerBase { get; set; }
    /// <summary>
    /// 技能能量增量
    /// </summary>
    int SkillNeedPowerAdd { get; set; }
    /// <summary>
    /// 技能类型
    /// </summary>
    SkillKind Kind { get; }
}
