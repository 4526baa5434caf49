namespace Common.Base
{
    /// <summary>The tavern explore kinds: the PubHomePage.Refresh type each reply refreshes.</summary>
    public enum ExploreShowTye
    {
        Single = 2,
        Ten = 3,
        Free10 = 1,
    }
}
