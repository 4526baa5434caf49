/*
 * Builds the tavern home page from the server's tavern state message and turns each summon button
 * click into a request to the server. Init reads costs and cooldowns from the share config table
 * and records the free flag and elapsed cooldown times on PlayerManager. It then hands one value
 * object to each of the two PubSummonItem panels, with OnClickItem as their callback. Refresh
 * passes server results on to the matching panel, and OnDispse stops the talk-text timer and
 * releases both panels.
 */
using System;
using Common.Base;
using DG.Tweening;
using NetProto;
using UnityEngine;

public class PubHomePage : MonoBehaviour
{
    public GameObject goClose;
    /// <summary>
    /// Index 0 is the prestige panel and index 1 the diamond panel, so the array must hold at least
    /// two items.
    /// </summary>
    public PubSummonItem[] pubSummons;
    public RectTransform txtTalkDesc;
    /// <summary>
    /// Zero means no talk-text timer is registered; Init and OnDispse use that to avoid adding a
    /// second timer.
    /// </summary>
    private uint mTimerId;

    public void Init(msg_g2c_tavern_base msg)
    {
        TableInfo shareconfigTable = Singleton<TableDataManager>.GetInstance().shareconfigTable;
        PubSummonItemVo vo = new PubSummonItemVo();
        vo.CurItemType = 0;
        vo.SourceType = SourceType.PRESTIGE;
        vo.TotalTimes = int.Parse(shareconfigTable.GetString(100025, "value"));
        vo.oneNeedMoney = long.Parse(shareconfigTable.GetString(100106, "value"));
        vo.tenNeedMoney = long.Parse(shareconfigTable.GetString(100108, "value"));
        vo.ResidueTimes = (int) msg.explore_free_times;
        // Elapsed milliseconds since the free-explore time, which arrives in seconds and is scaled
        // by 1000 here. For example, a server time of 1,000,000 ms and a free time of 880 s give
        // 120,000 ms elapsed.
        long num = (long) msg.server_timestampms - (msg.explore_free_tm*1000L);
        Singleton<PlayerManager>.GetInstance().HasTavernFreeTimes = vo.ResidueTimes > 0;
        Singleton<PlayerManager>.GetInstance().TavernFreeCDTime = num;
        // Remaining cooldown is the configured seconds times 1000 minus the elapsed time; with 600
        // s configured and 120,000 ms elapsed this is 480,000 ms, and a zero or negative result
        // means the free pull is ready.
        vo.CDTime = (long.Parse(shareconfigTable.GetString(100024, "value"))*1000L) - num;
        vo.CallBack = new Callback<int>(this.OnClickItem);
        this.pubSummons[0].Init(vo);
        PubSummonItemVo vo2 = new PubSummonItemVo();
        vo2.CurItemType = 2;
        vo2.SourceType = SourceType.Diamond;
        vo2.oneNeedMoney = long.Parse(shareconfigTable.GetString(100026, "value"));
        vo2.tenNeedMoney = long.Parse(shareconfigTable.GetString(100027, "value"));
        // The diamond panel always starts with one residue, so only its cooldown decides whether
        // its single pull is free.
        vo2.ResidueTimes = 1;
        long num2 = (long) msg.server_timestampms - (msg.explore_one_tm*1000L);
        Singleton<PlayerManager>.GetInstance().TavernDiamondCDTime = num2;
        vo2.CDTime = (long.Parse(shareconfigTable.GetString(100107, "value"))*1000L) - num2;
        vo2.CallBack = new Callback<int>(this.OnClickItem);
        this.pubSummons[1].Init(vo2);
        Messenger.Broadcast("NOTIFY_OPEN_PUB");
        // Init can run again while the page is open, and this check keeps it to one repeating
        // talk-text timer.
        if (mTimerId == 0)
        {
            mTimerId = TimerManager.AddTimer(0, 12000, OnTalkDescLoop);
        }
    }

    private void OnTalkDescLoop()
    {
        // Collapses the text mask to zero width at a fixed height of 42, then tweens only its X
        // size out to 488 over 2 seconds, revealing the text.
        txtTalkDesc.sizeDelta = new Vector2(0, 42.0f);
        DOTween.ToAxis(() => txtTalkDesc.sizeDelta, x => txtTalkDesc.sizeDelta = x, 488, 2, AxisConstraint.X);
    }

    /// <summary>
    /// Types 0 and 1 go to the prestige panel and types 2 and 3 to the diamond panel; types 1 and 3
    /// only refresh the ten-pull cost, so times and time are dropped for them.
    /// </summary>
    public void Refresh(int type, int times = 0, long time = 0L)
    {
        if (type == 0)
        {
            this.pubSummons[0].Refresh(type, times, time);
        }
        else if (type == 1)
        {
            this.pubSummons[0].Refresh(type, 0, 0L);
        }
        else if (type == 2)
        {
            this.pubSummons[1].Refresh(type, times, time);
        }
        else if (type == 3)
        {
            this.pubSummons[1].Refresh(type, 0, 0L);
        }
    }

    private void OnClickItem(int type)
    {
        // Locks input before the request goes out, so further clicks are blocked while the reply
        // is pending.
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        if (type == 0)
        {
            msg_c2g_tavern_explore_free data = new msg_c2g_tavern_explore_free();
            data.guid = Singleton<PlayerManager>.GetInstance().Guid;
            NetController.Send(11001, data, true);
        }
        else if (type == 1)
        {
            msg_c2g_tavern_explore_one one2 = new msg_c2g_tavern_explore_one();
            one2.guid = Singleton<PlayerManager>.GetInstance().Guid;
            NetController.Send(11002, one2, true);
        }
        else if (type == 2)
        {
            msg_c2g_tavern_explore_free_ten ten = new msg_c2g_tavern_explore_free_ten();
            ten.guid = Singleton<PlayerManager>.GetInstance().Guid;
            NetController.Send(11004, ten, true);
        }
        else if (type == 3)
        {
            msg_c2g_tavern_explore_ten ten2 = new msg_c2g_tavern_explore_ten();
            ten2.guid = Singleton<PlayerManager>.GetInstance().Guid;
            NetController.Send(11003, ten2, true);
        }
    }

    public void OnDispse()
    {
        if (mTimerId > 0)
        {
            TimerManager.DelTimer(mTimerId);
        }
        // Reset even when no timer existed, so that a later Init registers a fresh timer.
        mTimerId = 0;
        DOTween.Kill(txtTalkDesc);

        this.pubSummons[0].OnDispose();
        this.pubSummons[1].OnDispose();
    }
}
