/*
 * Holds the shared static state of the guide: which objects may be clicked, flags for touching the
 * land and for the arrow, a default tab for the build panel, and mission ids. IfCanClick treats an
 * empty list as no restriction, so ClearWhiteList lifts every limit. GetWordsAndVoiceByGroupEnum
 * scans each guideword row for a matching group and step.
 */
using System.Collections.Generic;
using UnityEngine;
using Common.Base;

/// <summary>
/// 新手引导时允许点击/显示指针的物体，以及引导文字
/// </summary>
public static class UserGuideWhiteList
{
    public static List<GameObject> WhiteList = new List<GameObject>();

    public static bool IfCanTouchLand = true;          //引导中能否拖动/点击地面
    public static bool IsArrowAmongDrogon = false;     //箭头是否指向龙骑士
    public static int OpenCreateBuildingPanelChoose = 0;   //打开建造面板时默认选中的页签（0为不指定）
    public static List<uint> mission_data = new List<uint>();  //任务引导的任务id

    public static void AddWhiteList(GameObject obj)
    {
        WhiteList.Add(obj);
    }

    public static void ClearWhiteList()
    {
        WhiteList.Clear();
    }

    /// <summary>
    /// 没有引导限制，或物体在白名单里时可以点击
    /// </summary>
    public static bool IfCanClick(GameObject obj)
    {
        // Example: after AddWhiteList(button), only button passes and any other object returns
        // false until ClearWhiteList empties the list.
        return WhiteList.Count == 0 || WhiteList.Contains(obj);
    }

    /// <summary>
    /// 引导步骤对应的文字和语音（guidword 表：group, step, word, voice）
    /// </summary>
    public static List<GuideWordData> GetWordsAndVoiceByGroupEnum(GuideStepInfo info)
    {
        List<GuideWordData> result = new List<GuideWordData>();
        TableInfo table = Singleton<TableDataManager>.GetInstance().guideword;
        foreach (int id in table.GetIDList())
        {
            // Rows are collected in GetIDList order, and a step with no matching row yields an
            // empty list.
            if (table.GetInt(id, "group") == (int)info.Group && table.GetInt(id, "step") == info.Step)
            {
                result.Add(new GuideWordData(table.GetInt(id, "word"), table.GetString(id, "voice")));
            }
        }
        return result;
    }
}
