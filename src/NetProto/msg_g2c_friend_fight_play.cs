/*
 * Bundles a required timestamp and result with several sub-messages. There is one optional
 * msg_PlayerInfo, one optional msg_Captain, and repeated building, trap-totem and hero entries.
 * The singular sub-messages may be null after reading. The three lists are created with the object
 * and can only be filled or cleared, never replaced.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_friend_fight_play")]
  public partial class msg_g2c_friend_fight_play : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Unlike the uint of the same name in msg_g2c_execute_gm_cmd, this field is a ulong.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestamps { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// Null when tag 3 is absent; dereferencing it without a check throws.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"playerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public msg_PlayerInfo playerInfo { get; set; }
    /// <summary>
    /// Each element is its own length-prefixed tag 4 entry, so three buildings give three keyed
    /// entries, read back in the same order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"buildingInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_PlayerBuildingInfo> buildingInfo { get; } = new global::System.Collections.Generic.List<msg_PlayerBuildingInfo>();
    /// <summary>
    /// Empty rather than null when no tag 5 entries arrive.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"traptotemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_PlayerTrapTotem> traptotemInfo { get; } = new global::System.Collections.Generic.List<msg_PlayerTrapTotem>();
    /// <summary>
    /// Tag 6 sits between repeated tags 5 and 7. Only the tag number fixes a field's identity on
    /// the wire, so reordering declarations is harmless but renumbering is not.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"CaptainInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public msg_Captain CaptainInfo { get; set; }
    /// <summary>
    /// Holds msg_FightHeroes entries, written unpacked, one key and length prefix per hero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"HeroInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_FightHeroes> HeroInfo { get; } = new global::System.Collections.Generic.List<msg_FightHeroes>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
