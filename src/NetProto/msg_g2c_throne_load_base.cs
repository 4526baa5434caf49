/*
 * Protobuf-net message of five required unsigned scalars followed by a repeated list of
 * msg_throne_user records under tag 6.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_throne_load_base")]
  public partial class msg_g2c_throne_load_base : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Typed uint, unlike the ulong field of this name in msg_g2c_tavern_base, so values must stay
    /// between 0 and 4294967295.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint server_timestampms { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint power { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint score { get; set; }
    /// <summary>
    /// battle_cd sits at tag 5 here and at tag 3 in msg_g2c_throne_result; it is a uint in both.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"battle_cd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint battle_cd { get; set; }
    /// <summary>
    /// Uses the same record type as user_data in msg_g2c_throne_result, at tag 6 here and tag 10
    /// there; the list is created with the object and stays empty if no tag 6 arrives.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"user_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_throne_user> user_data { get; } = new global::System.Collections.Generic.List<msg_throne_user>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
