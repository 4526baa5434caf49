/*
 * Declares msg_friend_chat: a required uint guid, a string chat_msg and a uint send_tm, serialized
 * by protobuf-net under tags 1 to 3.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_friend_chat")]
  public partial class msg_friend_chat : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// guid is uint here, unlike the ulong guid of msg_coc_member, so it cannot hold values above
    /// 4294967295.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint guid { get; set; }
    /// <summary>
    /// Length-prefixed UTF-8. It is null on a new instance.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"chat_msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string chat_msg { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"send_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint send_tm { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
