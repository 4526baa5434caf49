/*
 * Position is in screen pixels; DeltaTime is that frame's Time.deltaTime.
 */
using UnityEngine;

/// <summary>
/// 拖动地图时一帧的鼠标/触点位置和帧时长，用于松手后的惯性移动
/// </summary>
public class DragMouseInfo
{
    public Vector2 Position;
    public float DeltaTime;
}
