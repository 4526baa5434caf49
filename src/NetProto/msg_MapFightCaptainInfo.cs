/*
 * Pairs a dataid with an alive value as a two-field protobuf-net message; alive is a plain uint,
 * so any value is carried, not only 0 and 1, and both fields are written even at zero.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_MapFightCaptainInfo")]
  public partial class msg_MapFightCaptainInfo : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dataid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dataid { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"alive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint alive { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
