using UnityEngine;

/// <summary>
/// 挂上后 LifeTime 秒销毁所在物体（临时特效）
/// </summary>
public class GameObjectAutoDestroy : MonoBehaviour
{
    public float LifeTime;

    void Start()
    {
        Destroy(gameObject, LifeTime);
    }
}
