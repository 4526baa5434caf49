namespace Common.Base
{
    /// <summary>What the family canvas shows when opened with FamilyCanvas.SetShowFamily (its OpenFromType).</summary>
    public static class eFamilyShow
    {
        public const int BaseInfo = 1;
    }
}
