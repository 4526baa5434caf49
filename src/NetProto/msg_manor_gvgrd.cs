/*
 * Record of nine required fields: a record_tm, paired src_ and tar_ values for coc score, lv and
 * ph, an is_tar_valid flag and a tar_coc_name string. Every field is written on each serialize,
 * zero or not.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_manor_gvgrd")]
  public partial class msg_manor_gvgrd : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"record_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint record_tm { get; set; }
    /// <summary>
    /// The src_ and tar_ fields are not numbered in pairs: tar_coc_score is field 3, tar_coc_ph
    /// field 7 and tar_coc_lv field 9. Read each field number from its attribute, not from the
    /// declaration order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"src_coc_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint src_coc_score { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"tar_coc_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tar_coc_score { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"src_coc_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint src_coc_lv { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"src_coc_ph", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint src_coc_ph { get; set; }
    /// <summary>
    /// A uint rather than a bool, written as a varint, so values other than 0 and 1 pass through
    /// unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"is_tar_valid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint is_tar_valid { get; set; }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"tar_coc_ph", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tar_coc_ph { get; set; }
    /// <summary>
    /// The only string, length-prefixed UTF-8 on field 8 with tag 0x42.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"tar_coc_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string tar_coc_name { get; set; }
    /// <summary>
    /// Field 9 with tag 0x48, so a tar_coc_lv of 10 adds the bytes 0x48 0x0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"tar_coc_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tar_coc_lv { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
