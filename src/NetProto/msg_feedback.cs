/*
 * Declares msg_feedback: a required uint id and two required strings, feedback and respond,
 * serialized by protobuf-net under tags 1 to 3.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_feedback")]
  public partial class msg_feedback : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id { get; set; }
    /// <summary>
    /// Both strings are length-prefixed UTF-8. On a new instance both are null until assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"feedback", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string feedback { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"respond", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string respond { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
