namespace Common.Tools
{
    /// <summary>The shop partitions by id.</summary>
    public enum ShopType
    {
        Normal = 1,
        Activite = 2,
        RYShop = 3,
        promotion = 5,
    }
}
