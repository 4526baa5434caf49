/*
 * Declares a protobuf-net message with a 64-bit guid in field 1 and a 32-bit force_id in field 2.
 * Both are encoded as plain varints and always written, because both are required. The extension
 * object keeps fields this type does not declare, so they round-trip.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_map_force_friendly")]
  public partial class msg_c2g_map_force_friendly : global::ProtoBuf.IExtensible
  {
    public msg_c2g_map_force_friendly() {}
    
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private uint _force_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"force_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint force_id
    {
      get { return _force_id; }
      set { _force_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
