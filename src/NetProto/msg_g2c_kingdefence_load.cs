/*
 * Declares the protobuf-net contract for msg_g2c_kingdefence_load, which has twelve tags. They
 * hold a required EC result, the required bool flags can_skip and is_started, and seven required
 * uint values. Two repeated lists sit on tags 8 and 9: magic_id holds uints and magic_info holds
 * msg_magicr records. protobuf-net writes members in tag-number order, so tags 10 to 12 follow the
 * lists on the wire.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_kingdefence_load")]
  public partial class msg_g2c_kingdefence_load : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public EC result { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"can_skip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool can_skip { get; set; }
    /// <summary>
    /// Every scalar here is required, so zeros for counters such as remain_times are still sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"remain_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint remain_times { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"is_started", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_started { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"level_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level_id { get; set; }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"skill_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint skill_point { get; set; }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"magic_coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint magic_coin { get; set; }
    /// <summary>
    /// As far as this class goes, magic_id and magic_info are unrelated lists, and nothing ties
    /// their lengths together.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name=@"magic_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> magic_id { get; } = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(9, Name=@"magic_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_magicr> magic_info { get; } = new global::System.Collections.Generic.List<msg_magicr>();
    /// <summary>
    /// defenc_id sits on tag 10, so its key byte is (10 &lt;&lt; 3) | 0 = 0x50.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"defenc_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint defenc_id { get; set; }
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"buy_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint buy_times { get; set; }
    /// <summary>
    /// open_diff is the last tag, 12, with key byte 0x60; a value of 300 then follows as 0xAC 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"open_diff", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint open_diff { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
