/*
 * Defines a protobuf-net message with one required uint timestamp, ten optional numeric fields at
 * tags 2 to 11 and a repeated point_list at tag 12. Each optional number is stored in a nullable
 * backing field and paired with a Specified property. protobuf-net reads that property to decide
 * whether to write the tag and sets it when the tag is read. A field that was never set therefore
 * reads as 0 but is not sent, which keeps "absent" apart from "set to 0".
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_kgvg_data_sync_push")]
  public partial class msg_g2c_coc_kgvg_data_sync_push : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint server_timestampms { get; set; }
    /// <summary>
    /// Null means the tag is absent, and any stored value, including 0, means it is present.
    /// </summary>
    private uint? _my_coc_battle_n;
    /// <summary>
    /// The getter returns 0 when the field is absent. Any assignment, even of 0, marks it present.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"my_coc_battle_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint my_coc_battle_n { get { return _my_coc_battle_n ?? default(uint); } set { _my_coc_battle_n = value; } }
    /// <summary>
    /// The setter acts only when it would change presence. For example, setting true on an absent
    /// field stores the getter's 0, so tag 2 is written as 0. Setting false on a stored 7 clears it
    /// to null, so tag 2 is dropped. Setting true on a stored 7 leaves 7 unchanged.
    /// </summary>
    public bool my_coc_battle_nSpecified { get { return _my_coc_battle_n != null; } set { if (value == (_my_coc_battle_n == null)) _my_coc_battle_n = value ? my_coc_battle_n : (uint?)null; } }
    private uint? _my_coc_win_n;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"my_coc_win_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint my_coc_win_n { get { return _my_coc_win_n ?? default(uint); } set { _my_coc_win_n = value; } }
    /// <summary>
    /// Same presence rule as my_coc_battle_nSpecified, applied to tag 3.
    /// </summary>
    public bool my_coc_win_nSpecified { get { return _my_coc_win_n != null; } set { if (value == (_my_coc_win_n == null)) _my_coc_win_n = value ? my_coc_win_n : (uint?)null; } }
    private uint? _my_coc_point_n;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"my_coc_point_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint my_coc_point_n { get { return _my_coc_point_n ?? default(uint); } set { _my_coc_point_n = value; } }
    /// <summary>
    /// Same presence rule, for tag 4. Reading my_coc_point_n alone never makes it present.
    /// </summary>
    public bool my_coc_point_nSpecified { get { return _my_coc_point_n != null; } set { if (value == (_my_coc_point_n == null)) _my_coc_point_n = value ? my_coc_point_n : (uint?)null; } }
    private uint? _my_coc_left_n;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"my_coc_left_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint my_coc_left_n { get { return _my_coc_left_n ?? default(uint); } set { _my_coc_left_n = value; } }
    /// <summary>
    /// Same presence rule, for tag 5.
    /// </summary>
    public bool my_coc_left_nSpecified { get { return _my_coc_left_n != null; } set { if (value == (_my_coc_left_n == null)) _my_coc_left_n = value ? my_coc_left_n : (uint?)null; } }
    private uint? _tar_coc_battle_n;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"tar_coc_battle_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tar_coc_battle_n { get { return _tar_coc_battle_n ?? default(uint); } set { _tar_coc_battle_n = value; } }
    /// <summary>
    /// Tags 6 to 9 mirror tags 2 to 5 under tar_ names, each with its own nullable field, so
    /// presence is tracked separately for each.
    /// </summary>
    public bool tar_coc_battle_nSpecified { get { return _tar_coc_battle_n != null; } set { if (value == (_tar_coc_battle_n == null)) _tar_coc_battle_n = value ? tar_coc_battle_n : (uint?)null; } }
    private uint? _tar_coc_win_n;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"tar_coc_win_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tar_coc_win_n { get { return _tar_coc_win_n ?? default(uint); } set { _tar_coc_win_n = value; } }
    /// <summary>
    /// Same presence rule, for tag 7.
    /// </summary>
    public bool tar_coc_win_nSpecified { get { return _tar_coc_win_n != null; } set { if (value == (_tar_coc_win_n == null)) _tar_coc_win_n = value ? tar_coc_win_n : (uint?)null; } }
    private uint? _tar_coc_point_n;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"tar_coc_point_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tar_coc_point_n { get { return _tar_coc_point_n ?? default(uint); } set { _tar_coc_point_n = value; } }
    /// <summary>
    /// Same presence rule, for tag 8.
    /// </summary>
    public bool tar_coc_point_nSpecified { get { return _tar_coc_point_n != null; } set { if (value == (_tar_coc_point_n == null)) _tar_coc_point_n = value ? tar_coc_point_n : (uint?)null; } }
    private uint? _tar_coc_left_n;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"tar_coc_left_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tar_coc_left_n { get { return _tar_coc_left_n ?? default(uint); } set { _tar_coc_left_n = value; } }
    /// <summary>
    /// Same presence rule, for tag 9.
    /// </summary>
    public bool tar_coc_left_nSpecified { get { return _tar_coc_left_n != null; } set { if (value == (_tar_coc_left_n == null)) _tar_coc_left_n = value ? tar_coc_left_n : (uint?)null; } }
    /// <summary>
    /// Signed, unlike the counters above, so the value can be negative.
    /// </summary>
    private int? _my_coc_score;
    /// <summary>
    /// Written in TwosComplement, so a negative score such as -2 takes ten bytes when present,
    /// while 2 takes one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"my_coc_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int my_coc_score { get { return _my_coc_score ?? default(int); } set { _my_coc_score = value; } }
    /// <summary>
    /// Setting true on an absent field stores 0 from the getter, and setting false clears it to
    /// null.
    /// </summary>
    public bool my_coc_scoreSpecified { get { return _my_coc_score != null; } set { if (value == (_my_coc_score == null)) _my_coc_score = value ? my_coc_score : (int?)null; } }
    private int? _tar_coc_score;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"tar_coc_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tar_coc_score { get { return _tar_coc_score ?? default(int); } set { _tar_coc_score = value; } }
    /// <summary>
    /// Same presence rule as my_coc_scoreSpecified, for tag 11.
    /// </summary>
    public bool tar_coc_scoreSpecified { get { return _tar_coc_score != null; } set { if (value == (_tar_coc_score == null)) _tar_coc_score = value ? tar_coc_score : (int?)null; } }
    /// <summary>
    /// A repeated field, so it has no Specified pair. An empty list simply writes nothing, and
    /// reading appends entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, Name=@"point_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_coc_gvg_gk> point_list { get; } = new global::System.Collections.Generic.List<msg_coc_gvg_gk>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
