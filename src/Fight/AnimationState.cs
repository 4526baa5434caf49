/// <summary>
/// 角色动画状态，数值即 AnimationController.AnimationNames 的下标
/// </summary>
public enum AnimationState
{
    none = -1,
    idle = 0,
    move = 1,
    attack = 2,
    skill = 3,
    death = 4,
    dead = 5,
}
