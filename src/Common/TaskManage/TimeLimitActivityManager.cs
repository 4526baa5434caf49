/*
 * Keeps limited-time offers keyed by id, filled from push messages and queried for the ones still
 * open.
 */
using System.Collections.Generic;
using Common.Base;
using NetProto;

public class TimeLimitActivityManager : Singleton<TimeLimitActivityManager>
{
    private Dictionary<uint, TimeLimitActivityData> mLimitActivityDatas = new Dictionary<uint, TimeLimitActivityData>();

    public TimeLimitActivityManager()
    {
    }

    public Dictionary<uint, TimeLimitActivityData> GetLimitActivityDatas() {
        return mLimitActivityDatas;
    }

    /// <summary>
    /// A push with a nonzero result is ignored. Known ids are re-initialised in place and new ids
    /// get a new entry; entries absent from the push stay until RemoveActivity drops them.
    /// </summary>
    public void OnAct_limit_push(msg_g2c_act_limit_push msg) {
        if (msg.result == 0) {
            for (int i = 0; i < msg.act_info.Count; i++)
            {
                if (mLimitActivityDatas.ContainsKey(msg.act_info[i].id))
                {
                    mLimitActivityDatas[msg.act_info[i].id].Init(msg.act_info[i]);
                }
                else
                {
                    TimeLimitActivityData data = new TimeLimitActivityData();
                    data.Init(msg.act_info[i]);
                    mLimitActivityDatas.Add(data.id,data);
                    UnityEngine.Debug.Log(data.expir_tm);
                }
            }
        }
    }
    /// <summary>
    /// Unknown ids are ignored.
    /// </summary>
    public void RemoveActivity(uint id)
    {
        if (mLimitActivityDatas.ContainsKey(id))
        {
            mLimitActivityDatas.Remove(id);
        }
    }

    /// <summary>
    /// Builds a new list of the ids whose GetIfOpenNow is true, in dictionary order.
    /// </summary>
    internal List<uint> GetOpenLimitActivityDatas() {
        List<uint> mLimitIdArr = new List<uint>();

        foreach (var itemDir in mLimitActivityDatas)
        {
            if (itemDir.Value.GetIfOpenNow())
            {
                mLimitIdArr.Add(itemDir.Key);
            }
        }
        return mLimitIdArr;
    }
}
