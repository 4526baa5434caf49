namespace Common.Base
{
    /// <summary>What a shop good is (the shop table's salegoodstype).</summary>
    public enum ShopItemType
    {
        Hero = 100,
        Treasure,
        Item,
        Trap,
        Squad,
    }
}
