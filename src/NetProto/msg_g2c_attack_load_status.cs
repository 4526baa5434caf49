/*
 * Defines a protobuf-net message with a required timestamp and result, and a repeated money list.
 * It also holds an optional fight_captain and two repeated lists, fight_heroes and fight_treasure.
 * The same sub-message types appear in msg_g2c_attack_calc_result under different tags, so the two
 * messages' bytes must not be read with each other's class.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_attack_load_status")]
  public partial class msg_g2c_attack_load_status : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint server_timestampms { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// A varint list without packing, so each element carries its own tag 3; an empty list emits no
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money { get; } = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// Here the captain sub-message is tag 4, not tag 6 as in msg_g2c_attack_calc_result. A null
    /// value omits the field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"fight_captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public msg_Captain fight_captain { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"fight_heroes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_FightHeroes> fight_heroes { get; } = new global::System.Collections.Generic.List<msg_FightHeroes>();
    /// <summary>
    /// Read-only and preset, so callers fill it with Add rather than assigning a new list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"fight_treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_treasure> fight_treasure { get; } = new global::System.Collections.Generic.List<msg_treasure>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
