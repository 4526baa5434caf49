/*
 * Fills a panel about one resource point from a msg_ResPoint, reading its row in the resource
 * building table by dataid. A point whose table type is 1 shows its speed and a loss percentage. A
 * point of type 2 shows a stored amount over its storage limit and hides the speed, enemy and loss
 * sections. The stored amount is worked out on the client: everything accrued by resource points
 * sharing the same storetype is spread over the type-2 buildings of that storetype up to each
 * one's limit, and this point's share is shown.
 */
using System;
using System.Collections.Generic;
using Common.Base;
using Common.Tools;
using NetProto;
using UnityEngine;
using UnityEngine.UI;

public class ResourcePointPanel : MonoBehaviour
{
    /// <summary>
    /// Working state for the spread in GetMyStoreCount; being a struct, each change must be written
    /// back into the dictionary.
    /// </summary>
    private struct ResourceBuilding
    {
        public int ResourceBuildingID;
        public int MaxStore;
        public int CurStore;
    }

    public Text ResourcePointName;

    public GameObject ProduceSpeedGameObject;

    public AtlasImage ProduceResourceImage;

    public Text ProduceSpeedText;

    public AtlasImage StoreResourceImage;

    public Text StoreResourceText;

    public GameObject NearEnemyGameObject;

    public Text NearEnemyCount;

    public GameObject ProduceLossGameObject;

    public Text ProduceLossText;

    public AtlasImage BuildingIcon;

    /// <summary>
    /// Starts as an empty message so the field is never null before InitPanelData replaces it.
    /// </summary>
    private msg_ResPoint mResPoint = new msg_ResPoint();

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Stores the message and refreshes every widget at once; the panel shows nothing useful until
    /// this runs.
    /// </summary>
    public void InitPanelData(msg_ResPoint resPoint)
    {
        mResPoint = resPoint;
        InitResourcePointPanel();
    }

    public void InitResourcePointPanel()
    {
        int @int = Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt((int)mResPoint.dataid, "level");
        ResourcePointName.text = Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetString((int)mResPoint.dataid, "name") + string.Format("({0}级)", @int);
        BuildingIcon.spriteName = Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetString((int)mResPoint.dataid, "icon");
        int int2 = Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt((int)mResPoint.dataid, "type");
        if (int2 == 1)
        {
            int int3 = Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt((int)mResPoint.dataid, "production");
            int num = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(int3 * mResPoint.speed)));
            ProduceSpeedText.text = mResPoint.speed.ToString();
            NearEnemyCount.gameObject.SetActive(false);
            // Loss is the shortfall of speed against table production, clamped to 0–100; e.g.
            // production 100 and speed 80 give 100 × (1 − 0.8) = "20%", and a speed above
            // production clamps to 0.
            int num2 = Mathf.Clamp((int)(100f * (1f - (float)mResPoint.speed * 1f / (float)int3)), 0, 100);
            ProduceLossText.text = num2 + "%";
        }
        else if (int2 == 2)
        {
            // Shows "stored/limit", with the stored part worked out by GetMyStoreCount.
            StoreResourceText.text = GetMyStoreCount() + "/" + Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt((int)mResPoint.dataid, "storelimitation");
            ProduceSpeedGameObject.SetActive(false);
            NearEnemyGameObject.SetActive(false);
            ProduceLossGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Type 1 returns what this point has accrued since its last settlement; any other type returns
    /// this building's share of the pool for its storetype.
    /// </summary>
    private int GetMyStoreCount()
    {
        int int2 = Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt((int)mResPoint.dataid, "type");
        int int3 = Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt((int)mResPoint.dataid, "storetype");
        if (int2 == 1)
        {
            ulong resPointLastSettlementTime = MonoSingleton<MapDataManager>.GetInstance().GetResPointLastSettlementTime((int)mResPoint.boss_id);
            ulong serverTime = Singleton<ServerTimer>.GetInstance().GetServerTime();
            // Stops the ulong subtraction below from wrapping when the settlement time is ahead of
            // server time.
            if (serverTime < resPointLastSettlementTime)
            {
                return 0;
            }
            // Treats the gap as milliseconds turned into hours, times speed, plus production; e.g.
            // 7,200,000 ms with speed 50 and production 30 gives 2 × 50 + 30 = 130.
            return (int)((float)(serverTime - resPointLastSettlementTime) * 1f / 1000f / 3600f * (float)mResPoint.speed + (float)mResPoint.production);
        }
        // Collects every non-type-1 resource point whose storetype matches, each starting empty
        // and keyed by its map key.
        Dictionary<int, ResourceBuilding> dictionary = new Dictionary<int, ResourceBuilding>();
        Dictionary<int, BigMapPoint>.Enumerator enumerator = MonoSingleton<MapDataManager>.GetInstance().GetMapPointCollect().GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.PointType != BigMapPointType.RESOURCE)
            {
                continue;
            }
            int int4 = Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt((int)enumerator.Current.Value.ResPointInfo.dataid, "type");
            if (int4 == 1)
            {
                continue;
            }
            int int5 = Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt((int)enumerator.Current.Value.ResPointInfo.dataid, "storetype");
            if (int3 == int5)
            {
                ResourceBuilding value = default(ResourceBuilding);
                value.ResourceBuildingID = (int)enumerator.Current.Value.ResPointInfo.dataid;
                value.MaxStore = Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt((int)enumerator.Current.Value.ResPointInfo.dataid, "storelimitation");
                value.CurStore = 0;
                dictionary.Add(enumerator.Current.Key, value);
            }
        }
        // The pool sums accrual from all points of this storetype, type 1 ones included.
        int num = CalculateCanCollectResourceCount(int3);
        bool flag = false;
        int num2 = dictionary.Count;
        // Each pass splits the pool evenly over the num2 buildings not yet full. The loop ends
        // when the pool is empty, all buildings are full, or a pass changes nothing.
        while (num > 0 && num2 > 0 && !flag)
        {
            flag = true;
            // Integer share; e.g. a pool of 10 over 3 buildings gives 3 each, and the 1 left over
            // goes out on a later pass.
            int num3 = (int)((float)num * 1f / (float)num2);
            // When the pool is smaller than the building count, one unit goes to each building in
            // key order until the pool runs out.
            if (num3 == 0)
            {
                List<int> list = new List<int>();
                list.AddRange(dictionary.Keys);
                using (List<int>.Enumerator enumerator2 = list.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        int current = enumerator2.Current;
                        if (dictionary[current].MaxStore != dictionary[current].CurStore && num > 0)
                        {
                            flag = false;
                            num--;
                            ResourceBuilding value2 = dictionary[current];
                            value2.CurStore++;
                            dictionary[current] = value2;
                            if (value2.CurStore == value2.MaxStore)
                            {
                                num2--;
                            }
                        }
                    }
                }
                continue;
            }
            // Keys are copied to a list so the values can be reassigned while iterating.
            List<int> list2 = new List<int>();
            list2.AddRange(dictionary.Keys);
            using (List<int>.Enumerator enumerator3 = list2.GetEnumerator())
            {
                while (enumerator3.MoveNext())
                {
                    int current2 = enumerator3.Current;
                    if (dictionary[current2].MaxStore == dictionary[current2].CurStore)
                    {
                        continue;
                    }
                    // If the share fits, it is added in full; otherwise the building is filled and
                    // only the room it had is taken from the pool. E.g. a share of 3 with room 1
                    // fills the building and costs the pool 1.
                    if (dictionary[current2].MaxStore - dictionary[current2].CurStore >= num3)
                    {
                        flag = false;
                        ResourceBuilding value3 = dictionary[current2];
                        value3.CurStore += num3;
                        dictionary[current2] = value3;
                        if (dictionary[current2].CurStore == dictionary[current2].MaxStore)
                        {
                            num2--;
                        }
                        num -= num3;
                        continue;
                    }
                    flag = false;
                    num -= dictionary[current2].MaxStore - dictionary[current2].CurStore;
                    ResourceBuilding value4 = dictionary[current2];
                    value4.CurStore = value4.MaxStore;
                    dictionary[current2] = value4;
                    num2--;
                }
            }
        }
        // The lookup uses boss_id as the key, so this point gets a share only if its map key
        // equals that id; otherwise the result is 0.
        if (dictionary.ContainsKey((int)mResPoint.boss_id))
        {
            return dictionary[(int)mResPoint.boss_id].CurStore;
        }
        return 0;
    }

    /// <summary>
    /// Totals the accrual of every resource point with the given storetype, using the same hours ×
    /// speed + production formula. Points whose settlement time is ahead of server time are
    /// skipped, and each term is truncated to int on its own before it is added.
    /// </summary>
    private int CalculateCanCollectResourceCount(int resourceType)
    {
        int num = 0;
        ulong serverTime = Singleton<ServerTimer>.GetInstance().GetServerTime();
        Dictionary<int, BigMapPoint>.Enumerator enumerator = MonoSingleton<MapDataManager>.GetInstance().GetMapPointCollect().GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.PointType != BigMapPointType.RESOURCE)
            {
                continue;
            }
            int @int = Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt((int)enumerator.Current.Value.ResPointInfo.dataid, "storetype");
            if (@int == resourceType)
            {
                ulong resPointLastSettlementTime = MonoSingleton<MapDataManager>.GetInstance().GetResPointLastSettlementTime((int)enumerator.Current.Value.ResPointInfo.boss_id);
                if (serverTime >= resPointLastSettlementTime)
                {
                    num += (int)((float)(serverTime - resPointLastSettlementTime) * 1f / 1000f / 3600f * (float)enumerator.Current.Value.ResPointInfo.speed + (float)enumerator.Current.Value.ResPointInfo.production);
                }
            }
        }
        return num;
    }
}
