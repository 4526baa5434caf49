/*
 * Holds one pending join requester; Init copies identity, level, photo and cup, and leaves donate
 * unset.
 */
using UnityEngine;
using Common.Base;
public class FamilyRequesterData
{
    public ulong guid;          //玩家id
    public string name;     //玩家名字
    public uint lv;             //玩家等级
    public uint photo_id;    //玩家头像
    public uint cup;            //玩家等级积分
    public uint donate;         //捐献分
    public FamilyRequesterData()
    {

    }
    public void Init(NetProto.msg_coc_reqer msgCocReqer)
    {
        guid = msgCocReqer.guid;
        name = msgCocReqer.name;
        lv = msgCocReqer.lv;
        photo_id = msgCocReqer.photo_id;
        cup = msgCocReqer.cup;
    }
}
