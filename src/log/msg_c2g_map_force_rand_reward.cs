/*
 * Declares a protobuf-net message carrying a 64-bit guid and a 32-bit idx at tags 1 and 2. Both
 * are required and so are emitted even when zero.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_map_force_rand_reward")]
  public partial class msg_c2g_map_force_rand_reward : global::ProtoBuf.IExtensible
  {
    public msg_c2g_map_force_rand_reward() {}
    
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private uint _idx;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint idx
    {
      get { return _idx; }
      set { _idx = value; }
    }
    /// <summary>
    /// Holds fields read from the wire that this type does not declare.
    /// Extensible.GetExtensionObject creates it lazily, and only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
