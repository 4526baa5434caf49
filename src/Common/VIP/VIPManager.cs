/*
 * Loads every VIP table row once, when the singleton is built, and serves the rows by id.
 */
using System.Collections.Generic;
using Common.Base;

public class VIPManager : Singleton<VIPManager>
{
    private Dictionary<int, VIPData> mVIPlist;

    public List<int> IDlist;
    public  VIPManager()
    {
        mVIPlist = new Dictionary<int,VIPData>();
        IDlist = TableDataManager.GetInstance().vipTable.GetIDList();
        for (int i = 0;i< IDlist.Count;i++)
        {
            VIPData _vip = new VIPData();
            _vip.dataId = IDlist[i];
            _vip.level = TableDataManager.GetInstance().vipTable.GetInt(_vip.dataId, "level");
            mVIPlist.Add(_vip.dataId, _vip);
        }
    }
  
    public Dictionary<int, VIPData> GetVIPs()
    {
        return mVIPlist;
    }

    /// <summary>
    /// Returns null for ids that were not rows of the VIP table at construction.
    /// </summary>
    public VIPData GetVIP(int id)
    {
        if (mVIPlist.ContainsKey(id))
        {
            return mVIPlist[id];
        }
        return null;
    }

}
