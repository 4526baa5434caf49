/*
 * Declares the protobuf-net contract for msg_g2c_items_sync_info: a required status on tag 1
 * followed by a repeated list of msg_item entries on tag 2.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_items_sync_info")]
  public partial class msg_g2c_items_sync_info : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0
    }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_items_sync_info.status result { get; set; }
    /// <summary>
    /// Each msg_item is written length-delimited under key 0x12. Merging into an existing instance
    /// appends rather than replaces, so a reused instance needs a Clear first.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> items { get; } = new global::System.Collections.Generic.List<msg_item>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
