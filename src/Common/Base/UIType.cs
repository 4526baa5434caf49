namespace Common.Base
{
    /// <summary>Screens opened from the promotions.</summary>
    public enum UIType
    {
        SyssvrShop = 6,   // the limited shop: PromotionView_6
    }
}
