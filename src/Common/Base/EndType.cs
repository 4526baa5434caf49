namespace Common.Base
{
    /// <summary>
    /// 影响结束时属性的处理（impacts 表 endtype）：constant 保留改变，clear 还原
    /// </summary>
    public enum EndType
    {
        constant = ImpactEndType.NotClear,
        clear = ImpactEndType.Clear,
    }
}
