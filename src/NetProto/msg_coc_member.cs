/*
 * Declares msg_coc_member, an eleven-field protobuf-net contract in which every field is required
 * and keyed by tags 1 to 11. One ulong, eight uints, one string and one bool make up the record,
 * and extra tags from a peer are preserved in the extension store.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_coc_member")]
  public partial class msg_coc_member : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// guid is a ulong varint, matching the width of msg_coc_chat_msg.user_guid and
    /// msg_coc_gvg_user.user_guid.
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
    /// now_contr and his_contr are separate tags 6 and 7, so swapping their numbers would silently
    /// swap their values on a peer using the other order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"now_contr", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint now_contr { get; set; }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"his_contr", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint his_contr { get; set; }
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"post", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint post { get; set; }
    /// <summary>
    /// is_sign is the only bool here. It is one byte on the wire, and because of IsRequired it is
    /// written as 0 when false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"is_sign", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_sign { get; set; }
    /// <summary>
    /// offline_tm and join_tm are uint varints, which limits them to 0 through 4294967295.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"offline_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint offline_tm { get; set; }
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"join_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint join_tm { get; set; }
    /// <summary>
    /// Unknown tags above 11 land here instead of being dropped.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
