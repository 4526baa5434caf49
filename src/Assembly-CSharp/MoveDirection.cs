/// <summary>
/// 行军方向
/// </summary>
public enum MoveDirection
{
    UP = 0,
    DOWN = 1,
    RIGHT = 2,
    LEFT = 3,
    /// <summary>
    /// FREEDOM takes 4, one past LEFT's explicit 3.
    /// </summary>
    FREEDOM
}
