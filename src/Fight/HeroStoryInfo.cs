/// <summary>
/// 英雄故事分组信息（ArmyHeroManager 按分组保存）
/// </summary>
public class HeroStoryInfo
{
}
