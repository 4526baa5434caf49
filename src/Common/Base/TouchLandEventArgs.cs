/*
 * Event data carrying the world position of a touch on the ground.
 */
using System;
using UnityEngine;

namespace Common.Base
{
    /// <summary>
    /// 点到地面：点中的世界坐标
    /// </summary>
    public class TouchLandEventArgs : EventArgs
    {
        public Vector3 pos;
    }
}
