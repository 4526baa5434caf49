/*
 * Holds one task: its static definition, read from the task table by the id constructor, and its
 * live progress (State, CurStep, TotalStep), which TaskManager fills from server messages. The
 * parameterless constructor leaves every table field at its default.
 */
using NetProto;
using System;
using Common.Base;

public class TaskData
{
    public int DataId { get; set; }
    public TaskState State { get; set; }
    
    public uint CurStep = 0;
    public uint TotalStep = 0;

    public int Type = 0;
    public string Name;
    public string Desc;
    public string Note;
    public int OpenLevel = 0;
    public int Front;
    public int Post = 0;
    /// <summary>
    /// TaskManager sorts task rows by Group and looks tasks up by it.
    /// </summary>
    public int Group { get; set; }
    public int ConditionType = 0;
    public int[] Parameter;
    public int[] ResourceId;
    public int[] ResourceNum;
    public int[] ItemId;
    public int[] ItemNum;
    public int[] TreasureId;
    public int[] TreasureNum;
    public int[] HeroId;
    public int[] HeroLv;
    public int[] HeroNum;
    public int[] TriggerId;
    public int[] TriggerNum;
    public string Icon;
    public int Guide = 0;

    public TaskData()
    {

    }
    /// <summary>
    /// When the id is not a row of the task table, only DataId is set and an error is logged, so
    /// every other field keeps its default and the arrays stay null.
    /// </summary>
    public TaskData(int dataId)
    {
        TableInfo tableInfo = TableDataManager.GetInstance().taskTable;
        this.DataId = dataId;
        if (tableInfo.GetIDList().Contains(this.DataId))
        {
            // TaskManager uses Type to decide where a task goes. Types 1 and 2 are counted for red
            // points, and type 3 is handed to ArmyHeroManager instead of the task dictionary.
            Type = tableInfo.GetInt(this.DataId, "type");
            Name = tableInfo.GetString(this.DataId, "name");
            Desc = tableInfo.GetString(this.DataId, "desc");
            Note = tableInfo.GetString(this.DataId, "note");
            OpenLevel = tableInfo.GetInt(this.DataId, "openlevel");
            Front = tableInfo.GetInt(this.DataId, "front");
            Post = tableInfo.GetInt(this.DataId, "post");
            Group = tableInfo.GetInt(this.DataId, "group");
            ConditionType = tableInfo.GetInt(this.DataId, "conditiontype");
            Parameter = tableInfo.GetIntArray(this.DataId, "parameter");

            ResourceId = tableInfo.GetIntArray(this.DataId, "resourceid");
            ResourceNum = tableInfo.GetIntArray(this.DataId, "resourcenum");
            ItemId = tableInfo.GetIntArray(this.DataId, "itemid");
            ItemNum = tableInfo.GetIntArray(this.DataId, "itemnum");
            TreasureId = tableInfo.GetIntArray(this.DataId, "treasureid");
            TreasureNum = tableInfo.GetIntArray(this.DataId, "treasurenum");
            HeroId = tableInfo.GetIntArray(this.DataId, "heroid");
            // HeroLv is not read from the table but derived. Each entry is the last two decimal
            // digits of the matching hero id, so hero id 10305 gives level 5, and HeroLv always
            // has the same length as HeroId.
            HeroLv = new int[HeroId.Length];
            for (int i = 0; i < HeroId.Length; i++)
            {
                HeroLv[i] = HeroId[i] % 100;
            }
            HeroNum = tableInfo.GetIntArray(this.DataId, "heronum");
            TriggerId = tableInfo.GetIntArray(this.DataId, "triggerid");
            TriggerNum = tableInfo.GetIntArray(this.DataId, "triggernum");
            Icon = tableInfo.GetString(this.DataId, "icon");
            Guide = tableInfo.GetInt(this.DataId, "guide");
        }
        else
        {
            UnityEngine.Debug.LogError("成就ID有问题查查吧少年:" + DataId);
        }

    }
}
