/*
 * Reports a required result, a list of msg_Captain, a list of msg_item under del_item, and one
 * optional msg_item under add_item. The same item type appears twice: repeated under tag 3 and
 * singular under tag 4.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_get_deadline_reward")]
  public partial class msg_g2c_get_deadline_reward : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Typed msg_result_type rather than the bare uint most replies here use, and written as a
    /// varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_result_type result { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_Captain> captain { get; } = new global::System.Collections.Generic.List<msg_Captain>();
    /// <summary>
    /// Written unpacked, each msg_item as its own length-prefixed entry.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"del_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> del_item { get; } = new global::System.Collections.Generic.List<msg_item>();
    /// <summary>
    /// Null when tag 4 is absent. If tag 4 appears more than once, the sub-messages are merged into
    /// one object rather than forming a list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"add_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public msg_item add_item { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
