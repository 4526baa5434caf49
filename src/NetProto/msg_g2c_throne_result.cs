/*
 * Defines the protobuf-net message for a throne battle result: four required unsigned scalars,
 * five repeated reward fields of nested records and a repeated msg_throne_user list. It reuses
 * record types found in msg_g2c_newbie_battle and msg_g2c_throne_load_base, but under different
 * tag numbers, so their payloads are not interchangeable.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_throne_result")]
  public partial class msg_g2c_throne_result : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A 32-bit unsigned varint at tag 1, written even when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint server_timestampms { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"battle_cd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint battle_cd { get; set; }
    /// <summary>
    /// Required, so an add_score of zero is still written under tag 4.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"add_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint add_score { get; set; }
    /// <summary>
    /// Tags 5 to 9 hold the reward lists; each element is written as its own length-delimited
    /// record, so two items write tag 6 twice.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"reward_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_RewardRes> reward_res { get; } = new global::System.Collections.Generic.List<msg_RewardRes>();
    [global::ProtoBuf.ProtoMember(6, Name=@"reward_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> reward_item { get; } = new global::System.Collections.Generic.List<msg_item>();
    /// <summary>
    /// msg_Heros records, the type used for heroes in the tavern explore messages.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"reward_hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_Heros> reward_hero { get; } = new global::System.Collections.Generic.List<msg_Heros>();
    [global::ProtoBuf.ProtoMember(8, Name=@"reward_trea", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_treasure> reward_trea { get; } = new global::System.Collections.Generic.List<msg_treasure>();
    [global::ProtoBuf.ProtoMember(9, Name=@"reward_trap", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_TrapTotem> reward_trap { get; } = new global::System.Collections.Generic.List<msg_TrapTotem>();
    /// <summary>
    /// The highest tag in this message; reading appends to this pre-created list, so merging a
    /// second payload into the same instance keeps the earlier entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, Name=@"user_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_throne_user> user_data { get; } = new global::System.Collections.Generic.List<msg_throne_user>();
    /// <summary>
    /// Stores tags this class does not declare, so that re-serializing passes them on; it stays
    /// null until first needed.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// An explicit interface member, so it is reached only through an IExtensible reference and not
    /// on the class itself.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
