/*
 * Tracks the current timed online reward: its id, the seconds already credited toward it, and the
 * server time when these were recorded. LastTime turns them into the milliseconds still to wait,
 * and SetRewardTime resets them whenever a new reward is reported.
 */
using Common.Base;

public class OnLineRewardManager : Singleton<OnLineRewardManager>
{
    //奖励ID
    public int mRewardID { get; set; }

    //奖励时间（s）
    private uint mRewardTime;

    //领取时间
    private ulong mGetTime;

    /// <summary>
    /// 剩余时间（ms）
    /// </summary>
    /// <value>The last time.</value>
    public ulong LastTime
    {
        get
        {
            if (mGetTime != 0)
            {
                int rewardTime = TableDataManager.GetInstance().timechestTable.GetInt(mRewardID, "times");
                ulong curTime = ServerTimer.GetInstance().GetServerTime();
                ulong offTime = curTime > mGetTime ? curTime - mGetTime : 0;
                // Remaining = (table seconds − credited seconds) × 1000 − elapsed. For example,
                // times 600, credited 120 and 30000 elapsed gives 480000 − 30000 = 450000. Once
                // elapsed reaches the gap, 0 is returned.
                if (rewardTime > mRewardTime && (ulong)((rewardTime - mRewardTime) * 1000) > offTime)
                {
                    return (ulong)(rewardTime - mRewardTime) * 1000 - offTime;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// 设置时间
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <param name="time">Time.</param>
    public void SetRewardTime(int id, uint time)
    {
        mRewardID = id;
        mRewardTime = time;
        if (mRewardID > 0)
        {
            int rewardTime = TableDataManager.GetInstance().timechestTable.GetInt(mRewardID, "times");
            // A zero mGetTime makes LastTime report 0, meaning the reward is claimable now.
            if (rewardTime > mRewardTime)
            {
                mGetTime = ServerTimer.GetInstance().GetServerTime();
            }
            else
            {
                mGetTime = 0;
            }
        }
        else
        {
            mGetTime = 0;
        }
    }
}
