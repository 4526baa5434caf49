/*
 * Declares the protobuf-net contract for msg_g2c_items_compose_and_use, which has ten tags. The
 * first three are required: a ulong server_timestampms, a status and a uint itemid. They are
 * followed by seven repeated lists of msg_item, msg_item, msg_Heros, msg_treasure, msg_TrapTotem,
 * uint and msg_RewardRes entries. Readers should treat each list as possibly empty, because an
 * empty list writes nothing on the wire.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_items_compose_and_use")]
  public partial class msg_g2c_items_compose_and_use : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0
    }
    /// <summary>
    /// As a ulong varint this field can take up to ten bytes, and it is never sign-extended because
    /// the type is unsigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_items_compose_and_use.status result { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint itemid { get; set; }
    /// <summary>
    /// del_item and add_item share the msg_item type, so on the wire only the tag number, 4 or 5,
    /// tells the two lists apart.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"del_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> del_item { get; } = new global::System.Collections.Generic.List<msg_item>();
    [global::ProtoBuf.ProtoMember(5, Name=@"add_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> add_item { get; } = new global::System.Collections.Generic.List<msg_item>();
    [global::ProtoBuf.ProtoMember(6, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_Heros> hero { get; } = new global::System.Collections.Generic.List<msg_Heros>();
    [global::ProtoBuf.ProtoMember(7, Name=@"trea", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_treasure> trea { get; } = new global::System.Collections.Generic.List<msg_treasure>();
    [global::ProtoBuf.ProtoMember(8, Name=@"trap", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_TrapTotem> trap { get; } = new global::System.Collections.Generic.List<msg_TrapTotem>();
    /// <summary>
    /// money holds plain uints on tag 9, while add_money on tag 10 holds msg_RewardRes records,
    /// whose key byte is (10 &lt;&lt; 3) | 2 = 0x52.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money { get; } = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(10, Name=@"add_money", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_RewardRes> add_money { get; } = new global::System.Collections.Generic.List<msg_RewardRes>();
    /// <summary>
    /// Keeps any fields read but not declared above, so they are written back out unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
