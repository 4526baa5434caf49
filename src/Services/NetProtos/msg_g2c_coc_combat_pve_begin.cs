/*
 * Declares a protobuf-net message with required guid, server_timestampms, result and my_battle_num
 * at tags 1 to 4, followed by repeated fight_heroes, an optional fight_captain and repeated
 * fight_treasure. The required scalars are always written, the lists are written one element per
 * entry and vanish from the wire when empty, and fight_captain is written only when not null. The
 * result enum separates succeed at 0 from nine other outcomes numbered 1 to 9.
 */
using System;
using ProtoBuf;

namespace NetProto
{

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="msg_g2c_coc_combat_pve_begin")]
  public class msg_g2c_coc_combat_pve_begin : global::ProtoBuf.IExtensible
  {
    public msg_g2c_coc_combat_pve_begin() {}
    
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms
    {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    /// <summary>
    /// result is required, so succeed still goes out as 18 00 rather than being dropped as a
    /// default.
    /// </summary>
    private msg_g2c_coc_combat_pve_begin.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_coc_combat_pve_begin.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    private uint _my_battle_num;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="my_battle_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint my_battle_num
    {
      get { return _my_battle_num; }
      set { _my_battle_num = value; }
    }
    /// <summary>
    /// The list is created once and exposed without a setter, so deserialization appends into it
    /// and the property is never null; merging into an existing instance adds to any entries
    /// already there.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_FightHeroes> _fight_heroes = new global::System.Collections.Generic.List<msg_FightHeroes>();
    [global::ProtoBuf.ProtoMember(5, Name="fight_heroes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_FightHeroes> fight_heroes
    {
      get { return _fight_heroes; }
    }

    /// <summary>
    /// Optional sub-message: null means the field is omitted on write, and a missing field leaves
    /// the property null after a read.
    /// </summary>
    private msg_Captain _fight_captain;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="fight_captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_Captain fight_captain
    {
      get { return _fight_captain; }
      set { _fight_captain = value; }
    }
    /// <summary>
    /// Each msg_treasure is written as its own length-prefixed entry under key 3A, so two treasures
    /// produce two 3A records.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_treasure> _fight_treasure = new global::System.Collections.Generic.List<msg_treasure>();
    [global::ProtoBuf.ProtoMember(7, Name="fight_treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_treasure> fight_treasure
    {
      get { return _fight_treasure; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      
    /// <summary>
    /// Wire values come from the ProtoEnum attributes and run 0 to 9 without gaps; adding an
    /// outcome needs a new value, not a reused one.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
      
      [global::ProtoBuf.ProtoEnum(Name=@"no_coc", Value=2)]
      no_coc = 2,
      
      [global::ProtoBuf.ProtoEnum(Name=@"novice", Value=3)]
      novice = 3,
      
      [global::ProtoBuf.ProtoEnum(Name=@"cannot", Value=4)]
      cannot = 4,
      
      [global::ProtoBuf.ProtoEnum(Name=@"ending", Value=5)]
      ending = 5,
      
      [global::ProtoBuf.ProtoEnum(Name=@"is_pass", Value=6)]
      is_pass = 6,
      
      [global::ProtoBuf.ProtoEnum(Name=@"is_fight", Value=7)]
      is_fight = 7,
      
      [global::ProtoBuf.ProtoEnum(Name=@"no_times", Value=8)]
      no_times = 8,
      
      [global::ProtoBuf.ProtoEnum(Name=@"win_once", Value=9)]
      win_once = 9
    }
    
  }
}
