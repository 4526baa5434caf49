/*
 * Loads the world map. The look-over handler is registered first, then the points are requested.
 * The reply handler unregisters itself and ignores a failed result. On success it empties the
 * force, point and opened-cloud collections before InitMapPointInfo refills them, so data from a
 * previous login is replaced.
 */
using System;
using Common.Base;
using NetProto;

/// <summary>
/// 登录后加载大地图（10600 map_look_over）：云块、势力和各类地图点
/// </summary>
public partial class MapDataManager
{
    public void LoadMapFromServer()
    {
        // Registering before the request keeps a fast reply from being missed.
        NetMsgQueue.AddHandler((int)g2c_packet_id.packet_g2c_map_look_over, OnMapLookOver);
        GetMapPointFromServer();
    }

    private void OnMapLookOver(object sender, EventArgs pk)
    {
        NetMsgQueue.RemoveHandler((int)g2c_packet_id.packet_g2c_map_look_over, OnMapLookOver);
        msg_g2c_map_look_over msg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_map_look_over>();
        if (msg.result != msg_g2c_map_look_over.status.success)
            return;
        //再次登录时替换上次的地图数据
        mAllBigMapForce.Clear();
        mMapPointCollect.Clear();
        mPointsInOpendCloud.Clear();
        InitMapPointInfo(msg);
    }
}
