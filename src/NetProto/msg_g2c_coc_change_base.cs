/*
 * Defines a protobuf-net message with a nested-enum result declaring only succeed, plus an
 * optional msg_coc_base sub-message. Result is always written, while base_info is written only
 * when it is not null.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_change_base")]
  public partial class msg_g2c_coc_change_base : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Declares a single member, succeed = 0, used as the type of result.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0
    }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_coc_change_base.status result { get; set; }
    /// <summary>
    /// Null omits tag 2, and a payload without tag 2 leaves it null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"base_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public msg_coc_base base_info { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
