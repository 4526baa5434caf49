/*
 * Defines the protobuf-net contract for msg_c2g_clear_com_attack_cd_tm, whose single required
 * field is charguid under tag 1.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_clear_com_attack_cd_tm")]
  public partial class msg_c2g_clear_com_attack_cd_tm : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid { get; set; }
    /// <summary>
    /// Holds any extra tagged fields found while reading, so a re-write reproduces them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
