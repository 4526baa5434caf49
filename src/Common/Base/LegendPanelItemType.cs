namespace Common.Base
{
    /// <summary>What a legend panel item shows.</summary>
    public enum LegendPanelItemType
    {
    }
}
