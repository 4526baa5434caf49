/// <summary>
/// Friend is 0, so an unset state reads as already added.
/// </summary>
public enum FriendState
{
    ///已添加
    Friend = 0,
    ///认识的人
    MayKnow = 1,
    ///搜索结果
    SearchResult = 2,
    ///请求列表
    Request = 3
}
