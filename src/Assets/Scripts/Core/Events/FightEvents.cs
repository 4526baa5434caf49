/*
 * Event arguments carrying the main building's world position, for moving the camera toward it.
 */
using System;
using UnityEngine;

/// <summary>
/// 摄像机移动到主建筑
/// </summary>
public class EventArgsCameraMoveTowardMainBuilding : EventArgs
{
    public Vector3 MainBuildingPosition;
    public EventArgsCameraMoveTowardMainBuilding(Vector3 position)
    {
        MainBuildingPosition = position;
    }
}
