/*
 * Holds one platform's state as copied from a server message and derives table values from it.
 * Init must run before the lookups reflect the server's data. Seal and hero slots use the sentinel
 * values 255 and 65535 to mean empty. Table rows are keyed by id * 100 plus a level.
 */
using System.Collections.Generic;
using Common.Base;
using NetProto;

public class ChancelPlatformData
{
    public uint id = 1;
    public uint lv = 2;
    public uint seal_uid = 3;
    public uint hero_uid = 4;
    public List<uint> property = new List<uint>();

    /// <summary>
    /// Clears and refills the existing property list instead of replacing it, so any other holder
    /// of this list sees the new values.
    /// </summary>
    public void Init(msg_coc_platform msg)
    {
        id = msg.id;
        lv = msg.lv;
        hero_uid = msg.hero_uid;
        seal_uid = msg.seal_uid;
        property.Clear();
        for (int i = 0; i < msg.property.Count; i++)
        {
            property.Add(msg.property[i]);
        }
    }

    //没有穿上印章
    public void SetNoChancel()
    {
        // 255 marks an empty seal slot; GetNoChancel returns the same value, so test seal_uid
        // against it.
        seal_uid = 255;
    }

    public uint GetNoChancel()
    {
        return 255;
    }

    //没有放置将领
    public void SetNoHero()
    {
        // 65535 marks an empty hero slot and matches GetNoHero.
        hero_uid = 65535;
    }

    public uint GetNoHero()
    {
        return 65535;
    }

    internal int GetHeroType()
    {
        //获取类型
        int platformId = (int)id * 100;
        // The row key is id * 100 + lv, so id 3 at level 2 reads row 302.
        int platformType = Singleton<TableDataManager>.GetInstance().jiangyintaiTable.GetInt((int)(platformId + lv), "jiangyin_type");
        return platformType;
    }

    /// <summary>
    /// 得到总共加成
    /// </summary>
    /// <returns></returns>
    public uint GetTotalAdd()
    {
        uint totaladd = 0;
        // Sums every entry; an empty list gives 0, and the uint total wraps on overflow.
        for (int i = 0; i < property.Count; i++)
        {
            totaladd += property[i];
        }
        return totaladd;
    }

    /// <summary>
    /// 得到平台加成的字典
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, int> GetPlatFormAddDic()
    {
        //得到所有的词条
        Dictionary<int, int> platFormAddDic = new Dictionary<int, int>();
        //总共加了多少词条
        int allAddTypeCount = property.Count;
        UnityEngine.Debug.Log(id);
        int platFormId = (int)id * 100;
        TableInfo jiangyintaiTable = Singleton<TableDataManager>.GetInstance().jiangyintaiTable;
        List<int> allAdditionName = new List<int>();
        // Reads levels 0 through the limit inclusive, appending each level's addition ids in
        // order, so list positions line up with the server's property order.
        for (int i = 0; i <= Singleton<ChancelManager>.GetInstance().GetChancelPlatformLimitLv(); i++)
        {
            int[] intArray = jiangyintaiTable.GetIntArray(platFormId + i, "jiangyintai_addition");
            allAdditionName.AddRange(intArray);
        }

        for (int i = 0; i < allAdditionName.Count; i++)
        {
            //如果其中一个已经在前一级里面解锁了,那就要累加
            if (i < property.Count)
            {
                if (platFormAddDic.ContainsKey(allAdditionName[i]))
                {
                    platFormAddDic[allAdditionName[i]] += (int)property[i];
                }
                else
                {
                    platFormAddDic.Add(allAdditionName[i],(int)property[i]);
                }
            }
        }
        return platFormAddDic;
    }

    internal string GetPlatFormName()
    {
        var jiangyintai = Singleton<TableDataManager>.GetInstance().jiangyintaiTable;
        // Uses the same id * 100 + lv row as GetHeroType.
        return jiangyintai.GetString((int)id * 100 + (int)lv, "name");
    }
}
