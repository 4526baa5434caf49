/*
 * Declares msg_friend_d, ten required fields keyed by tags 1 to 10 for protobuf-net: six uint
 * varints, two strings and two bools. It shares field names with msg_friend_info, but the tags
 * differ from tag 3 on. Here photo_id is 3, partyid is 4 and user_lv is 5, while msg_friend_info
 * uses 3 for level, 4 for photo_id and 5 for partyid, so bytes of one do not decode correctly as
 * the other.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_friend_d")]
  public partial class msg_friend_d : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// guid is a uint varint, as in msg_friend_info and msg_friend_chat.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint guid { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"photo_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint photo_id { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"partyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint partyid { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"user_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint user_lv { get; set; }
    /// <summary>
    /// party_name is tag 6 and is written length-prefixed. It is null until assigned on a new
    /// instance.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"party_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string party_name { get; set; }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"cup_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint cup_num { get; set; }
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"party_ph", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint party_ph { get; set; }
    /// <summary>
    /// is_recv and is_send are bools at tags 9 and 10, each a single byte. With IsRequired, false
    /// is still written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"is_recv", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_recv { get; set; }
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"is_send", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_send { get; set; }
    /// <summary>
    /// Keeps tags beyond 10 for round-tripping.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
