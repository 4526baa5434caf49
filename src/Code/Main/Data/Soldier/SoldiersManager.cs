/*
 * Builds the list of level-one soldier types from the soldiers table when the singleton is
 * constructed, and lets callers find a soldier's data from the ID of any of its levels. IDlist
 * starts as every table ID and is then replaced by the level-one IDs that were kept.
 */
using System.Collections.Generic;
using Common.Base;
using UnityEngine;

public class SoldiersManager : Common.Base.Singleton<SoldiersManager>
    {
        private List<SoldierData> mSoldiersList;
        public List<int> IDlist;

        public SoldiersManager()
        {
            mSoldiersList = new List<SoldierData>();
            IDlist = TableDataManager.GetInstance().soldiersTable.GetIDList();
            List<int> rslist = new List<int>();
            // Keeps IDs whose two characters starting at index 6 are "01"; for example, 10100101
            // gives "01" and is kept.
            for (int i = 0; i < IDlist.Count; ++i)
            {
                //筛选第一关的士兵，加入到表中
                if (IDlist[i].ToString().Substring(6, 2) == "01") //取到下标6，的长度为2的字符串"01"
                {
                    SoldierData data = new SoldierData();
                    // The table index i is stored as the soldier's id, and the level stays at its
                    // default of 1.
                    data.InitById(i, IDlist[i]); //传入的参数是序号和一级士兵的ID，等级默认为1
                    mSoldiersList.Add(data);
                    rslist.Add(data.LevelOneID);
                }
            }
            IDlist = rslist;
        }

        //传入的是一级士兵的ID
        public SoldierData GetSoldier(int id)
        {
            for (int i = 0; i < mSoldiersList.Count; ++i)
            {
                // Dropping the last two digits matches any level of the same type: 10100105 / 100
                // and 10100101 / 100 are both 101001, so the level-one entry is returned.
                if (mSoldiersList[i].LevelOneID/100 == id/100)//去掉末两位后比较兵种
                {
                    return mSoldiersList[i];
                }
            }
            return null;
        }
        
        public override void OnUninitSingleton()
        {
            
        }
    }
