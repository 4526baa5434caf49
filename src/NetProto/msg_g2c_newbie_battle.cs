/*
 * Defines the protobuf-net message for a newbie battle reply: two required unsigned scalars and
 * five repeated reward fields, four of nested records and one of unsigned values. Each list is
 * created with the object and stays empty when the data lacks its tag.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_newbie_battle")]
  public partial class msg_g2c_newbie_battle : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Typed uint here, while msg_g2c_map_res_collect carries a field of the same name as ulong.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint server_timestamps { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// Holds repeated length-delimited records; reading appends, so merging a second payload into
    /// the same instance adds to the entries already there.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"reward_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_RewardRes> reward_res { get; } = new global::System.Collections.Generic.List<msg_RewardRes>();
    [global::ProtoBuf.ProtoMember(4, Name=@"reward_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> reward_item { get; } = new global::System.Collections.Generic.List<msg_item>();
    [global::ProtoBuf.ProtoMember(5, Name=@"reward_treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_treasure> reward_treasure { get; } = new global::System.Collections.Generic.List<msg_treasure>();
    /// <summary>
    /// Tag 6 uses msg_TrapTotem, the same record type as the trap list of msg_g2c_new_signin_award.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"reward_trap_totem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_TrapTotem> reward_trap_totem { get; } = new global::System.Collections.Generic.List<msg_TrapTotem>();
    /// <summary>
    /// Unsigned varints written with one tag per element; an empty list adds no bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money { get; } = new global::System.Collections.Generic.List<uint>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
