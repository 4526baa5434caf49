/*
 * Describes a protobuf-net message with a required uint result, a repeated del_item list of
 * msg_item and an optional new_captain sub-message. The list is always present, possibly empty,
 * while new_captain may be null.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_captain_user_exp_item")]
  public partial class msg_g2c_captain_user_exp_item : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// Appended to on read, so an instance reused for several reads accumulates items from each
    /// one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"del_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> del_item { get; } = new global::System.Collections.Generic.List<msg_item>();
    /// <summary>
    /// Optional, so null omits tag 3 and an absent tag 3 leaves it null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"new_captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public msg_Captain new_captain { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
