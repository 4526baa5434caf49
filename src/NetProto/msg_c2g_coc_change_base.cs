/*
 * Defines the protobuf-net contract for msg_c2g_coc_change_base, with five required fields: guid,
 * photo_id, join_type, the text declaration and join_cup. Every field is written on each
 * serialization, even when it holds its default.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_coc_change_base")]
  public partial class msg_c2g_coc_change_base : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"photo_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint photo_id { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"join_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint join_type { get; set; }
    /// <summary>
    /// The only length-delimited field here. Its encoded size grows with the UTF-8 byte length of
    /// the text.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"declaration", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string declaration { get; set; }
    /// <summary>
    /// Declared after declaration but numbered 5. Tag numbers, not declaration order, fix the
    /// field's identity on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"join_cup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint join_cup { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
