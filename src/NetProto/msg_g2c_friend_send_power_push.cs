/*
 * Four required uint varints under tags 1 to 4, all written even when zero. Here the tag numbers
 * follow declaration order.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_friend_send_power_push")]
  public partial class msg_g2c_friend_send_power_push : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// Shares its name with the recv_times field of msg_g2c_friend_load_info, and both are uint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"recv_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint recv_times { get; set; }
    /// <summary>
    /// This is a single uint, while msg_g2c_friend_send_power holds tar_guid as a list of ulong.
    /// Copying between them needs an unchecked narrowing cast, which drops the high bits of values
    /// above 4294967295.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"tar_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tar_guid { get; set; }
    /// <summary>
    /// Unsigned, so it cannot carry a negative amount. A value of 127 fits one varint byte; 128
    /// needs two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint power { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
