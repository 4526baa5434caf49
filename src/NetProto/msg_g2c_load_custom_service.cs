/*
 * Declares the protobuf-net contract for msg_g2c_load_custom_service: a required status on tag 1
 * and three required strings, wexin, n_kefu and v_kefu, on tags 2 to 4.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_load_custom_service")]
  public partial class msg_g2c_load_custom_service : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The enum has a single named value, succeed (0), so any other number read on tag 1 matches no
    /// named member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0
    }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_load_custom_service.status result { get; set; }
    /// <summary>
    /// Strings go out as length-prefixed UTF-8. Because the field is required, an empty string
    /// still writes its key and a zero length.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"wexin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string wexin { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"n_kefu", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string n_kefu { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"v_kefu", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string v_kefu { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
