/*
 * NONE is 0, the default value of an unset field.
 */
namespace Common.Base
{
    /// <summary>
    /// 主城中点击建筑的来源：点建筑本身，或点建筑上方的队列图标
    /// </summary>
    public enum BuildingClickType
    {
        NONE,
        QUEUE_ICON,
    }
}
