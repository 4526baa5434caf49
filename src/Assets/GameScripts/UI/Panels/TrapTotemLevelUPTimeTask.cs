/*
 * Schedules the end of a trap or totem upgrade: UplevelPanel creates it with the upgrade duration,
 * the server start time and the item id, and when it runs it tells the server that this countdown
 * has finished.
 */
using UnityEngine;
using Common.Base;
using NetProto;


/// <summary>
/// 陷阱图纸升级计时
/// </summary>
public class TrapTotemLevelUPTimeTask : TimeTask {
    private int mTrapTotemID;

    public TrapTotemLevelUPTimeTask(int taskDuration, ulong taskBeginTime, int id) : base(taskDuration, taskBeginTime) {
        mTrapTotemID = id;
    }

    public override void Excute() {
        // The message is not sent when the id is in neither the player's pitfall collection nor
        // the totem collection.
        if (!Singleton<PlayerData>.GetInstance().GetMyAllPitfall().ContainsKey(mTrapTotemID) && 
            !Singleton<PlayerData>.GetInstance().GetMyAllTotem().ContainsKey(mTrapTotemID))
        {
            return;
        }

        //向服务器发送升级计时结束消息
        msg_c2g_trap_totem_lvup_com v = new msg_c2g_trap_totem_lvup_com();
        v.guid = Singleton<PlayerManager>.GetInstance().Guid;
        v.id = (uint)mTrapTotemID;
        NetController.Send(10802, v, true);
    }
}
