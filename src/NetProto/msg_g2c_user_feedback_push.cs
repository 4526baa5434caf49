/*
 * Push message carrying a required status result and a repeated list of msg_feedback entries on
 * field 2.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_user_feedback_push")]
  public partial class msg_g2c_user_feedback_push : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// succeed is the only declared member, at wire value 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0
    }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_user_feedback_push.status result { get; set; }
    /// <summary>
    /// Every msg_feedback goes out as its own field-2 entry in list order, and reading appends them
    /// in the order received.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_feedback> msg { get; } = new global::System.Collections.Generic.List<msg_feedback>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
