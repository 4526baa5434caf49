/*
 * Keeps the game-server connection alive. A timer ticks HeartBeat, which counts down to each send,
 * sends a heartbeat request and then waits for the reply, which OnHeartBeat handles. If the wait
 * runs out, it calls NetController.OnDisconnected. StartHeartBeat must run first to register the
 * timer and the reply handler, and OnDestroy removes both.
 */
using System;
using Common.Base;
using NetProto;
using UnityEngine;

public class HeartBeatManager : Common.Base.MonoSingleton<HeartBeatManager>
{
    private int mHeartBeatInterval = 15; // 15s
    private float mLastBeatTime = 0;
    private int mHeartTimes = 0;

    private uint mTimerID1 = 0;
    uint mWaitResponseTimes = 0;
	private bool mIsSend = false;
    // Use this for initialization
    void Start()
    {
    }

    void OnDestroy()
    {
        NetMsgQueue.RemoveHandler(20000, new EventHandler(OnHeartBeat));
        if (mTimerID1 > 0)
        {
            TimerManager.DelTimer(mTimerID1);
            mTimerID1 = 0;
        }
    }

    public void StartHeartBeat()
    {
        if (mTimerID1 == 0)
        {
            mTimerID1 = TimerManager.AddTimer(0, 1000, new Action(HeartBeat));
            NetMsgQueue.AddHandler(20000, new EventHandler(OnHeartBeat));
        }

		mIsSend = false;
    }

    void HeartBeat()
    {
		if(Application.loadedLevel < 2)
		{
			return;
		}
        mHeartBeatInterval--;

        if (mHeartBeatInterval > 0)
        {
            return;
        }

        // While still waiting, each further tick spends one of the nine retries; once they reach 0
        // the connection is reported lost, about ten ticks after the send.
        if (mIsSend == true)
        {
            // 未收到信息
            if (mWaitResponseTimes == 0)
            {
                Singleton<NetController>.GetInstance().OnDisconnected("HeartBeat time out!");
            }
            else
            {
                mWaitResponseTimes--;
            }
            return;
        }

        mWaitResponseTimes = 9;
        mIsSend = true;

        mHeartTimes++;
        msg_c2g_heartbeat req = new msg_c2g_heartbeat();
        req.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send(10000, req, true);

        // 一分钟，发送一次
        if (mHeartTimes == 4)
        {
            mHeartTimes = 0;
            DranoNexRestApi.Heartbeat(60);
        }
    }

    void OnHeartBeat(System.Object Sender, System.EventArgs Pack)
    {
		mIsSend = false;
        // Resetting both the flag and the countdown starts the next 15-tick cycle.
        mHeartBeatInterval = 15;
        msg_g2c_heartbeat rsp = new msg_g2c_heartbeat();
        rsp = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_heartbeat>();

		Singleton<ServerTimer>.GetInstance().UpdateTime(rsp.server_timestamps);
    }

    public override void OnUninitSingleton()
    {
    }
}
