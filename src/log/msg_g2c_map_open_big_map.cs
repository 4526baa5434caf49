/*
 * Defines a protobuf-net message of seven required scalars: guid, server_timestamps, a status
 * result, two uint fields spelled reward_falg_a and reward_falg_b, last_my_point_n and
 * pvp_chg_times. With no lists or optional sub-messages, every field is written on each encode,
 * zeros included. The nested status enum declares a single member.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_open_big_map")]
  public partial class msg_g2c_map_open_big_map : global::ProtoBuf.IExtensible
  {
    public msg_g2c_map_open_big_map() {}
    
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
    /// status declares only succeed, value 0, so this field is zero on every message built from the
    /// declared members.
    /// </summary>
    private msg_g2c_map_open_big_map.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_map_open_big_map.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// The two 32-bit fields at tags 4 and 5 travel as independent varints. Whatever they encode is
    /// decided by the code that fills them.
    /// </summary>
    private uint _reward_falg_a;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"reward_falg_a", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint reward_falg_a
    {
      get { return _reward_falg_a; }
      set { _reward_falg_a = value; }
    }
    private uint _reward_falg_b;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"reward_falg_b", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint reward_falg_b
    {
      get { return _reward_falg_b; }
      set { _reward_falg_b = value; }
    }
    private uint _last_my_point_n;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"last_my_point_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint last_my_point_n
    {
      get { return _last_my_point_n; }
      set { _last_my_point_n = value; }
    }
    private uint _pvp_chg_times;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"pvp_chg_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pvp_chg_times
    {
      get { return _pvp_chg_times; }
      set { _pvp_chg_times = value; }
    }
    /// <summary>
    /// Keeps wire fields this type does not declare, so a decode and re-encode leaves them intact.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    /// <summary>
    /// Adding members here needs matching numbers on every peer. With a lone zero member, result
    /// serialises as 0 unless a raw value is cast in.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0
    }
  
  }
  
}
