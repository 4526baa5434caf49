/*
 * Holds one family treasure-assist request, overwritten from its network message by Init.
 */
using UnityEngine;
using Common.Base;
public class FamilyAssTreaData
{
    public bool is_deal;
    public uint assist_id = 1;//请求id
    public ulong guid = 2;//请求人
    public uint item_id = 3; //物品id
    public uint get_count = 5;//当前数量
    public uint max_count = 6; //最大数量

    public FamilyAssTreaData()
    {
    }
    public void Init(NetProto.msg_coc_ass_trea msg)
    {
        assist_id = msg.assist_id;
        guid = msg.guid;
        item_id = msg.item_id;
        get_count = msg.get_count;
        max_count = msg.max_count;
        // is_deal arrives as a number; only 1 maps to true.
        is_deal = msg.is_deal == 1;
    }
}
