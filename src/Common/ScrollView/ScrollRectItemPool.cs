/*
 * Recycles scroll view item instances through an ObjectPool. GetObjectFromPool takes an item from
 * the pool, fills it with data and records it as in use in both mCacheDic, keyed by transform
 * instance ID, and mCacheList. ReturnObjectToPool removes both records and hands the item back.
 * RemoveItem and UpdataItem find a live item by its Index, and OnDispose drops all references so
 * the next GetObjectFromPool starts with a new prefab and pool.
 */
using System.Collections.Generic;
using Common.Base;
using UnityEngine;
public class ScrollRectItemPool : MonoBehaviour
{
    private ObjectPool<BaseScrollRectItem> mPool;//对象池
    private Transform mTf;
    private BaseScrollRectItem mPrefab;



    /// <summary>
    /// In-use items keyed by transform instance ID; ReturnObjectToPool must be given that same ID.
    /// </summary>
    private Dictionary<int, BaseScrollRectItem> mCacheDic = new Dictionary<int, BaseScrollRectItem>();
    private List<BaseScrollRectItem> mCacheList = new List<BaseScrollRectItem>();//缓存当前正在使用的实体

    private Transform Tras
    {
        get
        {
            if (mTf == null)
            {
                mTf = this.transform;
            }
            return mTf;
        }
    }

    /// <summary>
    /// 复用
    /// </summary>
    /// <param name="instanceId">实体ID</param>
    public BaseScrollRectItem ReturnObjectToPool(int instanceId)
    {
        BaseScrollRectItem item = null;
        if (mCacheDic.TryGetValue(instanceId, out item))
        {
            mCacheDic.Remove(instanceId);
            // Moves the item under the pool's own transform, keeping its local layout values, and
            // hides it before it goes back into the pool.
            item.rectTransform.SetParent(Tras, false);
            item.Active = false;
            item.OnDispose();

            mPool.DisposeObject(item);
            mCacheList.Remove(item);
        }
        else
        {
            // An unknown ID is only logged, and null is returned.
            GLogger.LogErrInfo("EasyObjectPool", "ReturnObjectToPool is not font");
        }
        return item;
    }

    public BaseScrollRectItem GetObjectFromPool(GameObject go, object obj)
    {
        // The first call fixes the prefab; go is ignored after that until OnDispose clears it.
        if (mPrefab == null)
        {
            mPrefab = go.GetComponent<BaseScrollRectItem>();
        }
        if (mPool == null)
        {
            mPool = new ObjectPool<BaseScrollRectItem>(OnCreate, OnClean);
        }
        BaseScrollRectItem item = mPool.GetObject();
        mCacheDic[item.transform.GetInstanceID()] = item;
        item.UpdateData(obj);
        mCacheList.Add(item);
        return item;
    }

    private BaseScrollRectItem OnCreate()
    {
        return GameObject.Instantiate<BaseScrollRectItem>(mPrefab);
    }

    private void OnClean(BaseScrollRectItem item)
    {
        item.OnDispose();

        Destroy(item.gameObject);
        item = null;
    }

    public void RemoveItem(int idx)
    {
        int count = mCacheList.Count;
        for (int i = 0; i < count; i++)
        {
            // Only the first item with this index is returned. The break also matters because
            // ReturnObjectToPool shrinks mCacheList while count stays cached.
            if (mCacheList[i].Index == idx)
            {
                ReturnObjectToPool(mCacheList[i].rectTransform.GetInstanceID());
                break;
            }
        }
    }

    public void UpdataItem(int idx, object obj)
    {
        int count = mCacheList.Count;
        for (int i = 0; i < count; i++)
        {
            if (mCacheList[i].Index == idx)
            {
                mCacheList[i].UpdateData(obj);
                break;
            }
        }
    }

    public void OnDispose()
    {
        if (mCacheDic != null)
        {
            mCacheDic.Clear();
        }
        if (mPool != null)
        {
            mPool.Clear();
        }
        mPool = null;
        if (mCacheList != null)
        {
            mCacheList.Clear();
        }

        mTf = null;
        mPrefab = null;
    }
}
