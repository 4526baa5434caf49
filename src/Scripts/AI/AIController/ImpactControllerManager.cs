/*
 * Keeps track of the ImpactController components on one object and decides, per impact type,
 * whether a new impact stacks, replaces an old one or is dropped. Pause types keep one controller
 * per type and replace it only when the newcomer outlasts what is left of the old one. The single
 * shield slot always replaces. Other impacts stack unless flagged as initiative, in which case one
 * per type is kept. A replacement removes the old controller before the new one is added, which
 * reverses the old changes unless its end type is constant.
 */
using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// 可替換 持續狀態，只有當持續狀態的剩餘時間，低於新加持續狀態時效時，可替換
/// </summary>
public class ReplaceableImpactInfo
{
    /// <summary>
    /// This compares equal to null once the controller has destroyed itself on expiry.
    /// </summary>
    public ImpactController ImpactControllerData;
    /// <summary>
    /// Time.time in seconds when the impact was added, whereas durations are in milliseconds.
    /// </summary>
    public float StartTime;
}

public class ImpactControllerManager : MonoBehaviour
{
    /// <summary>
    /// At most one shield impact is held at a time.
    /// </summary>
    private ImpactController mShieldImpact;
    // 保存主动影响类型影响组件
    private Dictionary<int, ImpactController> mInitiativeImpacts = new Dictionary<int, ImpactController>();
    // 保存替换类型影响组件
    private Dictionary<int, ReplaceableImpactInfo> mReplaceableImpactInfos = new Dictionary<int, ReplaceableImpactInfo>();

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 添加新的持续影响组件
    /// </summary>
    /// <param name="data">持续影响数据，如加减属性，改变动画等持续一段时间状态的数据。</param>
    /// <param name="isInitiativeImpact">是否主动影响类型</param>
    public void AddImpact(ImpactData data, bool isInitiativeImpact = false)
    {
        // Range check over ImpactType values from PauseAnimation through PauseAttack, so it
        // depends on the enum's declared order. Flag and Snare buildings ignore these types
        // entirely.
        if(data.type >= ImpactType.PauseAnimation && data.type <= ImpactType.PauseAttack)
        {
            Building building = gameObject.GetComponent<Building>();
            if (building != null)
            {
                if (building.GetBuildingData().type == MapBuildingType.Flag || building.GetBuildingData().type == MapBuildingType.Snare)
                {
                    return;
                }
            }
        }

        // 若是替换类型，则需要添加或替换此类Impact
        if (data.type >= ImpactType.PauseAnimation && data.type <= ImpactType.PauseAttack)
        {
            // 若有同类Impact
            if (mReplaceableImpactInfos.ContainsKey((int)data.type))
            {
                // 检查是否已经被删除了
                if (mReplaceableImpactInfos[(int)data.type].ImpactControllerData == null)
                {
                    // 將紀錄刪除
                    mReplaceableImpactInfos.Remove((int)data.type);
                    // 加入此 impact
                    ImpactController impactControllerData = gameObject.AddComponent<ImpactController>();
                    // The old entry held a controller that had already expired, so the new impact
                    // goes in without a duration check.
                    impactControllerData.Init(data, this);
                    // 紀錄起來
                    ReplaceableImpactInfo info = new ReplaceableImpactInfo();
                    info.StartTime = Time.time;
                    info.ImpactControllerData = impactControllerData;
                    mReplaceableImpactInfos.Add((int)data.type, info);
                }
                else
                {
                    // 若原本此 impact 的剩餘時間 小於想要加入的 impact 時間
                    if (mReplaceableImpactInfos[(int)data.type].ImpactControllerData.GetData().GetDuration() - (Time.time - mReplaceableImpactInfos[(int)data.type].StartTime) * 1000.0f < data.GetDuration())
                    {
                        // 刪除舊有 impact
                        mReplaceableImpactInfos[(int)data.type].ImpactControllerData.RemoveImpact();
                        // 加入新的 impact
                        ImpactController impactControllerData = gameObject.AddComponent<ImpactController>();
                        impactControllerData.Init(data, this);
                        // The existing record is updated in place rather than removed and
                        // re-added.
                        mReplaceableImpactInfos[(int)data.type].ImpactControllerData = impactControllerData;
                        mReplaceableImpactInfos[(int)data.type].StartTime = Time.time;
                    }
                }
            }
            // 若無同類 Impact，則加入 Impact
            else
            {
                ImpactController impactControllerData = gameObject.AddComponent<ImpactController>();
                impactControllerData.Init(data, this);
                ReplaceableImpactInfo info = new ReplaceableImpactInfo();
                info.StartTime = Time.time;
                info.ImpactControllerData = impactControllerData;
                mReplaceableImpactInfos.Add((int)data.type, info);
            }
        }
        else if (data.type == ImpactType.SHIELD)
        {
            // Any existing shield is undone before the new one applies.
            RemoveShieldImpact();
            ImpactController impactControllerData = gameObject.AddComponent<ImpactController>();
            impactControllerData.Init(data, this);
            mShieldImpact = impactControllerData;
        }
        else
        {
            // 如果是主动影响类型影响，则先通过类型检测是不是已经存在此类效果，如果存在则先删除之前的效果，再添加新效果
            if (isInitiativeImpact && mInitiativeImpacts.ContainsKey((int)data.type))
            {
                // Removing the old one first reverses its effect and drops its entry before the
                // new impact is applied.
                mInitiativeImpacts[(int)data.type].RemoveImpact();
            }
            ImpactController impactControllerData = gameObject.AddComponent<ImpactController>();
            impactControllerData.Init(data, this);
            // 紀錄主動 impact
            if (isInitiativeImpact)
            {
                mInitiativeImpacts[(int)data.type] = impactControllerData;
            }
        }
    }

    /// <summary>
    /// Forgets the shield without undoing it; the shield's own undo calls this.
    /// </summary>
    public void ClearShieldImpact()
    {
        mShieldImpact = null;
    }

    public void RemoveShieldImpact()
    {
        if (mShieldImpact != null)
        {
            mShieldImpact.RemoveImpact();
            ClearShieldImpact();
        }
    }

    /// <summary>
    /// Every ImpactController calls this when it ends, but only initiative entries are tracked
    /// here, and they are looked up by type alone.
    /// </summary>
    public void RemoveImpact(ImpactData data)
    {
        if (mInitiativeImpacts.ContainsKey((int)data.type))
        {
            Destroy(mInitiativeImpacts[(int)data.type]);
            mInitiativeImpacts.Remove((int)data.type);
        }
    }
}
