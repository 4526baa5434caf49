/// <summary>
/// 军队所属方（录像中按数值记录：1 进攻 2 防守）
/// </summary>
public enum ArmySide
{
    None = 0,
    Attack = 1,
    Defend = 2,
    Neutral = 3,
    All = 4,
}
