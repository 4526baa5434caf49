using Common.Base;

/// <summary>
/// 飞行经验点的统计（FlyingExpPoint 销毁时计数）
/// </summary>
public class FlyingExpPointControler : MonoSceneSingleton<FlyingExpPointControler>
{
    public int destroyNum;
}
