/*
 * Timer task that fires when its duration ends. It reloads resource building data and asks the
 * server to complete the upgrade at its map position, but only if that building still has an
 * upgrade time set and is still at the level recorded when the task was created.
 */
using Common.Base;
using System;

public class ResLevelUpTimeTask:TimeTask
    {
        private uint pos;
        private int uplevelBeforeLevel;

        public ResLevelUpTimeTask(int taskDuration, ulong taskBeginTime, uint pos1, int lv) : base(taskDuration, taskBeginTime)
        {
            pos = pos1;
            uplevelBeforeLevel = lv;
        }

        public override void Excute()
        {
            Common.Base.Singleton<ResourceBuildingManager>.GetInstance().ReGetResourceBuildingData();
            ResourceBuildingData resbuildingData = Common.Base.Singleton<ResourceBuildingManager>.GetInstance().GetResourceBuildingDataByPos((int)pos);
            // An unchanged level means the upgrade has not been applied locally yet; if the level
            // has already moved on, no completion request is sent.
            if ( resbuildingData != null && resbuildingData.levelTM != 0 && uplevelBeforeLevel == resbuildingData.level)
            {
                NetProto.msg_c2g_map_res_levelup_completed msg_req = new NetProto.msg_c2g_map_res_levelup_completed();
                msg_req.guid = Common.Base.Singleton<PlayerManager>.GetInstance().Guid;
                // The building position goes in the boss_id field, matching how
                // ResourceBuildingManager keys buildings by boss_id.
                msg_req.boss_id = pos;
                NetController.Send(10621, msg_req, true);
            }
        }
    }
