namespace Common.Base
{
    /// <summary>
    /// What the family canvas shows, as FamilyManager.OpenFromType holds it (see FamilyCanvas.InitOnOpenOrUpdate): 1 the
    /// player's own family (opened from the family canvas); 3 another family picked from the recommended or search list
    /// (closing goes back to 0).
    /// </summary>
    public static class FamilyOpenFromType
    {
        public const int MyFamily = 1;
        public const int FamilyCanvas = 1;
        public const int Top10Fml = 3;
    }
}
