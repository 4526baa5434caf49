/*
 * Keeps the player's tasks in a dictionary keyed by task id, filled from server quest messages
 * through AddTask and AddTasks, and turns them into sorted rows for the task canvas. Red-point
 * counts combine task states with activity boxes that the player's liveness has reached and whose
 * ids are not in ActBoxArr, a list the caller supplies. ActBoxArr must be assigned before either
 * count method runs, because its field starts null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Base;
using NetProto;
using UnityEngine;

public class TaskManager : Singleton<TaskManager>
{
    /// <summary>
    /// Keyed by task id; type 3 tasks never enter it.
    /// </summary>
    private Dictionary<uint, TaskData> mTaskDic;
    private List<uint> mActBoxArr;

	public TaskManager() 
    {
        mTaskDic = new Dictionary<uint, TaskData>();
    }

    public Dictionary<uint, TaskData> GetDic
    {
        get { return mTaskDic; }
    }
    
    /// <summary>
    /// Returns a new list on each call, and an empty dictionary yields an empty list. The rows are
    /// sorted by Group and DataId, then the result is sorted again by CurState.
    /// </summary>
    public List<TasksCanvasItemVo> GetListByType(int type, Callback<TaskData, Vector3> cb, ref ObjectPool<ItemSlot> pool, Transform tf)
    {
        List<TasksCanvasItemVo> dataArr = new List<TasksCanvasItemVo>();

        if (mTaskDic.Count == 0)
        {
            return dataArr;
        }

        foreach (var itemDir in mTaskDic)
        {
            if (itemDir.Value.Type == type)
            {
                dataArr.Add(GetTaskListData(itemDir.Value, cb, ref pool, tf));
            }
        }

        //排序操作
        //首先按照Group排序，再按照Id排序
        //在根据状态排序 完成>进行中>领取
        ListSortUtil<TasksCanvasItemVo> sortList = new ListSortUtil<TasksCanvasItemVo>(dataArr, new string[] { "Group", "DataId" }, new bool[] {false, true});
        dataArr = sortList.Sort();
        ListSortUtil<TasksCanvasItemVo> sortListState = new ListSortUtil<TasksCanvasItemVo>(dataArr, new string[] { "CurState" }, new bool[] { true });
        dataArr = sortListState.Sort();
        
        return dataArr;
    }

    //整理data变成UI可用的数据结构
    public TasksCanvasItemVo GetTaskListData(TaskData data, Callback<TaskData, Vector3> cb,ref ObjectPool<ItemSlot> pool, Transform tf)
    {
        TasksCanvasItemVo item = new TasksCanvasItemVo();
        item.Data = data;

        // CurState turns the state into a sortable number: completed is 1, in progress is 2 and
        // received is 3. Any other state leaves it at 0.
        if (item.Data.State == TaskState.COMPLETED)
        {
            item.CurState = 1;
        }
        else if (item.Data.State == TaskState.IN_PROGRESS)
        {
            item.CurState = 2;
        }
        else if (item.Data.State == TaskState.RECEIVED)
        {
            item.CurState = 3;
        }


        item.DataId = item.Data.DataId;
        item.Group = item.Data.Group;
        item.Callback = cb;
        item.Pool = pool;
        item.Trans = tf;

        return item;
    }

    public TaskData GetTask(uint id)
    {
        if (mTaskDic.ContainsKey(id))
        {
            return mTaskDic[id];
        }
        return null;
    }

    /// <summary>
    /// Scans linearly and returns the first task with that group in dictionary order, or null when
    /// no task has it.
    /// </summary>
    public TaskData GetTaskByGroup(int group)
    {
        foreach (var itemDir in mTaskDic)
        {
            if (itemDir.Value.Group == group)
            {
                return itemDir.Value;
            }
        }

        return null;
    }


    /// <summary>
    /// Returns the removed task, or null when the id was absent.
    /// </summary>
    public TaskData RemoveTask(uint id)
    {
        TaskData task = null;
        if (mTaskDic.ContainsKey(id))
        {
            task = mTaskDic[id];
            mTaskDic.Remove(id);
        }
        return task;
    }

    public void AddTask(TaskData data)
    {
        if (null == data)
        {
            return;
        }
        // Stores the task by DataId, replacing any task already under that id; null is ignored.
        mTaskDic[(uint)data.DataId] = data;
    }

    public TaskData AddTask(msg_Quest msg)
    {
        TaskData task = null;

        // An existing task is updated in place, so references held elsewhere see the new progress.
        // Otherwise a fresh TaskData reads its definition from the table.
        mTaskDic.TryGetValue(msg.data_id, out task);

        if (null == task)
        {
            task = new TaskData((int)msg.data_id);
        }

        task.CurStep = msg.curr_step;
        task.TotalStep = (uint)msg.total_step;
        task.State = (TaskState)msg.state;
        // Type 3 tasks go to ArmyHeroManager, and only while they are not yet received. They are
        // never stored in mTaskDic, so GetTask will not find them.
        if (task.Type == 3)
        {
            if (task.State != TaskState.RECEIVED)
            {
                ArmyHeroManager.GetInstance().AddHeroAchievement(task);
            }
        }
        else
        {
            mTaskDic[msg.data_id] = task;
        }

        return task;
    }


    public void AddTasks(List<msg_Quest> msgList)
    {
        for (int i = 0,count = msgList.Count; i < count;i++ )
        {
            AddTask(msgList[i]);
        }
    }

    //获取已完成任务的数量,用于显示红点
    public int GetComplteteNum(TasksCanvas.TasksCanvasTab tab = TasksCanvas.TasksCanvasTab.NONE)
    {
        // Completed type 1 tasks count into taskNum and completed type 2 tasks into actNum; other
        // types are not counted.
        int taskNum = 0;
        int actNum = 0;

        //先遍历每一条任务的state 状态，如果为已完成，代表此任务已完成
        foreach (var itemDir in mTaskDic)
        {
            if (itemDir.Value.State == TaskState.COMPLETED)
            {
                if (itemDir.Value.Type == 1)
                {
                    taskNum += 1;
                }
                else if (itemDir.Value.Type == 2)
                {
                    actNum += 1;
                }
            }
        }

        //倒数是否有满足条件的宝箱
        TableInfo table = TableDataManager.GetInstance().activityboxTable;
        List<int> idArr = table.GetIDList();

        int myActivity = PlayerManager.GetInstance().GetMoney(SourceType.LIVENESS);

        // Each activity box whose activity threshold is at or below the player's liveness, and
        // whose id is not in ActBoxArr, adds one to actNum.
        for (int i = 0; i < idArr.Count; i++)
        {
            int actBox = table.GetInt(idArr[i], "activity");
            if (myActivity >= actBox && !ActBoxArr.Contains((uint)idArr[i]))
            {
                //连续签到 日常 主线
                actNum += 1;
            }
        }

        //任务
        if (tab == TasksCanvas.TasksCanvasTab.NONE)
        {
            // NONE returns both counts summed, TASK returns only actNum, and any other tab returns
            // only the type 1 count. For example, 2 completed type 1 tasks, 1 completed type 2
            // task and 1 eligible box give 4, 2 and 2.
            taskNum += actNum;
        }
        else if (tab == TasksCanvas.TasksCanvasTab.TASK)
        {
            taskNum = actNum;
        }

        return taskNum;
    }

    //获取未完成的任务数量，用于界面显示的数字
    public int GetUnComplteteNum(TasksCanvas.TasksCanvasTab tab = TasksCanvas.TasksCanvasTab.NONE)
    {
        // Same shape as GetComplteteNum, except that task counts come from IN_PROGRESS tasks. The
        // activity-box part and the tab rules are identical.
        int taskNum =0;
        int actNum = 0;
        //先遍历每一条任务的state 状态，如果为进行中，代表此任务未完成
        foreach (var itemDir in mTaskDic)
        {
            if (itemDir.Value.State == TaskState.IN_PROGRESS)
            {
                if (itemDir.Value.Type == 1)
                {
                    taskNum += 1;
                }
                else if (itemDir.Value.Type == 2)
                {
                    actNum += 1;
                }
            }
        }

        //倒数是否有满足条件的宝箱
        TableInfo table = TableDataManager.GetInstance().activityboxTable;
        List<int> idArr = table.GetIDList();

        int myActivity = PlayerManager.GetInstance().GetMoney(SourceType.LIVENESS);

        for (int i = 0; i < idArr.Count; i++)
        {
            int actBox = table.GetInt(idArr[i], "activity");
            if (myActivity >= actBox && !ActBoxArr.Contains((uint)idArr[i]))
            {
                //连续签到 日常 主线
                actNum += 1;
            }
        }

        //任务
        if (tab == TasksCanvas.TasksCanvasTab.NONE)
        {
            taskNum += actNum;
        }
        else if (tab == TasksCanvas.TasksCanvasTab.TASK)
        {
            taskNum = actNum;
        }

        return taskNum;
    }

    public List<uint> ActBoxArr
    {
        get
        {
            return mActBoxArr;
        }
        // Assigning null stores an empty list instead, so after any assignment readers get a
        // non-null list.
        set
        {
            mActBoxArr = value;
            if (null == mActBoxArr)
            {
                mActBoxArr = new List<uint>();
            }
        }
    }
}
