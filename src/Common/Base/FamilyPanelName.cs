namespace Common.Base
{
    /// <summary>The family map panels, in the order UIFamilyMapRoot holds them.</summary>
    public enum FamilyPanelName
    {
        UIFamilyPveCanvas,
        UIFamilyDomainCanvas,
        UIFamilyPVPEntryCanvas,
        UIFamilyPVPCanvas,
    }
}
