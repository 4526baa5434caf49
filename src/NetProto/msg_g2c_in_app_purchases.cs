/*
 * Gives the protobuf-net contract for msg_g2c_in_app_purchases, whose result enum has two values,
 * succeed and failed. Alongside it are repeated have_buy_ids, two required uint counters, repeated
 * msg_item entries in add_item and repeated money values. The repeated members are get-only lists
 * that deserialization fills by appending.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_in_app_purchases")]
  public partial class msg_g2c_in_app_purchases : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Enum values are written as varints of their numbers, so failed (1) costs one byte after its
    /// key, the same as succeed (0).
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1
    }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_in_app_purchases.status result { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"have_buy_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> have_buy_ids { get; } = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// mon_today_is_sign is a uint rather than a bool, so any value round-trips unchanged, not only
    /// 0 and 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"mon_today_is_sign", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint mon_today_is_sign { get; set; }
    /// <summary>
    /// Required, so a value of 0 is still sent instead of being omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"remain_mon_card_day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint remain_mon_card_day { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"add_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> add_item { get; } = new global::System.Collections.Generic.List<msg_item>();
    [global::ProtoBuf.ProtoMember(6, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money { get; } = new global::System.Collections.Generic.List<uint>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
