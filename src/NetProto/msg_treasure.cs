/*
 * Protobuf-net message with three required int fields under tags 1, 2 and 3. Its IExtensible
 * holder keeps any fields this class does not define, so they survive a decode and re-encode.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_treasure")]
  public partial class msg_treasure : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// TwosComplement is a plain varint, so a negative value takes ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uniqueid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int uniqueid { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"treasureid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureid { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"qt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int qt { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
