/*
 * Holds one family member's details from the server and looks up the display name of their post.
 */
using UnityEngine;
using Common.Base;
/// <summary>帮会成员数据</summary>
public class FamilyMemberData
{
    public ulong guid;
    public string name;
    public uint lv;
    public uint photo_id;
    public uint cup;
    public uint contribution;
    public uint his_contr;
    public uint post;
    public bool is_sign;
    public uint offline_tm;
    public int ifOnLine;
    public uint join_tm;
    public FamilyMemberData()
    {
    }
    public void Init(NetProto.msg_coc_member msgCocMember)
    {
        guid = msgCocMember.guid;
        name = msgCocMember.name;
        lv = msgCocMember.lv;
        photo_id = msgCocMember.photo_id;
        cup = msgCocMember.cup;
        contribution = msgCocMember.now_contr;
        his_contr = msgCocMember.his_contr;
        post = msgCocMember.post;
        is_sign = msgCocMember.is_sign;
        offline_tm = msgCocMember.offline_tm;
        // A zero offline time is treated as online (1); any other value means offline (0).
        ifOnLine = offline_tm == 0 ? 1 : 0;
        join_tm = msgCocMember.join_tm;
    }

    public string GetJobName()
    {
        // Uses the numeric post as the family_peopleTable row id.
        return TableDataManager.GetInstance().family_peopleTable.GetString((int)post, "family_position");
    }
}
