/*
 * Protobuf-net message carrying a required result and a required string.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_new_my_purchases_order")]
  public partial class msg_g2c_new_my_purchases_order : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required, so it is written even when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// Encoded under tag 2 as a length-prefixed UTF-8 string.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"my_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string my_order { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
