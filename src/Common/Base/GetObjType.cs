namespace Common.Base
{
    /// <summary>The kind of thing the "you got" panel shows.</summary>
    public enum GetObjType
    {
        Hero,
        Captain,
        Chancel,
        Item,
        Source,
        Treasure,
        Trigger,
    }
}
