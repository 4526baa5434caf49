namespace Common.Base
{
    /// <summary>The stage of the family battle season, as the server numbers it.</summary>
    public enum FamilyPVPStage
    {
        NONE,
        SIGN_UP,
        FIGHT_READY,
        FIGHT,
        REWARD,
    }
}
