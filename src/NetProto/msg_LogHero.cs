/*
 * Pairs a hero id with a soldier_die count as a two-field protobuf-net message; each field is
 * marked IsRequired, so both are written even at zero.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_LogHero")]
  public partial class msg_LogHero : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint hero_id { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"soldier_die", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint soldier_die { get; set; }
    /// <summary>
    /// Unknown fields read from the wire are kept here so they are written again on re-encoding.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
