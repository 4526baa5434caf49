namespace Common.Base
{
    /// <summary>The tavern explore kinds.</summary>
    public enum ExploreShowTye
    {
        Single,
        Ten,
        Free10,
    }
}
