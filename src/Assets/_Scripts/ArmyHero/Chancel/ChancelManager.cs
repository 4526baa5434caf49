/*
 * Client-side store of seals and seal platforms, keyed by seal uid and platform id, fed by the
 * server reply handlers below. Most handlers act only when msg.result is 0. They update money
 * through PlayerManager and item counts through ItemManager, then adjust the two dictionaries.
 * Seal objects cache whether a platform holds them, so handlers that change platform contents
 * recompute that flag, and platforms pointing at removed seals or heroes are reset.
 * GetChancelAddEffectValueByHeroUId combines both stores with table data to produce a hero's
 * attribute bonuses.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;
using NetProto;

public class ChancelManager : Singleton<ChancelManager>
{
    /// <summary>
    /// Seals by uid; GetChancelDatas returns this same dictionary, so callers share it and can
    /// modify it.
    /// </summary>
    Dictionary<uint, ChancelData> MChancelDatas = new Dictionary<uint, ChancelData>();
    /// <summary>
    /// Platforms by id; ChancelData.Init reads this dictionary while initialising.
    /// </summary>
    Dictionary<uint, ChancelPlatformData> MChancelPlatformDatas = new Dictionary<uint, ChancelPlatformData>();

    public Dictionary<uint, ChancelData> GetChancelDatas()
    {
        return MChancelDatas;
    }

    public Dictionary<uint, ChancelPlatformData> GetChancelPlatformDatas()
    {
        return MChancelPlatformDatas;
    }

    public void Oncoc_seal_load_base(msg_g2c_coc_seal_load_base msg)
    {
        if (msg.result == 0)
        {
            // A full load replaces both stores.
            MChancelDatas.Clear();
            MChancelPlatformDatas.Clear();
            // Platforms go in before seals because ChancelData.Init scans the platform dictionary
            // to set ifUseInPlatform.
            for (int i = 0; i < msg.coc_plat.Count; i++)
            {
                ChancelPlatformData tPlatData = new ChancelPlatformData();
                tPlatData.Init(msg.coc_plat[i]);
                // Dictionary.Add throws if the message repeats an id, and the same holds for seal
                // uids below.
                MChancelPlatformDatas.Add(tPlatData.id, tPlatData);
            }
            for (int i = 0; i < msg.coc_seal.Count; i++)
            {
                ChancelData tChancel = new ChancelData();
                tChancel.Init(msg.coc_seal[i]);
                MChancelDatas.Add(tChancel.uid, tChancel);
            }
        }
    }

    public void Oncoc_seal_random(msg_g2c_coc_seal_random msg)
    {
        if (msg.result == 0)
        { 
            PlayerManager.GetInstance().SetMoney(msg.money, "抽取将印", 0);

            //添加 将印
            for (int i = 0; i < msg.coc_seal.Count; i++)
            {
                ChancelData tChancelData = new ChancelData();
                tChancelData.Init(msg.coc_seal[i]);
                // Seals whose uid is already stored are skipped, and the existing object is kept.
                if (!MChancelDatas.ContainsKey(tChancelData.uid))
                {
                    MChancelDatas.Add(tChancelData.uid, tChancelData);
                }
            }
        }
    }

    public void Oncoc_seal_decompose(msg_g2c_coc_seal_decompose msg)
    {
        if (msg.result == 0)
        {
            PlayerManager.GetInstance().SetMoney(msg.money, "将印分解", 0);

            //增加获得的道具
            for (int i = 0; i < msg.add_item.Count; i++)
            {
                // Adds the granted count to the item returned for itemid, then copies the new-item
                // flag onto it.
                ItemManager.GetInstance().GetSpecialItem(msg.add_item[i].itemid).AddItemCount((int)msg.add_item[i].count);
                ItemManager.GetInstance().GetSpecialItem(msg.add_item[i].itemid).isNesItem = msg.add_item[i].isnew;

            }
            //移除将印
            for (int i = 0; i < msg.seal_uid.Count; i++)
            {
                if (MChancelDatas.ContainsKey(msg.seal_uid[i]))
                {
                    MChancelDatas.Remove(msg.seal_uid[i]);
                }
            }

            // Runs after removal so that platforms whose seal was just decomposed get cleared.
            RefleshChancelPlatform();
        }
    }

    public void Oncoc_seal_buy_platform(msg_g2c_coc_seal_buy_platform msg)
    {
        if (msg.result == 0)
        {
            PlayerManager.GetInstance().SetMoney(msg.money, "购买将印台", 0);
            //添加 将印台
            for (int i = 0; i < msg.coc_plat.Count; i++)
            {
                ChancelPlatformData tChancelPlatData = new ChancelPlatformData();
                tChancelPlatData.Init(msg.coc_plat[i]);
                // Add throws if a bought platform id is already present.
                MChancelPlatformDatas.Add(tChancelPlatData.id, tChancelPlatData);
            }
        }
    }

    public void Oncoc_seal_set_hero_seal(msg_g2c_coc_seal_set_hero_seal msg)
    { 
        // Only replies carrying exactly one platform are applied.
        if (msg.result == 0 && msg.coc_plat.Count == 1)
        {
            if (MChancelPlatformDatas.ContainsKey(msg.coc_plat[0].id))
            {
                MChancelPlatformDatas[msg.coc_plat[0].id].Init(msg.coc_plat[0]);
            }

            //刷新将印台是否被使用的状态
            Dictionary<uint, ChancelData>.Enumerator tIt = MChancelDatas.GetEnumerator();
            // Every seal's flag is recomputed because the updated platform may have taken one seal
            // and released another.
            while (tIt.MoveNext())
            {
                tIt.Current.Value.RefleshIfUseInPlatForm();
            }
        }
    }

    //当武将解锁名额发生变化后 让它重新做下判断
    public void RefleshPlatForm()
    {
        // Platforms whose hero_uid is no longer in the hero dictionary get hero_uid replaced by
        // whatever GetNoHero returns; platforms with a known hero are left alone.
        Dictionary<uint, ChancelPlatformData>.Enumerator tIt = MChancelPlatformDatas.GetEnumerator();
        while (tIt.MoveNext())
        {
            if (ArmyHeroManager.GetInstance().GetHerosDic().ContainsKey((int)tIt.Current.Value.hero_uid))
            {
                continue;
            }
            tIt.Current.Value.hero_uid = tIt.Current.Value.GetNoHero();
        }
    }

    #region  将印缓存
    //用于将印强化动画播放时
    public int cacheRange = 0;
    /// <summary>
    /// Together with cacheRange and cachePropertyIndex, set by Oncoc_seal_plat_xl;
    /// CleanQianghuaCache puts them back to 0, -1 and -1.
    /// </summary>
    public int cacheID = -1;
    public int cachePropertyIndex = -1;
    public void CleanQianghuaCache()
    {
        cacheRange = 0;
        cacheID = -1;
        cachePropertyIndex = -1;
        
    }    

    #endregion
    public void Oncoc_seal_plat_xl(msg_g2c_coc_seal_plat_xl msg)
    { 
        PlayerManager.GetInstance().SetMoney(msg.money, "将印台属性升值", 0);
        for (int i = 0; i < msg.del_item.Count; i++)
        { 
            ItemManager.GetInstance().GetSpecialItem(msg.del_item[i].itemid).ReduceItemCount((int)msg.del_item[i].count);            
        }

        if (MChancelPlatformDatas.ContainsKey(msg.plat_id))
        {
            ChancelPlatformData tPlatformData = MChancelPlatformDatas[msg.plat_id];
            // If prop_idx is past the end of the platform's property list, both the cache and the
            // platform are left untouched.
            if (msg.prop_idx < tPlatformData.property.Count)
            {
                // Difference between the new value and the stored one, computed before the store
                // is overwritten; for example, stored 120 and new 150 give cacheRange 30.
                cacheRange = (int)(msg.property - tPlatformData.property[(int)msg.prop_idx]);
                cacheID = (int)tPlatformData.id;
                cachePropertyIndex = (int)msg.prop_idx;


                // This reply only ever raises the stored value, never lowers it.
                if (tPlatformData.property[(int)msg.prop_idx] < msg.property)
                {
                    tPlatformData.property[(int)msg.prop_idx] = msg.property;
                }
            }
        }
    }

    public void Oncoc_seal_plat_jl(msg_g2c_coc_seal_plat_jl msg)
    { 
        if (msg.result == 0)
        {
            PlayerManager.GetInstance().SetMoney(msg.money, "将印台进阶", 0);
            for (int i = 0; i < msg.del_item.Count; i++)
            {
                ItemManager.GetInstance().GetSpecialItem(msg.del_item[i].itemid).ReduceItemCount((int)msg.del_item[i].count);
            }

            // Returned platforms re-initialise existing entries; ids not already known are
            // ignored.
            for (int i = 0; i < msg.coc_plat.Count; i++)
            {
                if (MChancelPlatformDatas.ContainsKey(msg.coc_plat[i].id))
                {
                    MChancelPlatformDatas[msg.coc_plat[i].id].Init(msg.coc_plat[i]);
                }
            }
        }
    }

    public void Oncoc_seal_plat_open_prop(msg_g2c_coc_seal_plat_open_prop msg)
    { 
        if (msg.result == 0)
        {
            PlayerManager.GetInstance().SetMoney(msg.money, "将印台属性开启", 0);
            for (int i = 0; i < msg.del_item.Count; i++)
            {
                ItemManager.GetInstance().GetSpecialItem(msg.del_item[i].itemid).ReduceItemCount((int)msg.del_item[i].count);
            }
            if (MChancelPlatformDatas.ContainsKey(msg.plat_id))
            {
                ChancelPlatformData tPlatformData = MChancelPlatformDatas[msg.plat_id];
                // Out-of-range indexes are ignored; otherwise the slot takes prop_value directly,
                // without the raise-only check used in Oncoc_seal_plat_xl.
                if (msg.prop_idx < tPlatformData.property.Count)
                {
                    tPlatformData.property[(int)msg.prop_idx] = msg.prop_value;
                }
            }
        }
    }

    //脏数据刷新
    private void RefleshChancelPlatform()
    { 
        //判断将印台是否还占用有不存在的将印武将
        Dictionary<uint, ChancelPlatformData>.Enumerator tIt = GetChancelPlatformDatas().GetEnumerator();
        // A platform whose seal_uid or hero_uid no longer exists is reset through SetNoChancel or
        // SetNoHero. The two checks are independent, so one platform can receive both resets.
        while (tIt.MoveNext())
        {
            if (!MChancelDatas.ContainsKey(tIt.Current.Value.seal_uid))
            {
                tIt.Current.Value.SetNoChancel();
            }
            if (!ArmyHeroManager.GetInstance().GetHerosDic().ContainsKey((int)tIt.Current.Value.hero_uid))
            {
                tIt.Current.Value.SetNoHero();
            }
        }
    }

    public int GetChancelPlatformLimit()
    {
        // Fixed value, not read from any table.
        return 16;
    }

    public int GetChancelPlatformLimitLv()
    {
        return 4;
    }

    /// <summary>
    /// Unlike Oncoc_seal_random, duplicates are not skipped here: Add throws when a uid is already
    /// stored.
    /// </summary>
    internal void AddSeals(List<NetProto.msg_coc_seal> coc_seal)
    {

        for (int i = 0; i < coc_seal.Count; i++)
        {
            ChancelData tChancel = new ChancelData();
            tChancel.Init(coc_seal[i]);
            MChancelDatas.Add(tChancel.uid, tChancel);
        }

    }

    public Dictionary<int, float> GetChancelAddEffectValueByHeroUId(int pHeroUid)
    {
        Dictionary<int, float> tResult = new Dictionary<int, float>(); 
        ChancelPlatformData tChancelPlatFormData = null;

        // Uses the first platform whose hero_uid equals pHeroUid; if none matches, an empty
        // dictionary is returned.
        foreach (KeyValuePair<uint, ChancelPlatformData> KVP in MChancelPlatformDatas)
        {
            if (KVP.Value.hero_uid == pHeroUid)
            {
                tChancelPlatFormData = KVP.Value;
                break;
            }
        }
        if (tChancelPlatFormData != null)
        {
            ChancelData tChancelData = null;
            // A platform pointing at a seal that is no longer stored also yields an empty result.
            if (MChancelDatas.ContainsKey((uint)tChancelPlatFormData.seal_uid))
            {
                tChancelData = MChancelDatas[tChancelPlatFormData.seal_uid];
            }
            if (tChancelData != null)
            {
                Dictionary<int, int> tAddDic = tChancelPlatFormData.GetPlatFormAddDic();
                // Preconditions: property must have at least as many entries as this array, every
                // attribute id in it must be a key of the platform's addition dictionary, and
                // pHeroUid must be in the hero dictionary; otherwise the indexers below throw.
                int[] numList = TableDataManager.GetInstance().jiangyinTable.GetIntArray((int)tChancelData.data_id, "addition");
                for (int i = 0; i < numList.Length; i++)
                {
                    float tValue = 0.0f;
                    // The platform bonus is applied in tenths of a percent: property 200 with
                    // bonus 50 gives 200 * (100 + 5) / 100 = 210.
                    tValue = (float)tChancelData.property[i] * (100 + (float)tAddDic[numList[i]] / 10.0f) / 100.0f;

                    //计算战力系数
                    int tHeroDataId = ArmyHeroManager.GetInstance().GetHerosDic()[pHeroUid].heroID / 100 * 100 + 1;
                    // The hero's id is rounded down to its hundred and 1 is added (heroID 30512
                    // gives 30501). That row's jycoefficient then scales the value in thousandths,
                    // so 210 with 1200 gives 252.
                    int tFightingStrength = TableDataManager.GetInstance().heroesTable.GetInt((int)tHeroDataId, "jycoefficient");
                    tValue = (float)(tValue * tFightingStrength * 1f / 1000);

                    // Add throws if the addition list repeats an attribute id.
                    tResult.Add(numList[i],tValue );
                }
            }

        }
        return tResult;
    }
}
