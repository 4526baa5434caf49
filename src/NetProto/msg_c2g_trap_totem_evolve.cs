/*
 * Defines a protobuf-net message with a required guid, a required id and a repeated select_id list
 * under tags 1, 2 and 3.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_trap_totem_evolve")]
  public partial class msg_c2g_trap_totem_evolve : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id { get; set; }
    /// <summary>
    /// The list is not required, so an empty list sends nothing. The ids are unpacked, one tag 3
    /// each, and reading appends to the list already created here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"select_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> select_id { get; } = new global::System.Collections.Generic.List<uint>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
