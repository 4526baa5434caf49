///攻击self的结果
public enum EFightResult
{
    Succese,		//守家胜利
    Fail,		//守家失败
    /// <summary>
    /// NONE is 10, so the default 0 means Succese, not NONE.
    /// </summary>
    NONE = 10,
}
