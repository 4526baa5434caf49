/*
 * Holds one family building-assist request, overwritten from its network message by Init.
 */
using UnityEngine;
using Common.Base;
public class FamilyAssBuildData
{
    public bool is_deal;
    public uint assist_id = 1;//请求id
    public ulong guid= 2;//请求人
    public uint data_id= 3; //帮助物id
    public uint get_count= 4;//当前增益
    public uint max_count= 5; //最大增益

    public FamilyAssBuildData()
    {
    }
    public void Init(NetProto.msg_coc_ass_build msg)
    {
        assist_id = msg.assist_id;
        guid =msg.guid;
        data_id = msg.data_id;
        get_count = msg.get_count;
        max_count = msg.max_count;
        // is_deal arrives as a number; only 1 maps to true.
        is_deal = msg.is_deal == 1;
    }
}
