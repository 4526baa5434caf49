namespace Common.Base
{
    /// <summary>Result codes of hero actions (0 = success).</summary>
    public enum HeroActionCode
    {
        SUCCEED,
    }
}
