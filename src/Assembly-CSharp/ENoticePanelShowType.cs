/// <summary>
/// 公告界面显示用类型
/// </summary>
public enum ENoticePanelShowType
{
    /// <summary>
    /// ANNOUNCEMENT and SERVER_LIST take implicit values 1 and 2 after NONE.
    /// </summary>
    NONE = 0,
    /// <summary>
    /// 公告
    /// </summary>
    ANNOUNCEMENT,
    /// <summary>
    /// 服务器列表
    /// </summary>
    SERVER_LIST
}
