/*
 * Declares msg_coc_gvg_user, six required scalar fields serialized by protobuf-net under tags 1 to
 * 6. It appears as the element type of msg_coc_gvg_gk.user, so each instance travels as a nested,
 * length-delimited message inside that list.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_coc_gvg_user")]
  public partial class msg_coc_gvg_user : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// user_guid is a ulong varint and needs up to ten bytes for large values. Other fields here
    /// stay uint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong user_guid { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"user_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string user_name { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"user_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint user_lv { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"user_ph", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint user_ph { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"user_cup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint user_cup { get; set; }
    /// <summary>
    /// Like msg_coc_gvg_gk.is_lost, this is a uint rather than a bool, so values beyond 0 and 1 are
    /// carried unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"is_lost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint is_lost { get; set; }
    /// <summary>
    /// Keeps unknown tags so a nested user entry round-trips intact.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
