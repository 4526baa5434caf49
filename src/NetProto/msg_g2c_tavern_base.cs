/*
 * Protobuf-net message made only of required scalars: one 64-bit unsigned value followed by four
 * 32-bit unsigned ones, with no lists or nested messages.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_tavern_base")]
  public partial class msg_g2c_tavern_base : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Typed ulong, unlike the uint fields of the same name in msg_g2c_new_signin_load and
    /// msg_g2c_throne_load_base.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// explore_free_times and explore_free_tm sit at tags 3 and 4 here, but at tags 4 and 3 in
    /// msg_g2c_tavern_explore_free.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"explore_free_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint explore_free_times { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"explore_free_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint explore_free_tm { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"explore_one_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint explore_one_tm { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
