/*
 * Holds one row of the family ranking list, copied from its message by Init.
 */
using UnityEngine;
public class FamilyRankData
{
    public uint rank_id = 1;//排行ID
    public uint coc_id = 2;//家族ID
    public string name = string.Empty;//家族名字
    public uint photo_id = 4;//家族头像
    public uint lv = 5;//家族等级
    public uint mem_n = 6;//家族人数
    public uint cup = 7;//家族积分

    public FamilyRankData()
    {
    }
    public void Init(NetProto.msg_coc_rank msg)
    {
        rank_id = msg.rank_id;
        coc_id = msg.coc_id;
        name = msg.name;
        photo_id = msg.photo_id;
        lv = msg.lv;
        mem_n = msg.mem_n;
        cup = msg.cup;
    }
}
