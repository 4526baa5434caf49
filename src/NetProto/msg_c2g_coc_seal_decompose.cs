/*
 * Defines the protobuf-net contract for msg_c2g_coc_seal_decompose, carrying a required guid and a
 * repeated list of seal_uid values.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_coc_seal_decompose")]
  public partial class msg_c2g_coc_seal_decompose : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid { get; set; }
    /// <summary>
    /// The list is not marked packed, so each element is written as its own tag-2 varint: three ids
    /// produce three tagged entries. An empty list emits nothing. The getter-only property is never
    /// null, and reads append into it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"seal_uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> seal_uid { get; } = new global::System.Collections.Generic.List<uint>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
