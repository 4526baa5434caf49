  /// <summary>
  /// Eight family panel identifiers with explicit values 0 through 7, one per member.
  /// </summary>
  public enum RightPanelType
  {
      FamilyInfoPartPanel = 0,
      FamilyMemberPartPanel = 1,
      FamilyScienceResearchPartPanel = 2,
      FamilySearchPartPanel = 3,
      FamilySearchResultPartPanel = 4,
      FamilyCreateFamilyPartPanel = 5,
      FamilyJoinPanel = 6,
      FamilyDonatePartPanel = 7
  }
