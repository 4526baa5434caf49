/*
 * Declares msg_coc_manorgk: one required building_id and a repeated list of ulong values,
 * serialized by protobuf-net.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_coc_manorgk")]
  public partial class msg_coc_manorgk : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"building_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint building_id { get; set; }
    /// <summary>
    /// Without IsPacked, each ulong is written as its own tag-2 varint, so three entries produce
    /// three tagged values. The get-only list starts empty, and reading appends to whatever it
    /// already holds.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"mem_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<ulong> mem_guid { get; } = new global::System.Collections.Generic.List<ulong>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
