namespace Common.Base
{
    /// <summary>What a shop good is.</summary>
    public enum ShopItemType
    {
        Item = 1,
        Hero,
        Treasure,
        Trap,
        Squad,
    }
}
