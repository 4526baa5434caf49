/*
 * Declares a protobuf-net message with three required varints, guid, server_timestamps and a
 * result status at tags 1 to 3, followed by seven repeated fields: reward_id and money as unsigned
 * numbers and reward_res, reward_item, reward_hero, reward_treasure and reward_trap_totem as
 * sub-message lists. Every list is created with the object, exposed without a setter and filled by
 * appending during deserialization. The status enum lists success plus seven other outcomes
 * numbered 1 to 7.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProto
{

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="msg_g2c_coc_combat_score_reward")]
  public class msg_g2c_coc_combat_score_reward : global::ProtoBuf.IExtensible
  {
    public msg_g2c_coc_combat_score_reward() {}
    
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    /// <summary>
    /// Spelled server_timestamps here, unlike the server_timestampms field of the combat messages
    /// in this document; code reading both must use the right property name, though each is a
    /// required ulong at tag 2.
    /// </summary>
    private ulong _server_timestamps;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestamps
    {
      get { return _server_timestamps; }
      set { _server_timestamps = value; }
    }
    private msg_g2c_coc_combat_score_reward.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_coc_combat_score_reward.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Several reward ids can be returned at once; with no IsPacked setting each id takes its own
    /// key byte 20, so ids 3 and 4 encode as 20 03 20 04.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _reward_id = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(4, Name="reward_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> reward_id
    {
      get { return _reward_id; }
    }

    private readonly global::System.Collections.Generic.List<uint> _money = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(5, Name="money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money
    {
      get { return _money; }
    }

    /// <summary>
    /// Sub-message lists use DataFormat.Default, so each entry is written as a key, a length and
    /// the nested bytes; an entry at tag 6 starts with 32.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_RewardRes> _reward_res = new global::System.Collections.Generic.List<msg_RewardRes>();
    [global::ProtoBuf.ProtoMember(6, Name="reward_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_RewardRes> reward_res
    {
      get { return _reward_res; }
    }

    private readonly global::System.Collections.Generic.List<msg_item> _reward_item = new global::System.Collections.Generic.List<msg_item>();
    [global::ProtoBuf.ProtoMember(7, Name="reward_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> reward_item
    {
      get { return _reward_item; }
    }

    /// <summary>
    /// reward_hero holds msg_Heros entries, a type distinct from the msg_FightHeroes used by the
    /// combat messages.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_Heros> _reward_hero = new global::System.Collections.Generic.List<msg_Heros>();
    [global::ProtoBuf.ProtoMember(8, Name="reward_hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_Heros> reward_hero
    {
      get { return _reward_hero; }
    }

    private readonly global::System.Collections.Generic.List<msg_treasure> _reward_treasure = new global::System.Collections.Generic.List<msg_treasure>();
    [global::ProtoBuf.ProtoMember(9, Name="reward_treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_treasure> reward_treasure
    {
      get { return _reward_treasure; }
    }

    private readonly global::System.Collections.Generic.List<msg_TrapTotem> _reward_trap_totem = new global::System.Collections.Generic.List<msg_TrapTotem>();
    [global::ProtoBuf.ProtoMember(10, Name="reward_trap_totem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_TrapTotem> reward_trap_totem
    {
      get { return _reward_trap_totem; }
    }

    /// <summary>
    /// Created on demand by GetExtensionObject and keeps fields with tags not declared here, such
    /// as an unknown tag 11, so they are kept through a read and a later write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      
    /// <summary>
    /// The wire values come from the ProtoEnum attributes; err_getted and err_not_pass are separate
    /// codes 5 and 6, so code switching on result must handle each.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0,
      
      [global::ProtoBuf.ProtoEnum(Name=@"fail", Value=1)]
      fail = 1,
      
      [global::ProtoBuf.ProtoEnum(Name=@"not_in_coc", Value=2)]
      not_in_coc = 2,
      
      [global::ProtoBuf.ProtoEnum(Name=@"ended", Value=3)]
      ended = 3,
      
      [global::ProtoBuf.ProtoEnum(Name=@"novice", Value=4)]
      novice = 4,
      
      [global::ProtoBuf.ProtoEnum(Name=@"err_getted", Value=5)]
      err_getted = 5,
      
      [global::ProtoBuf.ProtoEnum(Name=@"err_not_pass", Value=6)]
      err_not_pass = 6,
      
      [global::ProtoBuf.ProtoEnum(Name=@"err_condition", Value=7)]
      err_condition = 7
    }
    
  }
}
