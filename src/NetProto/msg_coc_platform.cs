/*
 * Declares msg_coc_platform: four required uint fields and a repeated uint list, serialized by
 * protobuf-net under tags 1 to 5.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_coc_platform")]
  public partial class msg_coc_platform : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint lv { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"hero_uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint hero_uid { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"seal_uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint seal_uid { get; set; }
    /// <summary>
    /// Unpacked repeated uint: every element is its own tag-5 varint, so order on the wire is list
    /// order. Values 5, 200 cost one and two payload bytes respectively. The get-only list is
    /// created empty, and deserialization appends into it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"property", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> property { get; } = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// Holds any tags beyond the five declared ones.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
