/*
 * Holds a building's id and type plus the ids of the players on it.
 */
using System;
using System.Collections.Generic;
using Common.Base;

public class FamilyDomainBuilding
{
    public UInt32 BuildingID;
    public int BuildingType;

    /// <summary>
    /// Starts empty, never null.
    /// </summary>
    public List<UInt64> Players = new List<UInt64>();
}
