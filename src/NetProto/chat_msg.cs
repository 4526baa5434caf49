/*
 * Protobuf message for one chat entry with seven required fields at tags 1 to 7. Fields with tags
 * it does not know are kept, so they are written back out on re-encode.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"chat_msg")]
  public partial class chat_msg : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Tags 1 to 7 are the wire identity, so renumbering a field or changing its type breaks
    /// decoding with the other side. IsRequired makes the serializer write the numeric fields even
    /// when they hold 0. TwosComplement writes these unsigned values as plain varints; for example,
    /// 300 takes two bytes, 0xAC 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid { get; set; }
    /// <summary>
    /// Default format writes the string as a length prefix followed by its UTF-8 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string msg { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"send_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong send_tm { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint photo { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name { get; set; }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint lv { get; set; }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"coc_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint coc_id { get; set; }
    /// <summary>
    /// Holds fields with unrecognized tags. It is created on first need by GetExtensionObject when
    /// createIfMissing is true, so those fields survive a decode and re-encode.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
