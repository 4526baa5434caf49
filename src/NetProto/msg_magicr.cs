/*
 * Pairs a required uint magic_id with a required bool is_buy on fields 1 and 2.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_magicr")]
  public partial class msg_magicr : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"magic_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint magic_id { get; set; }
    /// <summary>
    /// Encoded as varint 1 or 0 on field 2: true writes 0x10 0x01, and false still writes 0x10 0x00
    /// because the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_buy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_buy { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
