namespace Common.Base
{
    /// <summary>What a domain defence slot shows.</summary>
    public enum DomainDefenseSetPlayerInfoShowType
    {
        PLAYER,
        ADD,
        LOCK,
    }
}
