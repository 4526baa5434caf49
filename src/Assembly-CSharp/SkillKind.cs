/// <summary>
/// 技能类型
/// </summary>
public enum SkillKind
{
    /// <summary>
    /// Values are sparse, 0, 6 and 101; other numbers match no member.
    /// </summary>
    NormalSkill=0,
    SummonSkill = 6,
    CAPTAIN_SKILL = 101,
}
