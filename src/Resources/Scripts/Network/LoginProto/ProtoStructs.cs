/*
 * Defines a protobuf-net message that the server pushes to sync heroes. It carries a guid, a
 * server timestamp, a result status and a repeated list of msg_Heros entries. Fields 1 to 3 are
 * marked required and use TwosComplement, which is plain varint encoding. Field 4 is repeated. The
 * class also implements IExtensible so that fields it does not know are kept.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_heroes_sync_push")]
  public class msg_g2c_heroes_sync_push : global::ProtoBuf.IExtensible
  {
    public msg_g2c_heroes_sync_push() {}
    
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
    /// The status enum declares only success = 1.
    /// </summary>
    private msg_g2c_heroes_sync_push.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_heroes_sync_push.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// There is no setter, so protobuf-net adds the decoded add_hero entries into this list. The
    /// list starts empty and is never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_Heros> _add_hero = new global::System.Collections.Generic.List<msg_Heros>();
    [global::ProtoBuf.ProtoMember(4, Name=@"add_hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_Heros> add_hero
    {
      get { return _add_hero; }
    }
  
    /// <summary>
    /// Created lazily by Extensible.GetExtensionObject when createIfMissing is true. It holds wire
    /// fields that this class does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=1)]
      success = 1
    }
  
  }
  
}
