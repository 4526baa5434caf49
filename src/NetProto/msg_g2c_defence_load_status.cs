/*
 * Defines a defence status reply: a required ulong timestamp and result, a list of msg_FightHeroes
 * and an optional msg_Captain.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_defence_load_status")]
  public partial class msg_g2c_defence_load_status : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// Same element and captain types as fight_heroes and fight_captain in the fight begin reply,
    /// but under different names and tags: 3 and 4 here, 7 and 6 there.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_FightHeroes> hero { get; } = new global::System.Collections.Generic.List<msg_FightHeroes>();
    /// <summary>
    /// IsRequired = false on a reference type means it is written only when non-null; it is null
    /// when tag 4 is absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public msg_Captain captain { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
