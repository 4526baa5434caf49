/*
 * Pairs a Unity GameObject with the integer NeedRadarLevel it carries.
 */
using UnityEngine;

public struct CloudStruct
{
    public int NeedRadarLevel;
    public GameObject CloudGO;
}
