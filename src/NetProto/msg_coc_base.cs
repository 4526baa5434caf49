/*
 * Defines msg_coc_base, a protobuf-net contract of fourteen scalar fields that the serializer
 * matches by tag number, not by property name or declaration order. Every field is marked
 * IsRequired, so each one is written even when it holds zero or false. Unknown tags read from a
 * stream are kept in the extension store and written back on reserialization.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_coc_base")]
  public partial class msg_coc_base : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Tag 1 is coc_id's wire identity. Renaming the property is harmless, but renumbering any tag
    /// breaks decoding of bytes the other side writes. TwosComplement on an unsigned type is a
    /// plain varint of 7 bits per byte, so 100 fits in one byte and 300 needs two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"coc_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint coc_id { get; set; }
    /// <summary>
    /// Strings go out length-prefixed as UTF-8. A new instance leaves name null until it is
    /// assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"photo_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint photo_id { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint lv { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"sum_cup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint sum_cup { get; set; }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"mem_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint mem_n { get; set; }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"battle_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint battle_win { get; set; }
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"join_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint join_type { get; set; }
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"join_cup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint join_cup { get; set; }
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"coc_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint coc_exp { get; set; }
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"prosperity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint prosperity { get; set; }
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"declaration", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string declaration { get; set; }
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"sign_mem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint sign_mem { get; set; }
    /// <summary>
    /// A bool is a one-byte varint, 0 or 1. Because of IsRequired, false is still sent rather than
    /// omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"is_have_award", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_have_award { get; set; }
    /// <summary>
    /// Stays null until the serializer asks for storage. It then holds any fields whose tags this
    /// class does not declare, so they survive a read-then-write round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The serializer calls this explicit IExtensible implementation. With createIfMissing true the
    /// store is created on first use; with false the current store, possibly null, is returned.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
