/// <summary>
/// 战斗结果的编号（首项为 0，与 EFightResult.Succese 同号：活动 PVE 胜利后才发 pveact_result）
/// </summary>
public enum FightResult
{
    Fight_Playing,
}
