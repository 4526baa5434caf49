/*
 * Scales the object uniformly by one factor.
 */
using UnityEngine;

/// <summary>
/// 特效整体缩放（界面中展示模型时按模型缩放调整特效大小）
/// </summary>
public class ParticleScale : MonoBehaviour
{
    public void SetScale(float scale)
    {
        transform.localScale = Vector3.one * scale;
    }
}
