/*
 * Builds and caches ResourceBuildingData for each resource point on the big map, keyed by the
 * point's boss_id, and tracks which building is upgrading. ReGetResourceBuildingData re-reads the
 * map points and tables on every call. GetBuildings, GetResourceUpLevelQueue and
 * GetUplevelRsOverTime call it first, so their results follow the current map data.
 * ReSetResourceBuildingData updates one already-known building from a server message. The total
 * methods sum cached entries per produce type without refreshing, and SendMapData writes a message
 * back into the map point that the refresh reads.
 */
using System;
using System.Collections.Generic;
using Common.Base;
using UnityEngine;

public class ResourceBuildingManager : Singleton<ResourceBuildingManager>
    {
        private Dictionary<int, ResourceBuildingData> mResourceBuildingDic;
        private List<int> IDList;
        /// <summary>
        /// Rebuilt on every refresh. It holds at most one building, because entries are added only
        /// while it is empty.
        /// </summary>
        private List<ResourceBuildingData> upLevelQueue = new List<ResourceBuildingData>();
        public int upLevelQueueNumLimit = 1;

        public ResourceBuildingManager()
        {
            mResourceBuildingDic = new Dictionary<int, ResourceBuildingData>();
        }
        public Dictionary<int,ResourceBuildingData> GetBuildings()
        {
            ReGetResourceBuildingData();
            return mResourceBuildingDic;
        }

        public List<ResourceBuildingData> GetResourceUpLevelQueue()
        {
            ReGetResourceBuildingData();
            return upLevelQueue;
        }

        /// <summary>
        /// Reads the cache without refreshing, so it returns null for a position not yet loaded by
        /// ReGetResourceBuildingData.
        /// </summary>
        public ResourceBuildingData GetResourceBuildingDataByPos(int Ppos)
        {
            ResourceBuildingData dta = null;
            if (mResourceBuildingDic.ContainsKey(Ppos))
            {
                return mResourceBuildingDic[Ppos];
            }
            return dta;
        }

        /// <summary>
        /// Existing entries are reused and re-initialised in place. Entries whose map point is gone
        /// stay in the dictionary, since nothing is removed from it.
        /// </summary>
        public void ReGetResourceBuildingData()
        {
            upLevelQueue.Clear();
            ulong servertm = ServerTimer.GetInstance().GetServerTime();
            foreach (var item in MapDataManager.GetInstance().GetMapPointCollect())
            {
                if (item.Value.PointType!= BigMapPointType.RESOURCE)
                {
                    continue;
                }
                ResourceBuildingData tempdta = null;
                if (mResourceBuildingDic.ContainsKey((int)item.Value.ResPointInfo.boss_id))
                {
                    tempdta = mResourceBuildingDic[(int) item.Value.ResPointInfo.boss_id];
                }
                else
                {
                    tempdta = new ResourceBuildingData();
                    mResourceBuildingDic.Add((int)item.Value.ResPointInfo.boss_id, tempdta);
                }
                tempdta.InitByID((int)item.Value.ResPointInfo.boss_id, (int)item.Value.ResPointInfo.dataid);
                tempdta.pos =(int) item.Value.ResPointInfo.boss_id;
                // level_tm is multiplied by 1000 before it is stored and compared with the server
                // time.
                tempdta.levelTM = item.Value.ResPointInfo.level_tm*1000ul;
                tempdta.productSpeed = item.Value.ResPointInfo.speed;
                tempdta.production = (int) item.Value.ResPointInfo.production;
				int dataId = (int)item.Value.ResPointInfo.boss_id;
                // Replaces the name InitByID read from the resource building table with the boss
                // point table's name for this position.
                tempdta.name = TableDataManager.GetInstance().bosspointTable.GetString(dataId, "name");
                    
                // An upgrade counts as running while levelTM is set and levelTM plus requiretime
                // is still after the server time. For levelTM 5000 and requiretime 3000, it runs
                // until the server time reaches 8000.
                if (tempdta.levelTM > 0 && (ulong)((long)tempdta.levelTM + tempdta.requiretime) > servertm)
                {
                    // The first running upgrade found is queued; any further one is only logged.
                    if (upLevelQueue.Count < upLevelQueueNumLimit && upLevelQueue.Count == 0)
                    {
                        upLevelQueue.Add(tempdta);
                    }
                    else
                    {
                        GLogger.LogErrInfo("lhy", "超过队列限制的在升级");
                    }
                }
            }
        }

        //返回升级成功的时间
        public ulong GetUplevelRsOverTime()
        {
            // Stays 0 when no queued building is upgrading.
            ulong res = 0;
            ReGetResourceBuildingData();
            foreach (var item in upLevelQueue)
            {
                if (item.levelTM>0)
                {
                    res = item.levelTM + (ulong) item.requiretime;
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// Positions missing from the cache are ignored, so this only updates buildings that an
        /// earlier refresh added.
        /// </summary>
        public void ReSetResourceBuildingData(NetProto.msg_ResPoint msg)
        {
            ulong servertm = ServerTimer.GetInstance().GetServerTime();
            if (mResourceBuildingDic.ContainsKey((int)msg.boss_id))
            {
                ResourceBuildingData tempdta = mResourceBuildingDic[(int)msg.boss_id];
                tempdta.InitByID((int)msg.boss_id, (int)msg.dataid);
                tempdta.name = TableDataManager.GetInstance().bosspointTable.GetString((int)msg.boss_id, "name");
                tempdta.levelTM = msg.level_tm * 1000ul;
                tempdta.productSpeed = msg.speed;
                tempdta.production = (int) msg.production;
                if (tempdta.levelTM > 0 && (ulong)((long)tempdta.levelTM + tempdta.requiretime) > servertm)
                {
                    if (upLevelQueue.Count < upLevelQueueNumLimit && upLevelQueue.Count == 0)
                    {
                        upLevelQueue.Clear();
                        upLevelQueue.Add(tempdta);
                    }
                    else
                    {
                        GLogger.LogErrInfo("lhy", "超过队列限制的在升级");
                    }
                }
            }
        }

        /// <summary>
        /// Sums the cached storage limits for one produce type without refreshing; the result is 0
        /// when no building matches.
        /// </summary>
        public int GetTotalStorelimit(int productType)
        {
            int allStoreLimit = 0;
            foreach (var item in mResourceBuildingDic)
            {
                if (productType == item.Value.producetype)
                {
                    allStoreLimit += item.Value.storelimitation;
                }
            }
            return allStoreLimit;
        }

        public int GetTotalProduct(int productType)
        {
            int allProduct = 0;
            foreach (var item in mResourceBuildingDic)
            {
                if (productType == item.Value.producetype)
                {
                    ulong lastSettlementTime = MapDataManager.GetInstance().GetResPointLastSettlementTime(item.Value.pos);
                    ulong nowTime = ServerTimer.GetInstance().GetServerTime();
                    // Each building adds its stored production plus its speed times the elapsed
                    // time divided by 1000 and 3600, truncated to int. For 7,200,000 elapsed with
                    // speed 50 and production 30: 2 * 50 + 30 = 130.
                    int product = 0;
                    // A settlement time ahead of the server clock gives 0 for that building
                    // instead of a negative amount.
                    if (nowTime < lastSettlementTime)
                    {
                        product = 0;
                    }
                    else
                    {
                        //经过的小时
                        product = (int)((nowTime - lastSettlementTime)*1f/1000/3600*item.Value.productSpeed+item.Value.production);
                    }
                    allProduct += product;
                }
            }
            return allProduct;
        }

        public int GetTotalProductSpeed(int productType)
        {
            uint allProductSpeed = 0;
            foreach (var item in mResourceBuildingDic)
            {
                if (productType == item.Value.producetype)
                {
                    allProductSpeed += item.Value.productSpeed;
                }
            }
            // The uint total is cast back to int for callers.
            return (int)allProductSpeed;
        }

        /// <summary>
        /// Writes the message into the map point so the next ReGetResourceBuildingData picks it up;
        /// mResourceBuildingDic itself is not touched.
        /// </summary>
        public void SendMapData(NetProto.msg_ResPoint msg)
        {
            if(MapDataManager.GetInstance().GetMapPointCollect().ContainsKey((int)msg.boss_id)
                && MapDataManager.GetInstance().GetMapPointCollect()[(int)msg.boss_id].PointType ==  BigMapPointType.RESOURCE)
            {
                MapDataManager.GetInstance().GetMapPointCollect()[(int)msg.boss_id].ResPointInfo = msg;
            }
            else
            {
                GLogger.LogErrInfo("lhy", "资源建筑位置不存在");
            }
        }

        public override void OnUninitSingleton()
        {
            
        }
    }
