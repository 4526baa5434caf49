/// <summary>
/// 小城堡状态
/// </summary>
public enum SmallCastleState
{
    /// <summary>
    /// Later states take 1 to 4: PVP, BOSS, UNLOCK, LOCK.
    /// </summary>
    NONE = 0,
    //可挑战
    PVP,
    //boss战
    BOSS,
    //解锁
    UNLOCK,
    //锁定
    LOCK,
}
