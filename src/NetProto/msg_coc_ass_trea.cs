/*
 * Defines a protobuf-net message of seven required integer fields under tags 1 to 7. A 64-bit guid
 * and a 64-bit req_tm surround five 32-bit unsigned fields, each sent as a plain varint.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_coc_ass_trea")]
  public partial class msg_coc_ass_trea : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"assist_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint assist_id { get; set; }
    /// <summary>
    /// Tag 3 here holds item_id, while msg_coc_ass_build uses the same tag for data_id.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint item_id { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"get_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint get_count { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"max_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint max_count { get; set; }
    /// <summary>
    /// Any uint passes through unchanged, because the contract does not limit this field to 0 and
    /// 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"is_deal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint is_deal { get; set; }
    /// <summary>
    /// Because the member is required, 0 is still written, and the largest ulong values take ten
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"req_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong req_tm { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
