/*
 * Declares the protobuf-net contract for msg_g2c_load_info. It holds the required fields name,
 * level, photo_id, vip_level and vip_exp, plus repeated money, money_bound and photo_ids lists.
 * Unlike most messages here it has no result or status member.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_load_info")]
  public partial class msg_g2c_load_info : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"photo_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint photo_id { get; set; }
    /// <summary>
    /// money on tag 4 and money_bound on tag 5 are independent lists, and nothing here keeps their
    /// lengths equal.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money { get; } = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// money_bound is a List&lt;int&gt;, unlike the uint money list. Each negative entry is
    /// sign-extended to a ten-byte varint, so -1 costs ten bytes plus its key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"money_bound", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> money_bound { get; } = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"vip_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint vip_level { get; set; }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"vip_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint vip_exp { get; set; }
    /// <summary>
    /// photo_ids on tag 8 is separate from the single photo_id on tag 3, and this class does not
    /// require one to appear in the other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name=@"photo_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> photo_ids { get; } = new global::System.Collections.Generic.List<uint>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
