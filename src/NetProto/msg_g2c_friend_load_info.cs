/*
 * Carries a required timestamp and recv_times together with two lists of msg_friend_d under tags 2
 * and 3. Both lists share an element type, so on the wire only the tag number tells an entry's
 * list.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_friend_load_info")]
  public partial class msg_g2c_friend_load_info : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms { get; set; }
    /// <summary>
    /// Entries under tag 2 land here, and entries under tag 3 land in req.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_friend_d> list { get; } = new global::System.Collections.Generic.List<msg_friend_d>();
    /// <summary>
    /// This list has the same element type as list. Swapping the tag numbers of the two would make
    /// serialized entries arrive in the other list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"req", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_friend_d> req { get; } = new global::System.Collections.Generic.List<msg_friend_d>();
    /// <summary>
    /// Declared after the lists but numbered 4; it is required, so 0 is still written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"recv_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint recv_times { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
