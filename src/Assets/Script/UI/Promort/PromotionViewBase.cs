/*
 * Base for the per-tab promotion views. Subclasses register events in AddEvent when Start runs,
 * redraw through Show each time Data is assigned, and release everything through RemoveEvent and
 * OnDispose on destroy.
 */
using UnityEngine;

public abstract class PromotionViewBse : MonoBehaviour
{
    public PromontionTabTogVo mData;  //显示数据

    private void Start()
    {
        AddEvent();
    }

    private void OnDestroy()
    {
        RemoveEvent();
        OnDispose();
        mData = null;
    }

    public PromontionTabTogVo Data
    {
        get
        {
            return mData;
        }
        set
        {
            mData = value;
            // Show can run before Start when Data is set right after instantiation.
            Show(mData);
        }
    }
    /// <summary>
    /// 显示数据，更新面板
    /// </summary>
    /// <param name="data"></param>
    protected abstract void Show(PromontionTabTogVo data);
    /// <summary>
    /// 添加事件
    /// </summary>
    protected abstract void AddEvent();
    /// <summary>
    /// 移除所有事件
    /// </summary>
    protected abstract void RemoveEvent();
    /// <summary>
    /// 释放资源
    /// </summary>
    protected abstract void OnDispose();
}
