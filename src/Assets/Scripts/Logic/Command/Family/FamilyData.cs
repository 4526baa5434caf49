/*
 * Holds the current player's family base info. Experience and prosperity are private, so they are
 * read and written only through the FmlSourceType accessors.
 */
using UnityEngine;
using Common.Base;
/// <summary>当前玩家家族数据</summary>
public class FamilyData
{
    public uint coc_id = 1;  //家族ID
    public string name;       //家族名称
    public uint lv = 4;          //家族等级
    public uint photo_id;     //家族头像
    public uint sum_cup = 5;     //家族总分
    public uint mem_n = 6;       //家族成员数
    public uint battle_win = 7;  //家族战斗数
    public uint join_type = 8;   //家族加入方式
    public uint join_cup = 9;    //家族加入分数
    private uint coc_exp = 10;      //家族经验
    private uint prosperity = 11;   //家族繁荣度
    public uint sign_mem = 14;   //家族当日签到人数
    public string declaration;//家族宣言
    public bool is_have_award;//家族贡赠品是否可以领取
    public bool ifInFamily;
    public FamilyData()
    {

    }
    /// <summary>
    /// Copies every base field from the message. ifMy decides ifInFamily and defaults to true, so
    /// every plain Init call marks the player as in a family.
    /// </summary>
    public void Init(NetProto.msg_coc_base msgCocBase, bool ifMy = true)
    {
        coc_id = msgCocBase.coc_id;
        name = msgCocBase.name;
        photo_id = msgCocBase.photo_id;
        // The old level is kept so that a rise can be detected after the copy.
        uint orilvl = lv;
        lv = msgCocBase.lv;
        sum_cup = msgCocBase.sum_cup;
        mem_n = msgCocBase.mem_n;
        battle_win = msgCocBase.battle_win;
        join_type = msgCocBase.join_type;
        join_cup = msgCocBase.join_cup;
        coc_exp = msgCocBase.coc_exp;
        prosperity = msgCocBase.prosperity;
        declaration = msgCocBase.declaration;
        sign_mem = msgCocBase.sign_mem;
        is_have_award = msgCocBase.is_have_award;
        ifInFamily = ifMy;
        // The level-up event fires only when the new level is higher, not when it stays the same
        // or falls.
        if (msgCocBase.lv > orilvl)
            Messenger.Broadcast(EventName.FamilyUpLevelDone);
    }

    /// <summary>
    /// An unhandled source type reads as 0 and is ignored when setting.
    /// </summary>
    public uint GetFmlSource(FmlSourceType pType)
    {
        uint dataValue = 0;
        switch (pType)
        {
            case FmlSourceType.Coc_exp: dataValue = coc_exp; break;
            case FmlSourceType.Prosperity: dataValue = prosperity; break;
        }
        return dataValue;
    }
    public void SetFmlSource(FmlSourceType pType, uint value)
    {
        switch (pType)
        {
            case FmlSourceType.Coc_exp: coc_exp = value; break;
            case FmlSourceType.Prosperity: prosperity = value; break;
        }
    }
}
