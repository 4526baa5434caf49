/*
 * Declares msg_coc_chat_msg, an eight-field protobuf-net contract whose members are all required
 * and keyed by tags 1 through 8. The two ulong fields and four uint fields are varints, msg_data
 * and user_name are length-prefixed strings, and unrecognised tags are kept in the extension
 * store.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_coc_chat_msg")]
  public partial class msg_coc_chat_msg : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"msg_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint msg_type { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"msg_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string msg_data { get; set; }
    /// <summary>
    /// As a ulong varint, msg_tm takes one byte for values under 128 and up to ten bytes near
    /// ulong's maximum. The tag stays 3 whatever the width.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"msg_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong msg_tm { get; set; }
    /// <summary>
    /// user_guid is a ulong here, as in msg_coc_member and msg_coc_gvg_user, while the friend
    /// messages carry guid as uint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"user_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong user_guid { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"user_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint user_lv { get; set; }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"user_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string user_name { get; set; }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"user_ph", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint user_ph { get; set; }
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"user_post", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint user_post { get; set; }
    /// <summary>
    /// Filled only when incoming data holds tags outside 1 to 8.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
