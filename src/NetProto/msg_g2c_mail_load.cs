/*
 * Declares the protobuf-net contract for msg_g2c_mail_load: a required Msg_Result result, a
 * repeated list of msg_mail records and a repeated uint list mailids.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_mail_load")]
  public partial class msg_g2c_mail_load : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Msg_Result result { get; set; }
    /// <summary>
    /// mail and mailids are independent lists: nothing in this class ties a mailids entry to a
    /// msg_mail entry or keeps their counts equal.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"mail", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_mail> mail { get; } = new global::System.Collections.Generic.List<msg_mail>();
    [global::ProtoBuf.ProtoMember(3, Name=@"mailids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> mailids { get; } = new global::System.Collections.Generic.List<uint>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
