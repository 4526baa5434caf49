/*
 * Plain holder for one sign-in reward row. Init copies the normal and VIP reward fields for the
 * given ID from the sign table, and SignInManager creates one instance per day of the month.
 */
using UnityEngine;
using Common.Base;
using Common.Utils;

    public class SignInData
    {
        //table的数据
        public int dataID;
        public string name;                 // 名称
        public string remark;               // 备注
        public int itemsid;                 // 物品ID
        public int itemsamount;             // 物品数量
        public int resourceid;              // 资源ID
        public int resourceamount;          // 资源数量
        public int heroesid;                // 英雄ID
        public int vipitemsid;              // VIP物品ID
        public int vipitemsamount;          // VIP物品数量
        public int vipresourceid;           // VIP资源ID
        public int vipresourceamount;       // VIP资源数量
        public int vipheroesid;             // VIP英雄ID


        public SignInData()
        {
        }
        
        /// <summary>
        /// Every field comes from the same row, so a day's normal and VIP rewards are defined
        /// together.
        /// </summary>
        public void Init(int dataID)
        {
            this.dataID = dataID;
            TableInfo resBuildInfo = TableDataManager.GetInstance().signTable;
            name = resBuildInfo.GetString(dataID, "name");
            remark = resBuildInfo.GetString(dataID, "remark");
            itemsid = resBuildInfo.GetInt(dataID, "itemsid");
            itemsamount = resBuildInfo.GetInt(dataID, "itemsamount");
            resourceid = resBuildInfo.GetInt(dataID, "resourceid");
            resourceamount = resBuildInfo.GetInt(dataID, "resourceamount");
            heroesid = resBuildInfo.GetInt(dataID, "heroesid");
            vipitemsid = resBuildInfo.GetInt(dataID, "vipitemsid");
            vipitemsamount = resBuildInfo.GetInt(dataID, "vipitemsamount");
            vipresourceid = resBuildInfo.GetInt(dataID, "vipresourceid");
            vipresourceamount = resBuildInfo.GetInt(dataID, "vipresourceamount");
            vipheroesid = resBuildInfo.GetInt(dataID, "vipheroesid");
        }

    }
