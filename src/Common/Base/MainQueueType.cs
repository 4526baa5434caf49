namespace Common.Base
{
    /// <summary>The work queues of the town.</summary>
    public enum MainQueueType
    {
        BUILDING_QUEUE,
        BLACKSMITH_SHOP_QUEUE,
        INTERIOR_QUEUE,
    }
}
