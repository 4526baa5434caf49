/*
 * Defines the protobuf-net wire contract for msg_c2g_attack_calc_result. It carries a required
 * charguid and cd_tm, an optional nested captain record, and a repeated list of hero records.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_attack_calc_result")]
  public partial class msg_c2g_attack_calc_result : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid { get; set; }
    /// <summary>
    /// Optional and a reference type, so a null captain is left out of the output instead of being
    /// written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public msg_MapFightCaptainInfo captain { get; set; }
    /// <summary>
    /// Getter-only and created up front, so it is never null. Deserialization appends one entry per
    /// tag-3 record, and an empty list writes no bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_MapFightHeroes> hero { get; } = new global::System.Collections.Generic.List<msg_MapFightHeroes>();
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"cd_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint cd_tm { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
