/*
 * Describes one log entry as a protobuf-net message. It holds a result from the nested status
 * enum, the enemy's details, a compensation_diamond figure, two repeated lists and an optional
 * captain. Sixteen of the nineteen fields are scalars or strings marked IsRequired, so they are
 * written even at their default. The hero_arr and lost_money lists and the captain are written
 * only when they hold something.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_LogInfos")]
  public partial class msg_LogInfos : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Enum members are sent as their integer Value, so the numbers 0 to 5 are what the peer reads.
    /// Renumbering a name changes what it decodes to on the other side.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"main_raided", Value=0)]
      main_raided = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"main_defended", Value=1)]
      main_defended = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"throne_defended", Value=2)]
      throne_defended = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"throne_raided", Value=3)]
      throne_raided = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"pvp_refresh", Value=4)]
      pvp_refresh = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"pvp_point_defend", Value=5)]
      pvp_point_defend = 5
    }
    /// <summary>
    /// Because result is required and main_raided is 0, a fresh instance that never sets result
    /// still sends main_raided.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_LogInfos.status result { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"compensation_diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint compensation_diamond { get; set; }
    /// <summary>
    /// The list is getter-only and created with the instance, so it is never null. Deserialization
    /// adds entries to it, and each msg_LogHero is written as its own length-delimited field 3
    /// entry. An empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"hero_arr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_LogHero> hero_arr { get; } = new global::System.Collections.Generic.List<msg_LogHero>();
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"video_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint video_id { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"enemy_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string enemy_name { get; set; }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"enemy_lev", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint enemy_lev { get; set; }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"enemy_cups", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint enemy_cups { get; set; }
    /// <summary>
    /// This is a repeated uint without IsPacked, so each value is written as a separate field 8
    /// varint. A list of three values costs three tags, and an empty list adds no bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name=@"lost_money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> lost_money { get; } = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"enemy_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint enemy_guid { get; set; }
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"is_fight_back", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint is_fight_back { get; set; }
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"log_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint log_id { get; set; }
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"enemy_ph", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint enemy_ph { get; set; }
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"enemy_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint enemy_score { get; set; }
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"event_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint event_time { get; set; }
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint boss_id { get; set; }
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"enemy_coc_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint enemy_coc_id { get; set; }
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"enemy_coc_ph", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint enemy_coc_ph { get; set; }
    [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"enemy_coc_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string enemy_coc_name { get; set; }
    /// <summary>
    /// An optional nested message: it stays null when field 19 is absent from the input, and a null
    /// captain is not written, so readers must check for null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public msg_Captain captain { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
