/*
 * Declares msg_coc_seal: required uid and data_id plus a repeated uint list, serialized by
 * protobuf-net under tags 1 to 3.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_coc_seal")]
  public partial class msg_coc_seal : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint uid { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"data_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint data_id { get; set; }
    /// <summary>
    /// Unpacked: each uint is a separate tag-3 varint in list order. The get-only list starts empty
    /// and is appended to on deserialization, so reading into a reused instance keeps old entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"property", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> property { get; } = new global::System.Collections.Generic.List<uint>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
