/*
 * Defines the protobuf-net contract for msg_c2g_coc_seal_plat_xl, with three required fields:
 * guid, prot_idx and plat_id.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_coc_seal_plat_xl")]
  public partial class msg_c2g_coc_seal_plat_xl : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid { get; set; }
    /// <summary>
    /// All three fields are required, so prot_idx = 0 is still sent explicitly. A reader can
    /// therefore rely on seeing the tag even for the first index.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"prot_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint prot_idx { get; set; }
    /// <summary>
    /// plat_id has the same tag number and type as in msg_c2g_coc_seal_set_hero_seal.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"plat_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint plat_id { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
