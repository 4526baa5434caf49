/*
 * Declares msg_coc_reqer: a required ulong guid, a string name and three uint fields, serialized
 * by protobuf-net under tags 1 to 5. Its first five tags have the same names and types as
 * msg_coc_member's first five, so the prefixes match on the wire.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_coc_reqer")]
  public partial class msg_coc_reqer : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// guid is a ulong varint, up to ten bytes for large values.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint lv { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"photo_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint photo_id { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"cup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint cup { get; set; }
    /// <summary>
    /// Collects any tags beyond 5, for instance the extra fields msg_coc_member writes, when such
    /// bytes are read as this type.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
