using System;
using Common.Base;
using UnityEngine;

/// <summary>
/// The server's clock in Unix milliseconds: the last timestamp a reply carried plus the real time since it came
/// (the local clock until the first reply). GetTimeDiff is the server's UTC offset in seconds (the server runs on this machine).
/// </summary>
public class ServerTimer : Singleton<ServerTimer>
{
    private ulong mServerTime = (ulong)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;

    private float mReceivedAt = Time.realtimeSinceStartup;

    public void UpdateTime(ulong serverTimeMs)
    {
        if (serverTimeMs >= 1000000000UL && serverTimeMs < 100000000000UL) serverTimeMs *= 1000;   // a date stamp in seconds (the messages' uint fields)
        mServerTime = serverTimeMs;
        mReceivedAt = Time.realtimeSinceStartup;
    }

    public ulong GetServerTime()
    {
        return mServerTime + (ulong)Mathf.RoundToInt((Time.realtimeSinceStartup - mReceivedAt) * 1000f);
    }

    public int GetTimeDiff()
    {
        return (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalSeconds;
    }
}
