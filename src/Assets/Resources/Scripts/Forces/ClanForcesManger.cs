/*
 * Holds client state for princes and lobbying: one PrinceData per prince table row built in the
 * constructor, the remaining lobby count, the last lobby time and three box flags. Panels read
 * this state through the getters. GetLobbyTime combines the stored time with a configured interval
 * to give the cooldown left.
 */
using Common.Base;
using Common.Utils;
using System.Collections.Generic;

public class ClanForcesManger : Singleton<ClanForcesManger>
{
    /// <summary>
    /// Keyed by prince table id and filled once in the constructor, so it reflects the rows present
    /// at construction.
    /// </summary>
    Dictionary<int, PrinceData> mPrinceDic;
    Dictionary<int, PrinceEventData> mEventDic;
    int lobby_times;
    ulong lobby_tm;
    bool[] boxs = new bool[3];

    public ClanForcesManger()
    {
        if (mPrinceDic == null)
            mPrinceDic = new Dictionary<int, PrinceData>();
        foreach (int id in TableDataManager.GetInstance().princeTable.GetIDList()) { PrinceData p = new PrinceData(); p.Init(id); mPrinceDic[id] = p; }


        if (mEventDic == null)
            mEventDic = new Dictionary<int, PrinceEventData>();

    }

    public Dictionary<int, PrinceData> GetPrinceDic()
    {
        return mPrinceDic;
    }

    public PrinceData GetPrinceDataByID(int id)
    {
        if (mPrinceDic.ContainsKey(id))
        {
            return mPrinceDic[id];
        }
        return null;
    }

    /// <summary>
    /// Negative counts are stored as 0.
    /// </summary>
    public void SetLobbyNum(int num)
    {
        lobby_times = num;

        if (lobby_times < 0)
        {
            lobby_times = 0;
        }
    }

    public int GetLobbyNum()
    {
        return lobby_times;
    }

    /// <summary>
    /// The value is multiplied by 1000 before it is stored, and GetLobbyTime compares it directly
    /// with the server time.
    /// </summary>
    public void SetLobbyTime(int num)
    {
        lobby_tm =(ulong) num * 1000;

        if (lobby_tm < 0)
        {
            lobby_tm = 0;
        }
    }

    /// <summary>
    /// Cooldown left is the interval from config row 100191 times 1000, minus the time since
    /// lobby_tm. For example, interval 60, lobby_tm 1,000,000 and now 1,030,000 give 60,000 −
    /// 30,000 = 30,000. Returns 0 when no time is set, when now is not after lobby_tm, or when the
    /// interval has passed. int.Parse throws if the config value is not an integer.
    /// </summary>
    public int GetLobbyTime()
    {
        if (lobby_tm > 0)
        {
            int interval =int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100191, "value"));

            ulong now = ServerTimer.GetInstance().GetServerTime();
            if (now > lobby_tm)
            {
                ulong dif = now - lobby_tm;

                if ((ulong)(interval * 1000) > dif)
                {
                    ulong cd = (ulong)(interval * 1000) - dif;
                    return (int)cd;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Reads the first three entries, so a shorter list throws.
    /// </summary>
    public void SetBoxs(List<bool> info)
    {
        boxs[0] = info[0];
        boxs[1] = info[1];
        boxs[2] = info[2];
    }

    /// <summary>
    /// Unlike IsGetBox, idx is not range-checked here, so values outside 0–2 throw.
    /// </summary>
    public void SetBoxs(int idx,bool b)
    {
        boxs[idx] = b;
    }

    public bool IsGetBox(int idx)
    {
        if (idx >= 3|| idx <0)
        {
            return false;
        }
         return boxs[idx];
    }

    /// <summary>
    /// Returns true as soon as any of the three flags is set.
    /// </summary>
    public bool IsCanGetBox()
    {
        for (int i = 0; i < boxs.Length; i++)
        {
            if (boxs[i])
            {
                return boxs[i];
            }
        }
        return false;
    }


}

/// <summary>
/// Static prince row loaded from princeTable. Init leaves Friendship at 0.
/// </summary>
public class PrinceData
{
    public string Name;
    public int ID;
    public string Icon;
    public int Force;
    public int[] Haveareaid;
    public int perisheventid;
    public int Friendship;


    public PrinceData() { }

    public void Init(int id)
    {
        ID = id;
        var table = TableDataManager.GetInstance().princeTable;
        Name = table.GetString(ID, "name");
        Icon = table.GetString(ID, "picture");
        Force = table.GetInt(ID, "force");
        Haveareaid = table.GetIntArray(ID, "haveareaid");
        perisheventid = table.GetInt(ID, "perisheventid");
    }
}


/// <summary>
/// Static event row loaded from eventTable by Init.
/// </summary>
public class PrinceEventData
{
    public int ID;
    public string Name;
    public int Type;
    public string Bigpicture;
    public string Icon;
    public string Introduction;
    public int Getforce;
    public string FristBtnInfo;
    public string SecondBtnInfo;

    public PrinceEventData() { }

    public void Init(int id)
    {
        ID = id;
        var table = TableDataManager.GetInstance().eventTable;
        Name = table.GetString(ID, "name");
        Type = table.GetInt(ID, "type");
        Bigpicture = table.GetString(ID, "bigpicture");
        Introduction = table.GetString(ID, "introduction");
        Getforce = table.GetInt(ID, "getforce");
        FristBtnInfo = table.GetString(ID, "firstbuttonname");
        SecondBtnInfo = table.GetString(ID, "secondbuttonname");
        Icon = table.GetString(ID, "icon");
    }
}
