/*
 * Holds the client-side state of the guild PVE activity: the current group, score, claimed
 * rewards, timers and a cache of checkpoint objects keyed by checkpoint id. Assigning NowGroupID
 * loads the group's table row through InitDic, which builds the checkpoint cache and the
 * checkpoint-to-stronghold map. RefresPoint and UpdateCheckpoint then copy server status onto the
 * cached checkpoints and record passed ids. The getters return the internal collections
 * themselves, so UI code reads the same objects the manager updates.
 */
using Common.Base;
using NetProto;
using System.Collections.Generic;
using UnityEngine;

public class FamilyPveManager : Singleton<FamilyPveManager>
{
    /// <summary>
    /// 玩家当前关卡组
    /// </summary>
    public int NowGroupID
    {
        get
        {
            return GroupID;
        }
        // Writes the backing field first because InitDic reads NowGroupID, which returns GroupID.
        // Any assignment, even of the same value, rebuilds the group data.
        set
        {
            GroupID = value;
            InitDic();
        }
    }
    /// <summary>
    /// 我的积分
    /// </summary>
    public int NowScore
    {
        get; set;
    }
    /// <summary>
    /// 领取个人的奖励
    /// </summary>
    public List<uint> GetRewardID
    {
        get; set;
    }
    /// <summary>
    /// 活动结束时间
    /// </summary>
    public ulong EndTime
    {
        get; set;
    }
    /// <summary>
    /// 已经刷新次数
    /// </summary>
    public uint BattleNum
    {
        get; set;
    }
    /// <summary>
    /// 个人攻城次数
    /// </summary>
    public uint MyBattleNum
    {
        get; set;
    }

    /// <summary>
    /// 玩家当前贡献度组
    /// </summary>
    public int GroupID;

    /// <summary>
    /// Ids reported as passed. RefresPoint and UpdateCheckpoint append to it and only ResetData
    /// empties it, so an id reported twice is stored twice; readers use Contains.
    /// </summary>
    private List<int> mPassedCheckPointIDs = new List<int>();

    private FamilyPVEFightData mNowGroupData;
    private Dictionary<int, FamilyPveCheckPoint> mDic = new Dictionary<int, FamilyPveCheckPoint>();
    private Dictionary<int, int> mCheckpointAndStronghold = new Dictionary<int, int>();

    /// <summary>
    /// 战斗标识
    /// </summary>
    public uint battle_Flag = 0;

    #region ResetData

    /// <summary>
    /// ResetData
    /// </summary>
    public void ResetData()
    {
        GroupID = 0;
        // Goes through the setter, whose InitDic call returns at once for zero, so no table row is
        // loaded.
        NowGroupID = 0;
        NowScore = 0;
        GetRewardID.Clear();
        EndTime = 0;
        BattleNum = 0;
        MyBattleNum = 0;
        mNowGroupData = null;
        mDic.Clear();
        mCheckpointAndStronghold.Clear();
        mPassedCheckPointIDs.Clear();
    }

    #endregion

    #region InitDic

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitDic()
    {
        if (NowGroupID <= 0)
        {
            return;
        }
        mNowGroupData = new FamilyPVEFightData();
        mNowGroupData.Init(NowGroupID);

        // Only the stronghold map is cleared. mDic keeps checkpoints from earlier groups and the
        // loop reuses any that are already cached, so their server status survives a group change.
        mCheckpointAndStronghold.Clear();

        for (int i = 0; i < mNowGroupData.GuanKa.Length; i++)
        {
            // GuanKa and JudianID are paired by index, so JudianID needs at least as many entries
            // as GuanKa. Dictionary.Add throws if a checkpoint id repeats.
            mCheckpointAndStronghold.Add(mNowGroupData.GuanKa[i], mNowGroupData.JudianID[i]);

            if (mDic.ContainsKey(mNowGroupData.GuanKa[i]))
                continue;

            FamilyPveCheckPoint data = new FamilyPveCheckPoint();
            data.Init(mNowGroupData.GuanKa[i]);
            mDic[mNowGroupData.GuanKa[i]] = data;
        }

        // Main checkpoints must also be listed in GuanKa; an id missing from the cache is only
        // logged, not created.
        for (int i = 0; i < mNowGroupData.MainGuanKa.Length; i++)
        {
            if (mDic.ContainsKey(mNowGroupData.MainGuanKa[i]))
            {
                mDic[mNowGroupData.MainGuanKa[i]].IsMainGK = true;
            }
            else
            {
                GLogger.LogError("公会讨伐关卡数据错误，客户端表没有此ID+" + mNowGroupData.MainGuanKa[i]);
            }
        }
    }

    #endregion

    /// <summary>
    /// 刷新据点
    /// </summary>
    /// <param name="list"></param>
    public void RefresPoint(List<msg_coc_pvegk> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            int tempKey = list[i].guanka_id;
            if (mDic.ContainsKey(tempKey))
            {
                // Any positive flag counts as true, e.g. is_pass 2 gives IsPass true and 0 gives
                // false. Ids not in the cache are logged and skipped, unlike in UpdateCheckpoint.
                mDic[tempKey].IsPass = list[i].is_pass > 0 ? true : false;
                mDic[tempKey].IsUnderAttack = list[i].is_op > 0 ? true : false;
                mDic[tempKey].WinNum = (int)list[i].win_n;

                if (list[i].is_pass > 0)
                {
                    mPassedCheckPointIDs.Add(list[i].guanka_id);
                }
            }
            else
            {
                GLogger.LogError("公会讨伐关卡数据错误，客户端表没有此ID+" + tempKey);
            }
        }
    }


    /// <summary>
    /// 获得讨伐配置表
    /// </summary>
    /// <returns></returns>
    public FamilyPVEFightData GetPveFightNowData()
    {
        return mNowGroupData;
    }

    /// <summary>
    /// 获取关卡
    /// </summary>
    public Dictionary<int, FamilyPveCheckPoint> GetAllCheckpoint()
    {
        return mDic;
    }

    /// <summary>
    /// 更新关卡
    /// </summary>
    public void UpdateCheckpoint(msg_coc_pvegk point)
    {
        if (mDic.ContainsKey(point.guanka_id))
        {
            mDic[point.guanka_id].WinNum = (int)point.win_n;
            mDic[point.guanka_id].IsUnderAttack = (point.is_op > 0 ? true : false);
            mDic[point.guanka_id].IsPass = (point.is_pass > 0 ? true : false);
        }
        else
        {
            // An id not yet cached is built from the checkpoint table and added, so single updates
            // can grow the cache beyond the group's GuanKa list. Such entries keep IsMainGK false.
            FamilyPveCheckPoint data = new FamilyPveCheckPoint();
            data.Init(point.guanka_id);
            data.WinNum = (int)point.win_n;
            data.IsUnderAttack = (point.is_op > 0 ? true : false);
            data.IsPass = (point.is_pass > 0 ? true : false);
            mDic.Add(point.guanka_id, data);
        }

        if (point.is_pass > 0)
        {
            mPassedCheckPointIDs.Add(point.guanka_id);
        }
    }

    /// <summary>
    /// 获取关卡和据点对应关系
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, int> GetCheckpointAndStrongholdData()
    {
        return mCheckpointAndStronghold;
    }

    public List<int> GetPassedCheckPointIDs()
    {
        return mPassedCheckPointIDs;
    }

}
