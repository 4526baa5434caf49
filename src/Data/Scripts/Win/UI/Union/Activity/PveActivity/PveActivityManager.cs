/*
 * Singleton that holds the PVE activity's purchase count, remaining attack count and opened level
 * ids, and reports whether the big map has a PVE activity point.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;
using Common.Tools;
using Common.Utils;
using NetProto;
    
public  class PveActivityManager : Singleton<PveActivityManager>
{
    public int mBuyNum;

    //剩余攻打次数
    public int mAttNum;

    //已开启副本层数
    public List<uint> mLevelIds = new List<uint>();
    
    public void SetLevelIds(List<uint> ids)
    {
        // Keeps the caller's list object, so later changes to it show through GetLevelIds.
        mLevelIds = ids;
    }

    public List<uint> GetLevelIds()
    {
        return mLevelIds;
    }

    public void SetBuyNum(int num)
    {
        mBuyNum = num;
    }

    public int GetBuyNum()
    {
        return mBuyNum;
    }

    public void SetAttNum(int num)
    {
        mAttNum = num;
        // The field is set before the broadcast, so listeners read the new value through
        // GetAttNum.
        Messenger.Broadcast("REMAIN_PVE_ATTACK_COUNT_CHANGE");
    }

    public int GetAttNum()
    {
        return mAttNum;
    }

    public bool IsOpen
    {
        // Skips non-ACT points and returns true at the first whose boss id maps to a PVE point
        // type; with no such point it returns false.
        get
        {
            var points = MapDataManager.GetInstance().GetMapPointCollect();
            foreach (var point in points)
            {
                if (point.Value.PointType != BigMapPointType.ACT) continue;
                int pointType = TableDataManager.GetInstance().bosspointTable.GetInt((int)point.Value.ActPoint.boss_id, "pointtype");
                ActPointTypt type = (ActPointTypt)pointType;
                if (type == ActPointTypt.PVE) return true;
            }
            return false;
        }
    }
}
