/*
 * Declares the protobuf-net contract for msg_g2c_mail_delete_all: a required Msg_Result result and
 * a repeated list of uint mailids.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_mail_delete_all")]
  public partial class msg_g2c_mail_delete_all : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Msg_Result result { get; set; }
    /// <summary>
    /// Each mail id is written with its own tag 2 key. Reading appends, so a message with no tag 2
    /// entries leaves the list empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"mailids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> mailids { get; } = new global::System.Collections.Generic.List<uint>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
