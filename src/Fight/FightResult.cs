/// <summary>
/// 战斗进行状态：与 EFightResult 同一编号，Fight_Playing 即尚无结果
/// </summary>
public enum FightResult
{
    Fight_Playing = EFightResult.NONE,
}
