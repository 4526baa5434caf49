/*
 * Protobuf-net message whose only field is a nested status enum with two members.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_net_err_push")]
  public partial class msg_g2c_net_err_push : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Members are mapped by their ProtoEnum values, so 0 and 1 are the numbers that travel on the
    /// wire.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"other_login", Value=0)]
      other_login = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"gm_operate", Value=1)]
      gm_operate = 1
    }
    /// <summary>
    /// On a new instance this defaults to other_login, the zero member; because it is required,
    /// that value is still written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_net_err_push.status result { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
