/// <summary>
/// 请注意，这里都是以方向相反的一面来计数的
/// </summary>
public enum SkillTargetSide
{
    /// <summary>
    /// All 3 numerically equals Mine | Enemy; 0 matches no member.
    /// </summary>
    Mine = 1,   // 蓝色 1
    Enemy = 2,  // 红色 2
    All = 3,    // 紫色 3
}
