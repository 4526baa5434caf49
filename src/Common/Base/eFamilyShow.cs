namespace Common.Base
{
    /// <summary>What the family canvas shows when opened with FamilyCanvas.SetShowFamily (its OpenFromType).</summary>
    public static class eFamilyShow
    {
        public const int BaseInfo = FamilyOpenFromType.Top10Fml;   // another family's info (FamilyCanvas.GoStatus3)
    }
}
