/*
 * Holds one resource building's table values plus the live values set by ResourceBuildingManager.
 * InitByID fills the descriptive and per-level fields from the resource building table, taking
 * upgrade cost, time and diamond price from the next level's row. levelTM, productSpeed,
 * production and the displayed name are set afterwards by the manager.
 */
using UnityEngine;
using Common.Base;

public class ResourceBuildingData
    {
        //地图对象的数据
        public int pos;

        //table的数据
        public int dataID;

        public string name; // 类型名称
        public string remarks;
        public string represent;
        public int type; //资源建筑类型 0：大本营 1：资源建筑 2：军事建筑
        public int level; // 当前等级
        int maxlv; // 最大等级  有多等的建筑最高等级  
        public int requiretime; // 需要建造的时间
        public int[] upgradecosttype; // 建造需要资源的类型

        public int[] upgradecostnumber; // 建造需要的各种资源数量
        public string icon; // 图标地址
        public int producetype; // 建筑的产出的资源类型
        // 英雄类型资源：预留0表示无加成，1表示增加体力上限，2表示减少招募需求，3表示减少退婚时间，4表示减少英雄休养时间
        public int production; // 产出的的数量
        public int storelimitation; // 存储的上限
        public int[] resourcemanagerlvl; //对应资源管理等级加成百分比；索引对应资源管理建筑，
        public int diamondcost; // 立即升级需要的钻石

        /// <summary>
        /// Set by ResourceBuildingManager as the server's level_tm times 1000; a nonzero value
        /// marks a started upgrade.
        /// </summary>
        public ulong levelTM;
        public ulong timestamps;
        public bool IsMaxLevel;
        public uint productSpeed; //生产速率

        //铁匠铺专用
        public int forgingspeed;

        public ResourceBuildingData()
        {
        }
        
        /// <summary>
        /// When the table is not loaded, only pos and dataID change and every other field keeps its
        /// previous value.
        /// </summary>
        public void InitByID(int pos,int dataid)
        {
            this.pos = pos;
            // 数据库中为显示的ID
            dataID = dataid;
            TableInfo resBuildInfo = TableDataManager.GetInstance().resourseBuildingTable;
            if (resBuildInfo != null)
            {
                name = resBuildInfo.GetString(dataID, "name");
                remarks = resBuildInfo.GetString(dataID, "remarks");
                represent = resBuildInfo.GetString(dataID, "represent");
                type = resBuildInfo.GetInt(dataID, "type");
                level = resBuildInfo.GetInt(dataID, "level");                
                forgingspeed = resBuildInfo.GetInt(dataID, "forgingspeed");
                maxlv = resBuildInfo.GetInt(dataID, "maxlv");
                int nextdataID=0;
                // The next level's row is taken as dataID + 1. For a building at level 3 of maxlv
                // 5 with dataID 2003, the upgrade fields come from row 2004; at maxlv they come
                // from the building's own row.
                if (level < maxlv)
                {
                    nextdataID = dataID + 1;
                    IsMaxLevel = false;
                }
                else
                {
                    IsMaxLevel = true;
                    nextdataID = dataID;
                }
                requiretime = resBuildInfo.GetInt(nextdataID, "requiretime");
                upgradecosttype = resBuildInfo.GetIntArray(nextdataID, "upgradecosttype");
                upgradecostnumber = resBuildInfo.GetIntArray(nextdataID, "upgradecostnumber");
                icon = resBuildInfo.GetString(dataID, "icon");
                producetype = resBuildInfo.GetInt(dataID, "producetype");
                storelimitation = resBuildInfo.GetInt(dataID, "storelimitation");
                resourcemanagerlvl = resBuildInfo.GetIntArray(dataID, "resourcemanagerlvl");
                diamondcost = resBuildInfo.GetInt(nextdataID, "diamondcost");
            }
        }

    }
