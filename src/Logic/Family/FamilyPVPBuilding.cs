/*
 * Holds a family PVP building's state and its defenders.
 */
using System;
using System.Collections.Generic;
using Common.Base;

public class FamilyPVPBuilding
{
    public UInt32 BuildingID;
    public int BuildingType;
    public UInt32 IsLose;
    public UInt32 IsFighting;

    /// <summary>
    /// Starts empty, so it is never null after construction.
    /// </summary>
    public List<FamilyPVPDefenseUser> DefenseUsers = new List<FamilyPVPDefenseUser>();
}
