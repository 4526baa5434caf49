/*
 * Defines a protobuf-net message with a required uint result and a repeated data list of chat_msg
 * entries. The list starts empty, is never null, and gets entries appended when a payload is read.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_chat_world_request")]
  public partial class msg_g2c_chat_world_request : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// Each chat_msg is written as a length-delimited sub-message under tag 2, in list order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<chat_msg> data { get; } = new global::System.Collections.Generic.List<chat_msg>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
