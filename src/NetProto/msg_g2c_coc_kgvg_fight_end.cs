/*
 * Defines the wire contract for a fight end reply. It has a required timestamp, result, battle
 * outcome and flag, plus repeated reward lists of resources, items, treasures and trap totems, a
 * hero list and a money list. Tags 1 to 10 fix each field's wire identity; battle_flag sits at tag
 * 9 after the lists, so changing a tag number, not moving a property, is what breaks compatibility
 * with the sender.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_kgvg_fight_end")]
  public partial class msg_g2c_coc_kgvg_fight_end : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint server_timestampms { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"battle_result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint battle_result { get; set; }
    /// <summary>
    /// Each reward list is independent and any of them may arrive empty; none is ever null, because
    /// each is get-only and initialized at construction.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"reward_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_RewardRes> reward_res { get; } = new global::System.Collections.Generic.List<msg_RewardRes>();
    [global::ProtoBuf.ProtoMember(5, Name=@"reward_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> reward_item { get; } = new global::System.Collections.Generic.List<msg_item>();
    [global::ProtoBuf.ProtoMember(6, Name=@"reward_treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_treasure> reward_treasure { get; } = new global::System.Collections.Generic.List<msg_treasure>();
    [global::ProtoBuf.ProtoMember(7, Name=@"reward_trap_totem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_TrapTotem> reward_trap_totem { get; } = new global::System.Collections.Generic.List<msg_TrapTotem>();
    [global::ProtoBuf.ProtoMember(8, Name=@"fight_heroes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_FightHeroes> fight_heroes { get; } = new global::System.Collections.Generic.List<msg_FightHeroes>();
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"battle_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint battle_flag { get; set; }
    /// <summary>
    /// Repeated uint written unpacked, one tag-10 key per element, since IsPacked is not set;
    /// element order is kept as received.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money { get; } = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// Holds fields whose tags this class does not declare, so they survive a
    /// deserialize-then-serialize round trip; it is created only when GetExtensionObject is called
    /// with createIfMissing set.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
