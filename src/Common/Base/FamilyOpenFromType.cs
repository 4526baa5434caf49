namespace Common.Base
{
    /// <summary>
    /// Where the family panel was opened from, as FamilyManager.OpenFromType holds it: 0 for the player's own family
    /// (from the family canvas); 4 for another family picked from the top-ten list (closing goes back to 0).
    /// </summary>
    public static class FamilyOpenFromType
    {
        public const int MyFamily = 0;
        public const int FamilyCanvas = 0;
        public const int Top10Fml = 4;
    }
}
