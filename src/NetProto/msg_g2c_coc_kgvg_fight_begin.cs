/*
 * Defines the protobuf-net wire contract for a fight start reply. It has three required scalar
 * fields, repeated building, trap-totem and hero lists, and one optional captain message. The
 * ProtoMember tag numbers, not property order or names, identify each field on the wire. Tags this
 * class does not declare are kept through the IExtensible member.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_kgvg_fight_begin")]
  public partial class msg_g2c_coc_kgvg_fight_begin : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint server_timestampms { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"my_battle_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint my_battle_num { get; set; }
    /// <summary>
    /// Get-only list created up front, so a message with no tag 4 entries deserializes to an empty
    /// list rather than null; incoming entries are appended to this instance in wire order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"buildingInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_PlayerBuildingInfo> buildingInfo { get; } = new global::System.Collections.Generic.List<msg_PlayerBuildingInfo>();
    [global::ProtoBuf.ProtoMember(5, Name=@"traptotemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_PlayerTrapTotem> traptotemInfo { get; } = new global::System.Collections.Generic.List<msg_PlayerTrapTotem>();
    /// <summary>
    /// Optional message: when tag 6 is absent the property stays null, so readers must check it
    /// before use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"fight_captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public msg_Captain fight_captain { get; set; }
    [global::ProtoBuf.ProtoMember(7, Name=@"fight_heroes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_FightHeroes> fight_heroes { get; } = new global::System.Collections.Generic.List<msg_FightHeroes>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
