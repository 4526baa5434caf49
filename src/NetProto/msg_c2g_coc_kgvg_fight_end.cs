/*
 * Defines the protobuf-net contract for msg_c2g_coc_kgvg_fight_end, which carries a required guid
 * and a battle_result drawn from the nested battle_status enum.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_coc_kgvg_fight_end")]
  public partial class msg_c2g_coc_kgvg_fight_end : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid { get; set; }
    /// <summary>
    /// Serialized as the enum's integer value in a varint. Because the field is required,
    /// battle_success (0) is still written rather than omitted as a default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"battle_result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_c2g_coc_kgvg_fight_end.battle_status battle_result { get; set; }
    /// <summary>
    /// Member Value settings map each name to its wire number. Renumbering them would make old and
    /// new readers decode the same bytes as different outcomes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"battle_status")]
    public enum battle_status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"battle_success", Value=0)]
      battle_success = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"battle_fail", Value=1)]
      battle_fail = 1
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
