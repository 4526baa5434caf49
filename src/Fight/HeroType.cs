/// <summary>
/// 英雄职业（ArmyHeroData.type）
/// </summary>
public enum HeroType
{
    THRD_CLASS = 3,     // 第三类（医疗），出战时排在最前
}
