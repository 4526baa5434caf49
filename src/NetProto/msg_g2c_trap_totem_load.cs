/*
 * Reply pairing a required ulong server_timestamps with a repeated list of msg_TrapTotem entries
 * under field 2.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_trap_totem_load")]
  public partial class msg_g2c_trap_totem_load : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestamps { get; set; }
    /// <summary>
    /// No DataFormat is given, so protobuf-net picks the default for the element type.
    /// Deserializing appends into this pre-created list, which stays empty when field 2 is absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"trap_totem_arr")]
    public global::System.Collections.Generic.List<msg_TrapTotem> trap_totem_arr { get; } = new global::System.Collections.Generic.List<msg_TrapTotem>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
