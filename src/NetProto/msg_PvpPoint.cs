/*
 * Describes one point with a boss_id, two required time-named uints, an optional enemy
 * msg_PlayerInfo and a repeated list of msg_RewardRes rewards.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_PvpPoint")]
  public partial class msg_PvpPoint : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint boss_id { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"last_refresh_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint last_refresh_time { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"intrude_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint intrude_tm { get; set; }
    /// <summary>
    /// Not required: it stays null when field 4 is missing from the input, and a null value is
    /// skipped on write, so readers must check for null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"enemy_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public msg_PlayerInfo enemy_info { get; set; }
    /// <summary>
    /// Each reward is a nested message written as its own field 5 entry. The list is never null,
    /// and decoding appends to it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_RewardRes> reward { get; } = new global::System.Collections.Generic.List<msg_RewardRes>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
