/*
 * Data for one defence level, filled by KingdefenceView.GetData; IsOpen is set later by
 * KingdefenceViewItem.Init and read when the level is selected.
 */
using System.Collections.Generic;

public class KingdefenceViewItemVo
{
    public int ID;
    public string Desc;
    public int Hard;
    public int OpenLevel;
    public string BgIcon;
    public string Name;
    public string Reborntimes;
    public int[] Givenpoint;
    public int[] Chapterid;
    public Callback<KingdefenceViewItemVo> CallBck;
    public List<KingdefenceViewInfoItemVo> AwardList;
    /// <summary>
    /// 是否开启了当前关卡
    /// </summary>
    public bool IsOpen;
}
