/// <summary>
/// Values start at 1, so default(SkillType) is 0 and names no member.
/// </summary>
public enum SkillType
{
    Once = 1,
    Standing = 2,
    Rand = 3,//随机
}
