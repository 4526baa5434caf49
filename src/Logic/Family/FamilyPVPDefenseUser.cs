/*
 * Holds one defender's profile and state in family PVP.
 */
using System;
using Common.Base;

public class FamilyPVPDefenseUser
{
    public UInt64 Guid;
    public string Name;
    public UInt32 Level;
    public UInt32 Head;
    public UInt32 CupNum;
    public UInt32 IsLose;
}
