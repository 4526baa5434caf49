/*
 * Declares the protobuf-net contract for msg_g2c_load_other_info: a required ulong
 * server_timestamps, a required uint result and a repeated list of msg_friend_info records in
 * user_data.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_load_other_info")]
  public partial class msg_g2c_load_other_info : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This server_timestamps is a ulong, unlike the uint ones in other messages here, so it can
    /// hold values above 4294967295.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestamps { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// Each msg_friend_info is its own length-delimited tag 3 entry, and reading appends to the
    /// list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"user_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_friend_info> user_data { get; } = new global::System.Collections.Generic.List<msg_friend_info>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
