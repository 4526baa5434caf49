/*
 * Defines the protobuf-net contract for msg_c2g_create_build, with five required fields: guid,
 * dataid, signed coordinates posx and posy, and serialNum.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_create_build")]
  public partial class msg_c2g_create_build : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dataid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dataid { get; set; }
    /// <summary>
    /// posx and posy are signed ints encoded with TwosComplement, not zigzag. A coordinate of -1
    /// therefore costs ten bytes, while 1 costs one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"posx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posx { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"posy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posy { get; set; }
    /// <summary>
    /// A uint varint under tag 5. Because the field is required, a serialNum of 0 is written rather
    /// than omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"serialNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint serialNum { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
