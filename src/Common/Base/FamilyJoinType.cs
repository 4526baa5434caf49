namespace Common.Base
{
    /// <summary>How a family takes new members.</summary>
    public enum FamilyJoinType
    {
        AllOk,
        NeedAgree,
        Close,
    }
}
