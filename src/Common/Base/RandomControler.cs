/*
 * Random helpers on Unity's shared generator: inclusive integers, and points spread evenly over a
 * horizontal disc.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common.Base
{
    /// <summary>
    /// 随机数工具
    /// </summary>
    public class RandomControler : Singleton<RandomControler>
    {
        /// <summary>
        /// [min, max] 内的随机整数
        /// </summary>
        public int GetARandomValue(int min, int max)
        {
            // The int overload of Random.Range excludes max, hence the +1: min 1 and max 6 give
            // Range(1, 7), which returns one of 1 to 6.
            return Random.Range(min, max + 1);
        }

        /// <summary>
        /// 以 center 为圆心、radius 为半径的圆内 count 个随机点（y 与圆心相同）
        /// </summary>
        public List<Vector3> GetAVector03(Vector3 center, int radius, int count)
        {
            List<Vector3> points = new List<Vector3>(count);
            for (int i = 0; i < count; i++)
            {
                float angle = Random.Range(0f, Mathf.PI * 2f);
                // The square root spreads points evenly by area, so the inner half radius holds a
                // quarter of the points, not half.
                float distance = radius * Mathf.Sqrt(Random.value);
                points.Add(new Vector3(center.x + Mathf.Cos(angle) * distance, center.y, center.z + Mathf.Sin(angle) * distance));
            }
            return points;
        }
    }
}
