/*
 * Row model for one task cell, holding the task, its click callback, the shared slot pool and the
 * tips parent.
 */
using Common.Base;
using UnityEngine;

public class TasksCanvasItemVo
{
    public TaskData Data;
    public Callback<TaskData, Vector3> Callback;
    public ObjectPool<ItemSlot> Pool;
    public Transform Trans;
    public int DataId
    {
        get;
        set;
    }

    public int Group
    {
        get;
        set;
    }

    public int CurState
    {
        get;
        set;
    }
}
