/*
 * A required uint result and a repeated list of msg_friend_info entries.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_friend_maybe")]
  public partial class msg_g2c_friend_maybe : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// Never null, because the getter-only property is initialised with the object. It is empty
    /// when no tag 2 entries arrive, and each entry is a separate length-prefixed field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"user_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_friend_info> user_info { get; } = new global::System.Collections.Generic.List<msg_friend_info>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
