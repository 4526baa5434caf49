/*
 * Describes a load reply holding one required scalar per fact about the requester's side (my_*)
 * and the target side (tar_*), a battle flag and a repeated point_list. Every scalar from tag 1 to
 * 22 is marked IsRequired, which makes protobuf-net write value-type fields even when they equal
 * their default, so a zero count still appears on the wire. The my_ and tar_ counter groups mirror
 * each other, offset by four tags: battle_n 14/18, win_n 15/19, point_n 16/20, left_n 17/21.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_kgvg_load")]
  public partial class msg_g2c_coc_kgvg_load : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Declared ulong here, while the same-named field in the fight begin and fight end replies is
    /// uint; on the wire both are plain varints, so only the C# range differs.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"is_sign_up", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint is_sign_up { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"fight_ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint fight_ret { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"my_coc_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint my_coc_lv { get; set; }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"is_recv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint is_recv { get; set; }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"my_battle_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint my_battle_num { get; set; }
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"is_tar_coc_valid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint is_tar_coc_valid { get; set; }
    /// <summary>
    /// Required string with no initializer: it is null until assigned or read from the wire, so
    /// consumers should not assume a non-null value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"tar_coc_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string tar_coc_name { get; set; }
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"tar_coc_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tar_coc_lv { get; set; }
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"tar_coc_ph", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tar_coc_ph { get; set; }
    /// <summary>
    /// Signed int with TwosComplement encoding: a negative score such as -1 is sign-extended to 64
    /// bits and written as a ten-byte varint, while values 0 to 127 take one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"my_coc_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int my_coc_score { get; set; }
    /// <summary>
    /// Uses the same type and encoding as my_coc_score, so the two decoded scores compare directly
    /// as signed ints.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"tar_coc_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tar_coc_score { get; set; }
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"my_coc_battle_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint my_coc_battle_n { get; set; }
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"my_coc_win_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint my_coc_win_n { get; set; }
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"my_coc_point_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint my_coc_point_n { get; set; }
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"my_coc_left_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint my_coc_left_n { get; set; }
    [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"tar_coc_battle_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tar_coc_battle_n { get; set; }
    [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"tar_coc_win_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tar_coc_win_n { get; set; }
    [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"tar_coc_point_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tar_coc_point_n { get; set; }
    [global::ProtoBuf.ProtoMember(21, IsRequired = true, Name=@"tar_coc_left_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tar_coc_left_n { get; set; }
    /// <summary>
    /// Required even though it follows all the counters; the same name sits at tag 9 in the fight
    /// end reply, so its tag differs between the two messages.
    /// </summary>
    [global::ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"battle_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint battle_flag { get; set; }
    /// <summary>
    /// The only field here not marked required; when absent on the wire it yields an empty list,
    /// not null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(23, Name=@"point_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_coc_gvg_gk> point_list { get; } = new global::System.Collections.Generic.List<msg_coc_gvg_gk>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
