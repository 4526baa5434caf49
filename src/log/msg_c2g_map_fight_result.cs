/*
 * Defines a protobuf-net message for a fight outcome: guid, boss_id, a two-valued battle_status, a
 * cd_tm number, a repeated list of msg_MapFightHeroes entries, and two optional sub-messages,
 * captain and video. The scalars and the enum are required, so they are always encoded. The list
 * and the sub-messages are encoded only when they hold data.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_map_fight_result")]
  public partial class msg_c2g_map_fight_result : global::ProtoBuf.IExtensible
  {
    public msg_c2g_map_fight_result() {}
    
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private uint _boss_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint boss_id
    {
      get { return _boss_id; }
      set { _boss_id = value; }
    }
    /// <summary>
    /// A new instance holds battle_success, the zero value, until this field is assigned. Because
    /// the field is required, that zero is still written to the wire.
    /// </summary>
    private msg_c2g_map_fight_result.battle_status _battle_result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"battle_result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_c2g_map_fight_result.battle_status battle_result
    {
      get { return _battle_result; }
      set { _battle_result = value; }
    }
    private uint _cd_tm;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"cd_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint cd_tm
    {
      get { return _cd_tm; }
      set { _cd_tm = value; }
    }
    /// <summary>
    /// The list is created once and exposed without a setter, so callers add to it in place.
    /// Merging wire data appends into this same instance, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_MapFightHeroes> _hero = new global::System.Collections.Generic.List<msg_MapFightHeroes>();
    [global::ProtoBuf.ProtoMember(5, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_MapFightHeroes> hero
    {
      get { return _hero; }
    }
  
    /// <summary>
    /// DefaultValue(null) together with IsRequired false means a null captain is skipped on encode.
    /// It also stays null when the field is absent on decode; video at tag 7 behaves the same way.
    /// </summary>
    private msg_MapFightCaptainInfo _captain = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_MapFightCaptainInfo captain
    {
      get { return _captain; }
      set { _captain = value; }
    }
    private msg_FightVideoInfo _video = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"video", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_FightVideoInfo video
    {
      get { return _video; }
      set { _video = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    [global::ProtoBuf.ProtoContract(Name=@"battle_status")]
    public enum battle_status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"battle_success", Value=0)]
      battle_success = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"battle_fail", Value=1)]
      battle_fail = 1
    }
  
  }
  
}
