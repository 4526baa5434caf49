/*
 * One item entry with a required int itemid, uint count and bool isnew. The del_item and item
 * lists of the reply messages hold this type.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_item")]
  public partial class msg_item : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// itemid is signed but sent as a plain varint, so a negative id costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemid { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint count { get; set; }
    /// <summary>
    /// A bool encoded as varint 0 or 1. It is required, so false still goes out as 0x18 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isnew", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isnew { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
