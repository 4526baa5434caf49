/*
 * Holds a summary of one family as listed in random and search results, filled field by field from
 * its message.
 */
using UnityEngine;
using Common.Base;
public class FamilySimpleData
{
    public uint coc_id = 1; //家族id
    public string name;     //家族名字
    public uint photo_id = 3;//家族头像
    public uint lv = 4;       //家族等级
    public uint mem_n = 5;     //家族成员个数
    public uint cup = 6;  //家族积分
    public uint join_type = 7;//家族加入类型
    public FamilySimpleData()
    {

    }
    public void Init(NetProto.msg_coc_simple msgCocSimple)
    {
        coc_id = msgCocSimple.coc_id;
        name = msgCocSimple.name;
        photo_id = msgCocSimple.photo_id;
        lv = msgCocSimple.lv;
        mem_n = msgCocSimple.mem_n;
        cup = msgCocSimple.cup;
        join_type = msgCocSimple.join_type;
    }
}
