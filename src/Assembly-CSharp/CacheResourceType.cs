/// <summary>
/// 缓存资源类型
/// </summary>
public enum CacheResourceType
{
    /// <summary>
    /// 默认 不缓存
    /// </summary>
    NONE = -1,
    /// <summary>
    /// 音频剪辑
    /// </summary>
    AUDIO_CLIP = 0,
    /// <summary>
    /// 技能物件
    /// </summary>
    SKILL_GAMEOBJECT = 1,
    /// <summary>
    /// 材质
    /// </summary>
    MATERIAL = 2,
    /// <summary>
    /// 光效_循环使用
    /// </summary>
    CIRCLE_USE = 3,
    /// <summary>
    /// 技能预效果
    /// </summary>
    SKILL_PRE_EFFECT = 3,
    /// <summary>
    /// 光效_统一放在一个物体上
    /// </summary>
    EFFECT = 4,
    /// <summary>
    /// CIRCLE_USE and SKILL_PRE_EFFECT both hold 3 and compare equal; ONE_TIME_USE 5 is unique.
    /// </summary>
    ONE_TIME_USE = 5,
}
