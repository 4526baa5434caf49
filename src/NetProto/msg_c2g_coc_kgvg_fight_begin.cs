/*
 * Defines the protobuf-net contract for msg_c2g_coc_kgvg_fight_begin, with a required guid,
 * build_id and pos.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_coc_kgvg_fight_begin")]
  public partial class msg_c2g_coc_kgvg_fight_begin : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid { get; set; }
    /// <summary>
    /// Unlike the uint ids elsewhere, build_id is a signed int. With TwosComplement, any negative
    /// value is written as a ten-byte varint: build_id = -5 takes ten bytes, whereas 5 takes one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"build_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int build_id { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pos { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
