/*
 * Declares msg_coc_tech: two required uint varints, coc_tech_id at tag 1 and char_tech_id at tag
 * 2, serialized by protobuf-net.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_coc_tech")]
  public partial class msg_coc_tech : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Both fields are written even at zero because of IsRequired. Values under 128 take one
    /// payload byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"coc_tech_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint coc_tech_id { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"char_tech_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint char_tech_id { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
