namespace Common.Base
{
    /// <summary>What the player information popup was opened from.</summary>
    public enum PlayerSource
    {
        BossActivity,
    }
}
