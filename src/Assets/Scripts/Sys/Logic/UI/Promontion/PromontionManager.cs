/*
 * Keeps the client's list of promotion activities and their tasks, and counts how many task
 * rewards are ready to claim. The manager starts two server requests when it is built: one loads
 * all activities with their tasks, the other loads the base data for one activity. The replies
 * fill a dictionary of tab entries keyed by activity ID, and each entry holds its own tasks keyed
 * by full task ID. Task progress pushes, recharge pushes and shop lists later update this shared
 * state. UI listeners hear about changes through Messenger broadcasts. Both completion counters
 * also write new button states into the tasks they inspect, so reading the count changes task
 * state.
 */
#region

using System;
using System.Collections.Generic;
using Common.Base;
using Common.Tools;
using NetProto;

#endregion

/// <summary>
/// One activity tab, holding its time window, progress value and tasks; built and refreshed by
/// PromontionManager from table rows and server replies.
/// </summary>
public class PromontionTabTogVo
{
    /// <summary>
    /// Keyed by the full server task_id, for example 100003, and not by the shortened
    /// PromontionTaskData.ID.
    /// </summary>
    public Dictionary<int, PromontionTaskData> TaskDic = new Dictionary<int, PromontionTaskData>();
    public Callback<PromontionTabTogVo> ClickCall;
    /// <summary>
    /// When the load-base reply carries a hero list, slot 0 holds that list; otherwise the field
    /// stays null.
    /// </summary>
    public object[] ExpandDatas;

    public int ID;
    public string Name;
    public string Desc;
    /// <summary>
    /// Single-element arrays in seconds; the code writes element 0 in place and never swaps the
    /// array. GetifNewOne compares them with a seconds timestamp.
    /// </summary>
    public uint[] OpenTime = new uint[1];
    public uint[] CloseTime = new uint[1];
    /// <summary>
    /// Shared progress of the activity; each task counts as reached when its MaxNum is at most this
    /// value.
    /// </summary>
    public int Process;
    public int addcoef;
    public int Type;
    public int ShowID;

    public PromontionTabTogVo()
    {
    }

    /// <summary>
    /// Counts the claimable tasks of this tab. Along the way it marks reached tasks as completed
    /// and marks out-of-window online tasks as overdue. The manager-wide GetCompleteNum repeats the
    /// same rules for every tab.
    /// </summary>
    public int GetCompleteNum()
    {
        int num = 0;
        Dictionary<int, PromontionTaskData>.Enumerator enumerator = TaskDic.GetEnumerator();

        while (enumerator.MoveNext())
        {
            // The recharge check runs once per task entry, so with 3 tasks and nothing left to
            // pay, the count rises by 3 here. Recharge tabs also fall into the else branch below,
            // because that else pairs only with the OnlineSend test.
            if (ID == (int) PromontionID.Chongzhifanli)
            {
                var Msg = PromontionManager.GetInstance().GetChangeExMsg();
                int a = 0;
                int b = 0;
                if (Msg != null)
                {
                    if (Msg.is_award == false)
                    {
                        // Remaining days and value are clamped at zero. Example: max_pay_day 7 and
                        // pay_day 5 give a = 2, so nothing is counted. Only a = 0 and b = 0, with
                        // is_award false, adds one.
                        if(Msg.max_pay_day > Msg.pay_day)
                        {
                            a = (int)((int)Msg.max_pay_day - (int)Msg.pay_day);
                        }
                        else
                        {
                            a = 0;
                        }
                        if (Msg.max_pay_value > Msg.pay_value)
                        {
                            b = (int)((int)Msg.max_pay_value - (int)Msg.pay_value);
                        }
                        else
                        {
                            b = 0;
                        }
                        if (a == 0 && b == 0)
                        {
                            num++;
                        }
                    }
                }
            }
            // Online tasks are judged by progress and by a one-day window on beginTime. Server
            // time is divided by 1000 to compare it in seconds with the task times.
            if (ID == (int) PromontionID.OnlineSend)
            {
                ulong serverTime = ServerTimer.GetInstance().GetServerTime();
                if(enumerator.Current.Value.MaxNum <= Process)
                {
                    if(enumerator.Current.Value.State != (int)ButtonSate.finished)
                    {
                        // The window is [now − 86400, now) in seconds. Example: at now = 1,000,000
                        // a task beginning at 950,000 is inside, and one at 900,000 is outside.
                        if ((ulong)enumerator.Current.Value.beginTime >= (serverTime / 1000uL) - 86400uL && (ulong)enumerator.Current.Value.beginTime < (serverTime / 1000uL))
                        {
                            num++;
                            enumerator.Current.Value.State = (int)ButtonSate.completed;
                        }
                        else
                        {
                            // A reached task outside the window keeps counting if it was already
                            // completed. Otherwise it becomes overdue and is not counted.
                            if(enumerator.Current.Value.State == (int)ButtonSate.completed)
                            {
                                num++;
                            }
                            else
                            {
                                enumerator.Current.Value.State = (int)ButtonSate.overdue;
                            }
                        }
                        // Skips the second state check, so a reached task is never counted twice.
                        continue;
                    }
                }
                // Task not yet reached, or already finished. An open, unreached task inside the
                // window is left alone. Outside the window it is marked overdue. An
                // already-completed task still counts.
                if (enumerator.Current.Value.State != (int)ButtonSate.finished && enumerator.Current.Value.State != (int)ButtonSate.completed)
                {
                    if ((ulong)enumerator.Current.Value.beginTime >= (serverTime/1000uL) - 86400uL && (ulong)enumerator.Current.Value.beginTime < (serverTime/1000uL))
                    {
                        continue;
                    }
                    else
                    {
                        enumerator.Current.Value.State = (int)ButtonSate.overdue;
                    }
                }
                else
                {
                    if(enumerator.Current.Value.State == (int)ButtonSate.completed)
                    {
                        num++;
                    }
                }
            }
            else
            {
                // Non-online tabs: every reached task that is not finished counts, and is set to
                // completed. This repeats on each call, so the count holds steady between calls.
                if (enumerator.Current.Value.MaxNum <= Process)
                {
                    if(enumerator.Current.Value.State != (int)ButtonSate.finished)
                    {
                        num++;
                        enumerator.Current.Value.State = (int)ButtonSate.completed;
                    }
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Stores the current server time in seconds under a per-tab key; GetifNewOne reads it back.
    /// </summary>
    public void SetToOldOne()
    {
        LocalStorage.SetString("lastSeeThisTime" + ID, (ServerTimer.GetInstance().GetServerTime()/1000).ToString());
    }

    /// <summary>
    /// Reports whether the tab should be flagged new: true when it was never seen (stored 0) or
    /// last seen before the current open time.
    /// </summary>
    public bool GetifNewOne()
    {
        string str = LocalStorage.GetString("lastSeeThisTime" + ID,"0");
        // uint.Parse throws FormatException if the stored text is not a number.
        uint time = uint.Parse(str);
        uint startTime = OpenTime[0];
        uint closeTime = CloseTime[0];
        // Tab ID 6 is never flagged new, whatever is stored.
        if (ID == 6)
        {
            return false;
        }

        if (time == 0)
        {
            return true;
        }

        // Example: last seen 500 and open time 1000 give true, since the window opened after the
        // last visit. Last seen 1500 gives false, inside or after the window.
        if(time < startTime)
        {
            return true;
        }
        else if(time < closeTime)
        {
            return false;
        }
        return false;
    }

    public bool GetIfTimeOk()
    {
        bool b = false;
        DateTime dt = Util.GetDateTimeFromServerTimeStamps((long)ServerTimer.GetInstance().GetServerTime()/1000);
        return b;
    }
}

/// <summary>
/// One task of an activity. ID holds task_id % 1000 and ActType holds task_id / 1000, both set in
/// AddPromontionTaskData.
/// </summary>
public class PromontionTaskData
{
    public int ID;
    public int ActType;
    /// <summary>
    /// beginTime and endTime are server seconds cast to int. Online tasks compare beginTime against
    /// the one-day window.
    /// </summary>
    public int beginTime;
    public int endTime;
    public int MaxNum;
    public List<PromontionAward> Award;
    /// <summary>
    /// Holds a ButtonSate value as int. The server sets it, and both GetCompleteNum methods
    /// overwrite it.
    /// </summary>
    public int State;

    public PromontionTaskData()
    {
    }
}

/// <summary>
/// One reward entry decoded from a packed 64-bit award value by TransformationAward, with the
/// display data looked up from the matching table.
/// </summary>
public class PromontionAward
{
    public AssetType Type;
    /// <summary>
    /// For asset types below 100 this is the middle 32-bit field of the packed value; for higher
    /// types it is the low 16 bits.
    /// </summary>
    public long Num = 0;
    public int Id;
    public Atlas MyAtlas;
    public string Icon;
    public string Name;
    public string Remark;
    public int Quality;
    public int Level;

    /// <summary>
    /// Values below 100 are read from the resource table by the type itself. Values from 100 up
    /// carry a separate ID that selects a row in a type-specific table.
    /// </summary>
    public enum AssetType
    {
        EAT_YUANBAO = 0,
        EAT_GOLD = 1,
        EAT_WOOD = 2,
        EAT_STONE = 3,
        EAT_CRYSTAL = 4,
        EAT_Red_Diamond = 5,
        EAT_PLAYER_EXP = 6,
        EAT_CUP = 7,
        EAT_HERO = 100,
        EAT_TREASURE = 101,
        EAT_ITEM = 102,
        EAT_TRAPTOTEM = 103,
        EAT_CAPTAIN = 104,
        EAT_Chancel = 105,
    }
}

/// <summary>
/// Singleton that owns every activity tab, the promotion shop data and the last recharge-extra
/// message.
/// </summary>
public class PromontionManager:Singleton<PromontionManager>
{
    /// <summary>
    /// Activity ID → tab. AddPromontionData clears and rebuilds it; the other Add methods update it
    /// in place.
    /// </summary>
    public Dictionary<int, PromontionTabTogVo> mDic;
    /// <summary>
    /// Shop data keyed by shoptype; the shown methods read and write only the shoptype key.
    /// </summary>
    private Dictionary<int, ShopData> mShopDataDic;
    public int shoptype = (int)ShopType.promotion;

    /// <summary>
    /// Creates the dictionaries before sending, because the reply handlers write into them. The
    /// task-complete handler stays registered for the manager's lifetime.
    /// </summary>
    public PromontionManager()
    {
        mDic = new Dictionary<int, PromontionTabTogVo>();
        mShopDataDic = new Dictionary<int, ShopData>();
        SendLoadTask();
        SendLoadBase((int)PromontionID.Sevendays);
        NetMsgQueue.AddHandler(OpCode.MSG_G2C_ACT_TASK_COMPLETE, this.TaskComplete);
    }

    public Dictionary<int, PromontionTabTogVo> GetPromontionDic()
    {
        return mDic;
    }

    /// <summary>
    /// Returns null when no tab with that ID is loaded.
    /// </summary>
    public PromontionTabTogVo GetPromontionTabTogVoData(int type)
    {
        if (mDic.ContainsKey(type))
        {
            return mDic[type];
        }
        return null;
    }
    int acttype;
    /// <summary>
    /// Applies the same claimable-task rules as PromontionTabTogVo.GetCompleteNum across every tab
    /// and sums them. Example: two tabs with 1 and 2 reached, unfinished tasks return 3. The
    /// recharge test reads mCharge_ex directly instead of going through the singleton.
    /// </summary>
    public int GetCompleteNum()
    {
        int num = 0;
        if (mDic.Count > 0)
        {
            Dictionary<int, PromontionTabTogVo>.Enumerator enumuator = mDic.GetEnumerator();
            while(enumuator.MoveNext())
            {
                // Tabs without tasks add nothing.
                if(enumuator.Current.Value.TaskDic != null)
                {
                    if(enumuator.Current.Value.TaskDic.Count > 0)
                    {
                        Dictionary<int, PromontionTaskData>.Enumerator tatskenumr = enumuator.Current.Value.TaskDic.GetEnumerator();
                        while(tatskenumr.MoveNext())
                        {
                            if (enumuator.Current.Value.ID == (int) PromontionID.Chongzhifanli)
                            {
                                var Msg = mCharge_ex;
                                int a = 0;
                                int b = 0;
                                if (Msg != null)
                                {
                                    if (Msg.is_award == false)
                                    {
                                        if(Msg.max_pay_day > Msg.pay_day)
                                        {
                                            a = (int)((int)Msg.max_pay_day - (int)Msg.pay_day);
                                        }
                                        else
                                        {
                                            a = 0;
                                        }
                                        if (Msg.max_pay_value > Msg.pay_value)
                                        {
                                            b = (int)((int)Msg.max_pay_value - (int)Msg.pay_value);
                                        }
                                        else
                                        {
                                            b = 0;
                                        }
                                        if (a == 0 && b == 0)
                                        {
                                            num++;
                                        }
                                    }
                                }
                            }
                            if (enumuator.Current.Value.ID == (int) PromontionID.OnlineSend)
                            {
                                ulong serverTime = ServerTimer.GetInstance().GetServerTime();
                                // A reached online task is counted once and then skipped by
                                // continue. If it falls outside the one-day window and was not
                                // completed, it becomes overdue.
                                if (tatskenumr.Current.Value.MaxNum <= enumuator.Current.Value.Process)
                                {
                                    if (tatskenumr.Current.Value.State != (int)ButtonSate.finished)
                                    {
                                        if ((ulong)tatskenumr.Current.Value.beginTime >= (serverTime / 1000uL) - 86400uL && (ulong)tatskenumr.Current.Value.beginTime < (serverTime / 1000uL))
                                        {
                                            num++;
                                            tatskenumr.Current.Value.State = (int)ButtonSate.completed;
                                        }
                                        else
                                        {
                                            if(tatskenumr.Current.Value.State == (int)ButtonSate.completed)
                                            {
                                                num++;
                                            }
                                            else
                                            {
                                                tatskenumr.Current.Value.State = (int)ButtonSate.overdue;
                                            }
                                        }
                                        continue;
                                    }
                                }
                                // Unreached online tasks inside the window are skipped. Outside
                                // it, they become overdue. Completed ones count.
                                if (tatskenumr.Current.Value.State != (int)ButtonSate.finished && tatskenumr.Current.Value.State != (int)ButtonSate.completed)
                                {
                                    if ((ulong)tatskenumr.Current.Value.beginTime >= (serverTime / 1000uL) - 86400uL && (ulong)tatskenumr.Current.Value.beginTime < (serverTime / 1000uL))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        tatskenumr.Current.Value.State = (int)ButtonSate.overdue;
                                    }
                                }
                                else
                                {
                                    if(tatskenumr.Current.Value.State == (int)ButtonSate.completed)
                                    {
                                        num++;
                                    }
                                }
                            }
                            else
                            {
                                // For other tabs, a reached task that is not finished counts and
                                // is stored as completed.
                                if (tatskenumr.Current.Value.MaxNum <= enumuator.Current.Value.Process)
                                {
                                    if (tatskenumr.Current.Value.State != (int)ButtonSate.finished)
                                    {
                                        num++;
                                        tatskenumr.Current.Value.State = (int)ButtonSate.completed;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return num;
    }

    /// <summary>
    /// id1 is the activity ID and id2 the full task_id key. Missing keys are ignored without error.
    /// </summary>
    public void SetTaskStateByID(int id1, int id2, int state)
    {
        PromontionTabTogVo vo;
        PromontionTaskData vo2;
        if (mDic.TryGetValue(id1, out vo) && vo.TaskDic.TryGetValue(id2, out vo2))
        {
            vo2.State = state;
        }
    }

    /// <summary>
    /// The handler is registered before sending so the reply cannot arrive unhandled.
    /// LoadTaskResponse removes it, so each handler serves one reply.
    /// </summary>
    private void SendLoadTask()
    {
        msg_c2g_act_load_task msg = new msg_c2g_act_load_task();
        msg.guid = PlayerManager.GetInstance().Guid;
        NetMsgQueue.AddHandler(OpCode.MSG_G2C_ACT_LOAD_TASK, LoadTaskResponse);
        NetController.Send(OpCode.MSG_C2G_ACT_LOAD_TASK, msg);
    }

    /// <summary>
    /// On success it rebuilds every tab, then attaches the tasks. Tasks need their tab to exist, so
    /// this order matters.
    /// </summary>
    private void LoadTaskResponse(object sender, EventArgs pk)
    {
        NetMsgQueue.RemoveHandler(OpCode.MSG_G2C_ACT_LOAD_TASK, LoadTaskResponse);
        msg_g2c_act_load_task msg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_act_load_task>();
        if (msg.result == msg_result.MSG_RESULT_SUCCESS)
        {
            AddPromontionData(msg.base_info);
            AddPromontionTaskData(msg.base_task);
        }
        else
        {
            // Even on failure the tabs are rebuilt from the campaign table, just without server
            // data.
            AddPromontionData(null);
        }

        // Both broadcasts go out whatever the result, so listeners refresh either way.
        Messenger.Broadcast("UPDATA_PROMOINTION_TIP");
        Messenger.Broadcast("UPDATA_FRIST_PUNCH");
    }

    /// <summary>
    /// The screen is locked until LoadBaseResponse unlocks it. acttype keeps the last requested
    /// type.
    /// </summary>
    public void SendLoadBase(int type)
    {
		msg_c2g_act_load_base msg = new msg_c2g_act_load_base();
		msg.guid = PlayerManager.GetInstance().Guid;
        msg.act_type = (uint)type;
        acttype = type;
        LockCanvasManager.GetInstance().LockScreen();
        NetMsgQueue.AddHandler(OpCode.MSG_G2C_ACT_LOAD_BASE, LoadBaseResponse);
        NetController.Send(OpCode.MSG_C2G_ACT_LOAD_BASE, msg);
    }

    private void LoadBaseResponse(object sender, EventArgs pk)
    {
        // Unlocks before checking the result, so a failed reply does not leave the screen locked.
        LockCanvasManager.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(OpCode.MSG_G2C_ACT_LOAD_BASE, LoadBaseResponse);
        msg_g2c_act_load_base msg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_act_load_base>();
        if (msg.result == msg_result.MSG_RESULT_SUCCESS)
        {
            // AddPromotioData adds only missing IDs, so tabs already filled by the task load keep
            // their data.
            for (int i = 0; i < msg.open_coef_act.Count; i++)
            {
                AddPromotioData((int)msg.open_coef_act[i]);
            }

            // When the list contains 100, AddOnLineBox() replaces entry 100 with a fresh one
            // (ShowID 9). The loop below then finds 100 present and skips it.
            if (msg.open_task_act.Contains(100))
            {
                AddOnLineBox();
            }
            for (int i = 0; i < msg.open_task_act.Count; i++)
            {
                AddPromotioData((int)msg.open_task_act[i]);
            }
            if(msg.base_info.Count > 0)
            {
                // For type 100 the entry is updated through mDic[100], whose indexer throws
                // KeyNotFoundException if the entry is missing. The broadcast then passes the
                // updated tab.
                if(msg.base_info[0].act_type == 100)
                {
                    AddOnLineBox(msg.base_info[0]);
                    Messenger.Broadcast<PromontionTabTogVo>("LOAD_PROMOINTION_BASE1", mDic[100]);
                }
                else
                {
                    AddBaseInfoData(msg.base_info[0]);
                }
            }
            if(msg.base_task.Count > 0)
            {
                AddPromontionTaskData(msg.base_task);
                // The tab to broadcast is taken from the first task: task_id 100003 / 1000 selects
                // tab 100. A missing tab makes the indexer throw.
                Messenger.Broadcast<PromontionTabTogVo>("LOAD_PROMOINTION_BASE1", mDic[(int)msg.base_task[0].task_id/1000]);
            }

            ulong severTime = ServerTimer.GetInstance().GetServerTime();

            // shop_tm holds [open, close] in seconds. The shop is added only while the close time
            // × 1000 is later than server milliseconds. Example: close 2,000 with server time
            // 1,500,000 ms gives 2,000,000 > 1,500,000, so it is added.
            if (msg.shop_tm.Count > 1
                && (ulong)msg.shop_tm[1]*1000uL > severTime)
            {
                AddShopData(msg.shop_tm);
            }

            // Copies progress and times from the same base_info into whichever tab matches. For
            // type 100 this replaces the ShowID that AddOnLineBox just set with the server's
            // show_id.
            if (msg.base_info.Count > 0)
            {
                PromontionTabTogVo tabTogVo = null;
                if (mDic.TryGetValue((int)msg.base_info[0].act_type, out tabTogVo))
                {
                    tabTogVo.ShowID = (int)msg.base_info[0].show_id;
                    tabTogVo.OpenTime[0] = msg.base_info[0].beg_tm;
                    tabTogVo.CloseTime[0] = msg.base_info[0].end_tm;
                    tabTogVo.Process = (int)msg.base_info[0].process;
                    tabTogVo.addcoef = (int)msg.base_info[0].add_coef;
                    if (msg.hero_arr.Count > 0)
                    {
                        if (tabTogVo.ExpandDatas == null)
                        {
                            tabTogVo.ExpandDatas = new object[1];
                        }
                        tabTogVo.ExpandDatas[0] = msg.hero_arr;
                    }
                }
            }

            // Only the first recharge-extra record is kept. When the list is empty, the previous
            // value stays.
            if (msg.charge_ex.Count > 0)
            {
                mCharge_ex = msg.charge_ex[0];
            }

            // The hero list is passed on even when it is empty.
            ArmyHeroManager.GetInstance().SetRebornActivityHeros(msg.hero_arr);
            Messenger.Broadcast("LOAD_PROMOINTION_BASE");
        }
    }

    internal bool IfHaveNewCom;

    /// <summary>
    /// Stays registered. It only stores the new progress; task states are derived from Process the
    /// next time GetCompleteNum runs.
    /// </summary>
    private void TaskComplete(object sender, EventArgs pk)
    {
        msg_g2c_act_task_complete msg = ((pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_act_task_complete>());
        if (msg.result == msg_g2c_act_task_complete.status.succeed)
        {
            if (mDic.ContainsKey((int)msg.act_type))
            {
                mDic[(int)msg.act_type].Process = (int)msg.process;
            }

            Messenger.Broadcast("UPDATA_PROMOINTION_TIP");
        }
    }

    /// <summary>
    /// Needs a tab for info.act_type to exist already, because the indexer throws
    /// KeyNotFoundException otherwise. Process and addcoef are not copied here.
    /// </summary>
    public void AddBaseInfoData(msg_act_base_info info)
    {
        if (info == null)
        {
            return;
        }
        var vo = mDic[(int)info.act_type];
        if(vo != null)
        {
            vo.ID = (int)info.act_type;
            vo.ShowID = (int)info.show_id;
            vo.Name = GetPromotionNameByType(vo.ID);
            vo.OpenTime[0] = info.beg_tm;
            vo.CloseTime[0] = info.end_tm;
        }
    }

    /// <summary>
    /// Without info it creates or replaces entry 100 with zero times and ShowID 9. With info it
    /// updates the existing entry 100, sets ShowID 6 and copies the server window and coefficient.
    /// </summary>
    public void AddOnLineBox(msg_act_base_info info=null)
    {
        if (null == info)
        {
            PromontionTabTogVo vo = new PromontionTabTogVo();
            vo.ID = 100;
            vo.ShowID = 9;
            vo.Name = GetPromotionNameByType(vo.ID);
            vo.OpenTime[0] = 0;
            vo.CloseTime[0] = 0;
            mDic[100] = vo;
        }
        else
        {
            var vo = mDic[100];
            if(vo != null)
            {
                vo.ID = 100;
                vo.ShowID = 6;
                vo.Name = GetPromotionNameByType(vo.ID);
                vo.OpenTime[0] = info.beg_tm;
                vo.CloseTime[0] = info.end_tm;
                vo.addcoef = (int)info.add_coef;
            }
        }

    }

    /// <summary>
    /// info[0] is the open time and info[1] the close time. The caller checks that Count &gt; 1.
    /// Entry 300 is created on first use and updated afterwards.
    /// </summary>
    public void AddShopData(List<uint> info)
    {
        if (mDic.ContainsKey(300))
        {
            var vo = mDic[300];
            if (vo != null)
            {
                vo.ID = 300;
                vo.ShowID = (int)UIType.SyssvrShop;
                vo.Name = GetPromotionNameByType(vo.ID);
                vo.OpenTime[0] = info[0];
                vo.CloseTime[0] = info[1];
            }
        }
        else
        {
            PromontionTabTogVo vo = new PromontionTabTogVo();
            vo.ID = 300;
            vo.ShowID = (int)UIType.SyssvrShop;
            vo.Name = GetPromotionNameByType(vo.ID);
            vo.OpenTime[0] = info[0];
            vo.CloseTime[0] = info[1];
            mDic[300] = vo;
        }

    }

    /// <summary>
    /// Adds a bare tab with only ID and name. An existing ID is left untouched.
    /// </summary>
    public void AddPromotioData(int id)
    {
        if(!mDic.ContainsKey(id))
        {
            PromontionTabTogVo vo = new PromontionTabTogVo();
            vo.ID = id;
            vo.Name = GetPromotionNameByType(vo.ID);
            mDic[id] = vo;
        }
    }

    /// <summary>
    /// 活动满足开启条件的数据新增到活动字段
    /// </summary>
    /// <param name="infos"></param>
    public void AddPromontionData(List<msg_act_base_info> infos)
    {
        // Clearing first drops tabs from any earlier load that are no longer in the table or in
        // the server list.
        mDic.Clear();

        #region 根据table表拿数据

        TableInfo table = TableDataManager.GetInstance().campaignTable;
        List<int> list = table.GetIDList();
        for (int i = 0; i < list.Count; i++)
        {
            // Only rows whose "shield" column equals 1 are considered.
            if (!mDic.ContainsKey(list[i]) && table.GetInt(list[i], "shield") == 1)
            {
                PromontionTabTogVo vo = new PromontionTabTogVo();
                vo.ID = list[i];
                vo.Desc = table.GetString(vo.ID, "describe");
                vo.Type = table.GetInt(vo.ID, "type");
                vo.ShowID = table.GetInt(vo.ID, "uitype");
                vo.Name = table.GetString(vo.ID, "name");
                int[] openTime = table.GetIntArray(vo.ID, "opentime");
                int[] captime = table.GetIntArray(vo.ID, "closetime");
                // Table times are six-part date arrays (year, month, day, hour, minute, second).
                // The window is exclusive at both ends, so a tab is kept only strictly after its
                // start and strictly before its end.
                DateTime nowtime = Util.GetDateTimeFromServerTimeStamps((long)ServerTimer.GetInstance().GetServerTime() / 1000);
                // The DateTime constructor throws on out-of-range parts, and indexing throws if a
                // row has fewer than six values.
                DateTime starttime = new DateTime(openTime[0], openTime[1], openTime[2], openTime[3], openTime[4], openTime[5]);
                DateTime endtime = new DateTime(captime[0], captime[1], captime[2], captime[3], captime[4], captime[5]);
                if (nowtime < endtime && nowtime > starttime)
                {
                    mDic[vo.ID] = vo;
                }
            }
        }

        #endregion

        #region 根据服务器推送的数据配置
        
        // Server entries override the table data for tabs already present and add tabs the table
        // filter left out.
        if (infos != null)
        {
            for (int i = 0; i < infos.Count; i++)
            {
                if (mDic.ContainsKey((int) infos[i].act_type))
                {
                    PromontionTabTogVo vo = mDic[(int) infos[i].act_type];
                    if (vo != null)
                    {
                        vo.ID = (int) infos[i].act_type;
                        vo.ShowID = (int) infos[i].show_id;
                        vo.Name = GetPromotionNameByType(vo.ID);
						vo.OpenTime[0] = infos[i].beg_tm;
						vo.CloseTime[0] = infos[i].end_tm;
						vo.Process = (int)infos[i].process;
						vo.addcoef = (int)infos[i].add_coef;
                    }
                }
                else
                {
                    PromontionTabTogVo vo = new PromontionTabTogVo();
                    vo.ID = (int) infos[i].act_type;
                    vo.ShowID = (int) infos[i].show_id;
                    vo.Name = GetPromotionNameByType(vo.ID);
					vo.OpenTime[0] = infos[i].beg_tm;
					vo.CloseTime[0] = infos[i].end_tm;
                    vo.Process = (int) infos[i].process;
                    vo.addcoef = (int) infos[i].add_coef;
                    mDic[(int) infos[i].act_type] = vo;
                }
            }
            
        }
        #endregion
    }

    /// <summary>
    /// Each task_id is split in two: task_id / 1000 picks the tab and task_id % 1000 becomes the
    /// task ID. Example: 100003 goes to tab 100, under key 100003, with ID 3. An existing task is
    /// updated in place, so references held elsewhere stay valid.
    /// </summary>
    public void AddPromontionTaskData(List<msg_act_base_task> tasks)
    {
        for (int i = 0; i < tasks.Count; i++)
        {
            int type = (int)tasks[i].task_id / 1000;
            int id = (int)tasks[i].task_id;
            if (mDic.ContainsKey(type))
            {
                var dic = mDic[type].TaskDic;
                if (dic.ContainsKey(id))
                {
                    dic[id].ID = id%1000;
                    dic[id].MaxNum = (int)tasks[i].condition;
                    dic[id].beginTime = (int)tasks[i].beg_tm;
                    dic[id].endTime = (int)tasks[i].end_tm;
                    dic[id].ActType = type;
                    dic[id].State = (int)tasks[i].state;
                    dic[id].Award = TransformationAward(tasks[i].award);
                }
                else
                {
                    PromontionTaskData vo = new PromontionTaskData();
                    vo.ID = id%1000;
                    vo.MaxNum = (int)tasks[i].condition;
                    vo.beginTime = (int)tasks[i].beg_tm;
                    vo.endTime = (int)tasks[i].end_tm;
                    vo.ActType = type;
                    vo.State = (int)tasks[i].state;
                    vo.Award = TransformationAward(tasks[i].award);
                    dic[id] = vo;
                }
            }
            else
            {
                // Tasks whose tab is not loaded are logged and dropped.
                GLogger.LogError("活动数据不对");
            }
        }

    }

    /// <summary>
    /// Returns whichever SevenLogin task the dictionary enumerates first, or null if the tab or its
    /// tasks are missing.
    /// </summary>
    public PromontionTaskData GetFristPunchData()
    {
        if (mDic.ContainsKey((int) PromontionID.SevenLogin))
        {
            if (mDic[(int) PromontionID.SevenLogin].TaskDic.Count > 0)
            {
                Dictionary<int, PromontionTaskData>.Enumerator enumuator =
                    mDic[(int) PromontionID.SevenLogin].TaskDic.GetEnumerator();
                if (enumuator.MoveNext())
                {
                    return enumuator.Current.Value;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Reads the display name from the campaign-name table by activity ID.
    /// </summary>
    private string GetPromotionNameByType(int uitype)
    {
        string name = string.Empty;

        name = TableDataManager.GetInstance().campaignnameTable.GetString(uitype, "name");
        return name;
    }

    /// <summary>
    /// Each award packs three fields into 64 bits: type in bits 48–63, a 32-bit field in bits
    /// 16–47, and a count in bits 0–15. Example: 0x0066000027110005 gives type 0x66 = 102, field
    /// 0x2711 = 10001 and count 5.
    /// </summary>
    private List<PromontionAward> TransformationAward(List<UInt64> award)
    {
        List<PromontionAward> Itemdic = new List<PromontionAward>();
        int num = award.Count;
        for (int i = 0; i < num; i++)
        {
            ulong type = (award[i] >> 48) & 0xFFFF;
            ulong id = (award[i] >> 16) & 0xFFFFFFFFL;
            ulong num1 = award[i] & 0xFFFF;

            PromontionAward exper = new PromontionAward();
            exper.Type = (PromontionAward.AssetType) type;
            var typeNum = (PromontionAward.AssetType) type;
            // Types below 100 use the middle field as the amount. The type itself is the resource
            // row ID, shown on the currency atlas.
            if (type < 100)
            {
                exper.Id = (int) type;
                exper.Num = (long) id;
                TableInfo tabelzreo = TableDataManager.GetInstance().resource;
                exper.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
                exper.Icon = tabelzreo.GetString(exper.Id, "icon_bg");
                exper.Name = tabelzreo.GetString(exper.Id, "name");
                exper.Remark = tabelzreo.GetString(exper.Id, "application");
                exper.Quality = 0;
            }
            else
            {
                // For types 100 and above, the middle field is the ID and the low 16 bits are the
                // count. Types with no branch below keep only these values, with no icon or name.
                exper.Id = (int) id;
                exper.Num = (int) num1;
                ////主角类
                if (typeNum == PromontionAward.AssetType.EAT_HERO)
                {
                    // The converted ID is rounded down to its hundred plus 1 to find the hero row.
                    // Level comes from the raw ID: raw 12305 gives Level 5.
                    exper.Id = Util.HeroIdConvert((int) id);
                    TableInfo tablehero = TableDataManager.GetInstance().heroesTable;
                    exper.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
                    exper.Icon = tablehero.GetString(exper.Id/100*100 + 1, "fighthead");
                    exper.Name = tablehero.GetString(exper.Id/100*100 + 1, "name");
                    exper.Quality = tablehero.GetInt(exper.Id/100*100 + 1, "grade");
                    exper.Remark = tablehero.GetString(exper.Id/100*100 + 1, "represent");
                    exper.Level = (int) id%100;
                }
                    //宝物类型
                else if (typeNum == PromontionAward.AssetType.EAT_TREASURE)
                {
                    // The second digit of the ID is replaced by '0' before lookup. Example: 35201
                    // becomes 30201, which reads row 30200 with Quality 1. A one-digit ID would
                    // throw on head[1].
                    char[] head = exper.Id.ToString().ToCharArray();
                    int quality = int.Parse(head[1].ToString());
                    head[1] = '0';
                    exper.Id = int.Parse(new string(head));
                    TableInfo tableTreasure = TableDataManager.GetInstance().treasureTable;
                    exper.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Teasure);
                    exper.Icon = tableTreasure.GetString(exper.Id/100*100, "icon");
                    exper.Name = tableTreasure.GetString(exper.Id/100*100, "name");
                    exper.Quality = exper.Id%100;
                    // Quality indexes the "remarks" array of the row, so that array needs at least
                    // Quality + 1 entries.
                    exper.Remark = tableTreasure.GetStringArray(exper.Id/100*100, "remarks")[exper.Quality];
                }
                    //道具类
                else if (typeNum == PromontionAward.AssetType.EAT_ITEM)
                {
                    TableInfo tableItem = TableDataManager.GetInstance().itemsTable;
                    exper.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
                    exper.Icon = tableItem.GetString(exper.Id, "icon");
                    exper.Name = tableItem.GetString(exper.Id, "name");
                    exper.Quality = tableItem.GetInt(exper.Id, "quality");
                    exper.Remark = tableItem.GetString(exper.Id, "remarks");
                }
                    //陷阱图腾
                else if (typeNum == PromontionAward.AssetType.EAT_TRAPTOTEM)
                {
                    // Same digit replacement as for treasures, then lookups in the trigger table
                    // by the rounded hundred. Quality is the last two digits.
                    char[] head = exper.Id.ToString().ToCharArray();
                    int quality = int.Parse(head[1].ToString());
                    head[1] = '0';
                    exper.Id = int.Parse(new string(head));
                    TableInfo tableTrap = TableDataManager.GetInstance().triggerTable;
                    exper.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Totemandtrap);
                    exper.Icon = tableTrap.GetString(exper.Id/100*100, "listpic");
                    exper.Name = tableTrap.GetString(exper.Id/100*100, "name");
                    exper.Remark = tableTrap.GetString(exper.Id/100*100, "remarks");
                    exper.Quality = exper.Id%100;
                }
                else if (typeNum == PromontionAward.AssetType.EAT_CAPTAIN)
                {
                    TableInfo tableCaptain = TableDataManager.GetInstance().captainTable;
                    exper.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
                    exper.Icon = tableCaptain.GetString(exper.Id, "portrait");
                    exper.Name = tableCaptain.GetString(exper.Id, "name");
                    exper.Remark = tableCaptain.GetString(exper.Id, "introduction");
                    exper.Quality = 0;
                }
            }
            Itemdic.Add(exper);
        }

        return Itemdic;
    }

    /// <summary>
    /// Builds fresh parallel arrays, one slot per good, for the promotion shop. An empty list
    /// leaves the current shop data unchanged.
    /// </summary>
    public void SetShopData(List<msg_goods> msggoods)
    {
        if(msggoods.Count>0)
        {
            if(mShopDataDic.ContainsKey(shoptype))
            {
                mShopDataDic[shoptype].SaleGoodsType =
                    new int[msggoods.Count];
                mShopDataDic[shoptype].SaleGoodsID =
                        new int[msggoods.Count];
                mShopDataDic[shoptype].SaleGoodsCosttype =
                    new int[msggoods.Count];
                mShopDataDic[shoptype].SaleGoodsCostNum =
                    new int[msggoods.Count];
                mShopDataDic[shoptype].SaleGoodsNum =
                    new int[msggoods.Count];
                mShopDataDic[shoptype].OnlyID =
                new int[msggoods.Count];
                mShopDataDic[shoptype].RefreshGoodsNum = msggoods.Count;
                for (int i = 0; i < msggoods.Count; i++)
                {
                    mShopDataDic[shoptype].SaleGoodsType[i] =
                        (int)msggoods[i].goods_t;
                    // For goods types below 100, goods_v is the amount and SaleGoodsID stays 0.
                    // Higher types carry an ID in goods_v and the amount in goods_n.
                    if (msggoods[i].goods_t < 100)
                    {
                        mShopDataDic[shoptype].SaleGoodsNum[i] =
                             (int)msggoods[i].goods_v;
                    }
                    else
                    {
                        mShopDataDic[shoptype].SaleGoodsID[i] =
                             (int)msggoods[i].goods_v;
                        mShopDataDic[shoptype].SaleGoodsNum[i] =
                            (int)msggoods[i].goods_n;
                    }
                    
                    mShopDataDic[shoptype].SaleGoodsCosttype[i] =
                    (int)msggoods[i].money_t;
                    mShopDataDic[shoptype].SaleGoodsCostNum[i] =
                         (int)msggoods[i].money_v;
                    mShopDataDic[shoptype].OnlyID[i] =
                         (int)msggoods[i].goods_id;
                }
            }
            else
            {
                ShopData vo = new ShopData();
                vo.SaleGoodsType =
                    new int[msggoods.Count];
                vo.SaleGoodsID =
                        new int[msggoods.Count];
                vo.SaleGoodsCosttype =
                    new int[msggoods.Count];
                vo.SaleGoodsCostNum =
                    new int[msggoods.Count];
                vo.SaleGoodsNum =
                    new int[msggoods.Count];
                vo.OnlyID =
                new int[msggoods.Count];
                vo.RefreshGoodsNum = msggoods.Count;
                for (int i = 0; i < msggoods.Count; i++)
                {
                    vo.SaleGoodsType[i] =
                        (int)msggoods[i].goods_t;
                    if(msggoods[i].goods_t < 100)
                    {
                        vo.SaleGoodsNum[i] =
                             (int)msggoods[i].goods_v;
                    }
                    else
                    {
                        vo.SaleGoodsID[i] = 
                             (int)msggoods[i].goods_v;
                        vo.SaleGoodsNum[i] =
                        (int)msggoods[i].goods_n;
                    }
                    vo.SaleGoodsCosttype[i] =
                    (int)msggoods[i].money_t;
                    vo.SaleGoodsCostNum[i] =
                         (int)msggoods[i].money_v;
                    vo.OnlyID[i] =
                         (int)msggoods[i].goods_id;
                }

                mShopDataDic[shoptype] = vo;
            }
        }
    }

    /// <summary>
    /// Updates one good in place, matched by OnlyID. Nothing happens when the shop is not loaded or
    /// no slot matches.
    /// </summary>
    public void SetShopData(msg_goods good)
    {
        if (mShopDataDic.ContainsKey(shoptype))
        {
            // SaleGoodsID and OnlyID are created with the same length in SetShopData, so the loop
            // bound stays in range for both.
            for (int i = 0; i < mShopDataDic[shoptype].SaleGoodsID.Length; i++)
            {
                if(mShopDataDic[shoptype].OnlyID[i] == (int)good.goods_id)
                {
                    mShopDataDic[shoptype].SaleGoodsType[i] =
                            (int)good.goods_t;
                    if (good.goods_t < 100)
                    {
                        mShopDataDic[shoptype].SaleGoodsNum[i] =
                             (int)good.goods_v;
                    }
                    else
                    {
                        mShopDataDic[shoptype].SaleGoodsID[i] =
                             (int)good.goods_v;
                        mShopDataDic[shoptype].SaleGoodsNum[i] =
                            (int)good.goods_n;
                    }

                    mShopDataDic[shoptype].SaleGoodsCosttype[i] =
                    (int)good.money_t;
                    mShopDataDic[shoptype].SaleGoodsCostNum[i] =
                         (int)good.money_v;
                }
            }
        }
    }

    /// <summary>
    /// Set by LoadBaseResponse or by the push handler; read by both completion counters through the
    /// recharge branch.
    /// </summary>
    private msg_act_charge_ex mCharge_ex = null;

    /// <summary>
    /// Returns null until a shop list has been stored.
    /// </summary>
    public ShopData GetShopDataByType()
    {
        if (mShopDataDic.ContainsKey(shoptype))
        {
            return mShopDataDic[shoptype];
        }
        return null;
    }

    public msg_act_charge_ex GetChangeExMsg()
    {
        return mCharge_ex;
    }

    /// <summary>
    /// A push replaces the stored recharge record completely, with no merge of fields.
    /// </summary>
    public void Onmsg_g2c_act_acc_push(msg_g2c_act_acc_charge_push msg)
    {
        mCharge_ex = msg.info;
    }
}
