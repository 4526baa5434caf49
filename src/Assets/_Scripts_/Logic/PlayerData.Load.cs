/*
 * Requests the player's town buildings and trap totems from the server and fills the player data
 * from the replies. Each reply handler is registered before its request is sent and removes itself
 * on its first call, so each reply is handled once per LoadTownFromServer. The buildings reply
 * resets the building list and rebuilds each building. It records levels and ids for key building
 * kinds, then sets the next build id and the idle worker count. Both replies update the server
 * clock.
 */
using System;
using Common.Base;
using NetProto;

/// <summary>
/// 登录后加载主城建筑（10100）和陷阱图腾（10800）
/// </summary>
public partial class PlayerData
{
    public void LoadTownFromServer()
    {
        // The handlers are registered ahead of the sends, so a reply is already routed to its
        // handler when it arrives.
        NetMsgQueue.AddHandler((int)g2c_packet_id.packet_g2c_building_load_info, OnBuildingLoadInfo);
        NetMsgQueue.AddHandler((int)g2c_packet_id.packet_g2c_trap_totem_load, OnTrapTotemLoad);
        ulong guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send((int)c2g_packet_id.packet_c2g_building_load_info, new msg_c2g_building_load_info { guid = guid }, true);
        NetController.Send((int)c2g_packet_id.packet_c2g_trap_totem_load, new msg_c2g_trap_totem_load { guid = guid }, true);
    }

    private void OnBuildingLoadInfo(object sender, EventArgs pk)
    {
        // Removed first, so a later packet with this id is not handled here unless
        // LoadTownFromServer runs again.
        NetMsgQueue.RemoveHandler((int)g2c_packet_id.packet_g2c_building_load_info, OnBuildingLoadInfo);
        msg_g2c_building_load_info msg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_building_load_info>();
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
        // Cleared before the refill, so a repeated load replaces the list rather than duplicating
        // it.
        BuildingDatas.Clear();
        foreach (msg_Building b in msg.building_arr)
        {
            MapBuilding building = MapParser.InitMapBuildingData((int)b.id, (int)b.data_id, b.pos_x, b.pos_y);
            building.CreateTime = b.create_tm;
            building.LevelUPTime = b.lvup_tm;
            AddPlayertBuildingData(building);
            // The level comes from the buildings table by the building's data id. Only the radar,
            // digger, home hall and smith cases below use it.
            int level = Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(building.dataId, "level");
            if (building.type == MapBuildingType.Base)
                SetBaseBuildingDataID(building.dataId);
            switch (building.CreateableType)
            {
                case MapBuildingCreateableType.HuiTuShi: SetRadarLevel(level); break;
                case MapBuildingCreateableType.TanXianXueHui: SetDiggerLevel(level); break;
                case MapBuildingCreateableType.NeiZhengDaTing: SetHomeHallLevel(level); break;
                case MapBuildingCreateableType.XueShiTa: SetBachelorTowerID(building.dataId); break;
                case MapBuildingCreateableType.QiShiDaTing: SetKnightsHallID(building.dataId); break;
                case MapBuildingCreateableType.TieJiangPu: SetTieJiangPuBuildingID(building.dataId); SetmTieJiangPuBuildingLevel(level); break;
            }
        }
        SetNextBuildingID(msg.next_build_id);
        SetIdleWorkerCount((int)msg.idle_worker);
    }

    private void OnTrapTotemLoad(object sender, EventArgs pk)
    {
        NetMsgQueue.RemoveHandler((int)g2c_packet_id.packet_g2c_trap_totem_load, OnTrapTotemLoad);
        msg_g2c_trap_totem_load msg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_trap_totem_load>();
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
        SetData(msg.trap_totem_arr);
    }
}
