/*
 * Defines a protobuf-net message with guid, server_timestamps, a six-valued status result,
 * boss_id, an optional msg_PvpPoint, a chg_times counter and a repeated uint money list. All
 * scalars are required and always encoded. pvp_point is written only when non-null, and money only
 * when non-empty. The nested status enum maps each name to a fixed wire number.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_fight_change_pvp")]
  public partial class msg_g2c_map_fight_change_pvp : global::ProtoBuf.IExtensible
  {
    public msg_g2c_map_fight_change_pvp() {}
    
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private ulong _server_timestamps;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestamps
    {
      get { return _server_timestamps; }
      set { _server_timestamps = value; }
    }
    /// <summary>
    /// Defaults to success, value 0, on construction. Code that builds this message has to set
    /// result explicitly to report any error code.
    /// </summary>
    private msg_g2c_map_fight_change_pvp.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_map_fight_change_pvp.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    private uint _boss_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint boss_id
    {
      get { return _boss_id; }
      set { _boss_id = value; }
    }
    /// <summary>
    /// Null by default, and when null nothing is written for tag 5. A decode without tag 5 leaves
    /// it null, so readers need a null check before using it.
    /// </summary>
    private msg_PvpPoint _pvp_point = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"pvp_point", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_PvpPoint pvp_point
    {
      get { return _pvp_point; }
      set { _pvp_point = value; }
    }
    private uint _chg_times;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"chg_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint chg_times
    {
      get { return _chg_times; }
      set { _chg_times = value; }
    }
    /// <summary>
    /// This list is not marked packed, so each element goes out as its own tag-7 varint. Merging
    /// into an existing object appends to this readonly list rather than replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _money = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(7, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money
    {
      get { return _money; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    /// <summary>
    /// Wire numbers 0 through 5 are fixed by ProtoEnum. Renumbering them breaks compatibility with
    /// peers that use the same contract.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"fail", Value=1)]
      fail = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"err_not_find", Value=2)]
      err_not_find = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"err_not_pvp", Value=3)]
      err_not_pvp = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"err_time_not_reach", Value=4)]
      err_time_not_reach = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"err_money_unenough", Value=5)]
      err_money_unenough = 5
    }
  
  }
  
}
