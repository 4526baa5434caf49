/*
 * EventLogData holds one event log entry's ids, name and type. EventLogManager keeps entries in a
 * dictionary keyed by id, and GetEventLog returns null for unknown ids instead of throwing.
 */
using System.Collections.Generic;
using Common.Base;

public class EventLogData
{
    public int id;

    public int dataId;

    public string name;
    public int eventtype;
}
public class EventLogManager : Singleton<EventLogManager>
{
    Dictionary<int, EventLogData> mEventLogList;
    public List<int> IDlist;

    public EventLogManager() 
    {
        mEventLogList = new Dictionary<int, EventLogData>();
    }

    public Dictionary<int, EventLogData> GetEventLogs()
    {
        return mEventLogList;
    }

    public EventLogData GetEventLog(int id)
    {
        if (mEventLogList.ContainsKey(id))
        {
            return mEventLogList[id];
        }
        return null;
    }
}
