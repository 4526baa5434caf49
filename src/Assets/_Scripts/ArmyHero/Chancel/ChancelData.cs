/*
 * Holds one seal record received from the server (its uid, its table id and its list of rolled
 * property values) plus client-only flags. Init copies a network message, works out whether any
 * platform in ChancelManager currently holds this seal, and caches the quality from the jiangyin
 * table. The getters read the same table row live by data_id. Because the platform lookup runs
 * inside Init, platform data must already be loaded for the flag to come out right.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChancelData
{
    public uint uid = 1;
    public uint data_id = 2;
    public List<uint> property = new List<uint>(); 


    //非网络数据
    public int ifUseInPlatform = 0;
    /// <summary>
    /// Cached jiangyin_quality for data_id, filled in Init; GetGrade reads the same column without
    /// using this cache.
    /// </summary>
    public int grade = 0;
    public int sortHelp = 0;

    public ChancelData()
    { 
    
    }

    /// <summary>
    /// 对将印数据进行初始化
    /// </summary>
    public void Init(NetProto.msg_coc_seal msg)
    {
        this.uid = msg.uid;
        this.data_id = msg.data_id;
        // Cleared first so that re-initialising an existing object replaces its properties instead
        // of appending to them.
        this.property.Clear();
        for (int i = 0; i < msg.property.Count; i++)
        {
            this.property.Add(msg.property[i]);
        }
        // Runs after uid is assigned, since the platform scan compares against it.
        RefleshIfUseInPlatForm();

        grade = TableDataManager.GetInstance().jiangyinTable.GetInt((int)data_id, "jiangyin_quality");
    }

    #region 客户端

    /// <summary>
    /// Linear scan over all platforms that stops at the first whose seal_uid matches; it has to be
    /// rerun whenever platform contents change, as ChancelManager does after a hero seal is set.
    /// </summary>
    public void RefleshIfUseInPlatForm()
    {
        ifUseInPlatform = 0;
        Dictionary<uint, ChancelPlatformData>.Enumerator tIt = ChancelManager.GetInstance().GetChancelPlatformDatas().GetEnumerator();
        while (tIt.MoveNext())
        {
            if (tIt.Current.Value.seal_uid == uid)
            {
                ifUseInPlatform = 1;
                break;
            }
        }
    }

	internal int[] GetHeroType()
	{
		return TableDataManager.GetInstance().jiangyinTable.GetIntArray((int)data_id, "jiangyin_heroid");
	}

	internal int GetGrade()
	{
		return TableDataManager.GetInstance().jiangyinTable.GetInt((int)data_id, "jiangyin_quality");
	}

	internal string GetChancelIcon()
	{
		return TableDataManager.GetInstance().jiangyinTable.GetString((int)data_id, "jiangyin_icon");
	}

	internal string GetChancelDes()
	{
        return TableDataManager.GetInstance().jiangyinTable.GetString((int)data_id, "jiangyin_remarks");
	}

	internal string GetChancelName()
	{
        return TableDataManager.GetInstance().jiangyinTable.GetString((int)data_id, "jiangyin_name");
	}

    public List<string> GetImpactDes()
    { 
        List<string> tDesList = new List<string>();

        // Attribute ids in table order; entry i of this array pairs with property[i].
        int[] numList = TableDataManager.GetInstance().jiangyinTable.GetIntArray((int)data_id, "addition");
        // When the two counts differ, no descriptions are built and an empty list is returned.
        if (numList.Length == property.Count)
        {
            for (int i = 0; i < numList.Length; i++)
            {
                string tDesStyle = TableDataManager.GetInstance().attributive_Table.GetString(numList[i], "describe");
                // The attribute's describe text is used as a format template with property[i] as
                // {0}, so a value of 35 takes the place of {0}.
                string tDes = string.Format(tDesStyle, property[i]);
                tDesList .Add(tDes);
            }
        }
        else
        {
            Debug.Log(property.Count + "((((((((((((((((((((((" + numList.Length);
        }

        return tDesList ;
    }

    internal bool GetIfCanUseThisHero(uint hero_uid)
    {
        bool tIfCanUseThisHero = false;
        int[] tUseHeroIdList = TableDataManager.GetInstance().jiangyinTable.GetIntArray((int)data_id, "jiangyin_heroid");
        ArmyHeroData tHero = null ;
        if (ArmyHeroManager.GetInstance().GetHerosDic().ContainsKey((int)hero_uid))
        {
            tHero = ArmyHeroManager.GetInstance().GetHerosDic()[(int)hero_uid];
            for (int i = 0; i < tUseHeroIdList.Length; i++)
            {
                int tDataId = tHero.heroID / 100 * 100 + 1;
            }
        }
        return tIfCanUseThisHero;
    }
    #endregion
}
