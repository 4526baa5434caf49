/*
 * Plain data holders for big-map points and map logs. BigMapPoint carries one message field per
 * point kind plus a GameObject, and each per-kind struct pairs a message with its GameObject.
 * MapPoints keeps each kind in its own int-keyed dictionary. MapLogStruct orders logs by Time.
 */
using UnityEngine;
using NetProto;
using System.Collections.Generic;
using System;

public class BigMapPoint
{


    public BigMapPointType PointType;
    public msg_PvpPoint PVPPointInfo;
    public msg_BossPoint BossPointInfo;
    public msg_ResPoint ResPointInfo;
    public msg_MyPoint MyPoint;
    public msg_ActPoint ActPoint;
    public GameObject PointGameObject;

    public void ClearPointInfo()
    {
        this.PVPPointInfo = null;
        this.BossPointInfo = null;
        this.ResPointInfo = null;
        this.MyPoint = null;
        this.ActPoint = null;
        this.PointGameObject = null;
    }

}

public class MapLogStruct:IComparable
{
    public uint Time;
    public msg_LogInfos MapLogInfo;
    public MapLogType Type;

    public int CompareTo(object obj)
    {
        MapLogStruct LogInfo = obj as MapLogStruct;

        // The comparison is reversed, so sorting puts the newest Time first: a log with Time 20
        // comes before one with Time 10.
        if ( LogInfo.Time > this.Time )
        {
            return 1;
        }
        else if (LogInfo.Time == this.Time)
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }
}

public class BoxPointStruct
{
    public GameObject PointGameObject;
}



public class PvpPointStruct
{
    public msg_PvpPoint Info;
    public GameObject PointGameObject;

}

public class BossPointStruct
{
    public msg_BossPoint Info;
    public GameObject PointGameObject;
}

public class ResPointStruct
{
    public msg_ResPoint Info;
    public GameObject PointGameObject;
}

public class ActPointStruct
{
    public msg_ActPoint Info;
    public GameObject PointGameObject;
}



public class MapPoints
{
    /// <summary>
    /// Each point kind has its own map, so a lookup needs both the kind and the int key.
    /// </summary>
    public Dictionary<int, PvpPointStruct> PvpPoints = new Dictionary<int, PvpPointStruct>();
    public Dictionary<int, BossPointStruct> BossPoints = new Dictionary<int,BossPointStruct>();
    public Dictionary<int, ResPointStruct> ResPoints = new Dictionary<int, ResPointStruct>();
    public Dictionary<int, ActPointStruct> ActPoints = new Dictionary<int, ActPointStruct>();
}


public class BossPointPreCacheInfo
{

    public int CloudID;

    public int Position;
}
