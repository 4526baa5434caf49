/*
 * Defines a protobuf-net message with a required guid, server_timestamps, a three-valued status
 * result and force_id, plus a repeated uint money list at tag 5. The scalars are always encoded,
 * while money is written per element and only when it has entries. The extension object preserves
 * unknown fields across re-encoding.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_force_friendly")]
  public partial class msg_g2c_map_force_friendly : global::ProtoBuf.IExtensible
  {
    public msg_g2c_map_force_friendly() {}
    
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
    /// A new instance holds succeed, value 0. Since result is required, that zero is still sent, so
    /// an unset result reads as success on the other side.
    /// </summary>
    private msg_g2c_map_force_friendly.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_map_force_friendly.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    private uint _force_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"force_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint force_id
    {
      get { return _force_id; }
      set { _force_id = value; }
    }
    private readonly global::System.Collections.Generic.List<uint> _money = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(5, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money
    {
      get { return _money; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    /// <summary>
    /// The member names here are succeed, failed and no_money, which differ from the success/fail
    /// names in some other nested status enums of this namespace. Values 0 and 1 still line up.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"no_money", Value=2)]
      no_money = 2
    }
  
  }
  
}
