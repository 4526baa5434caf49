/*
 * Defines the reply to a random seal request: a result of type proto_enums_common_result_id, the
 * seals produced, the resources added and the updated money list.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_seal_random")]
  public partial class msg_g2c_coc_seal_random : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This result type differs from the uint and ErrorCode results in the other seal replies, so
    /// each message's handler must read the result through its own type.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public proto_enums_common_result_id result { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"coc_seal", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_coc_seal> coc_seal { get; } = new global::System.Collections.Generic.List<msg_coc_seal>();
    [global::ProtoBuf.ProtoMember(3, Name=@"add_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_RewardRes> add_res { get; } = new global::System.Collections.Generic.List<msg_RewardRes>();
    /// <summary>
    /// Unpacked repeated uint, one tag-4 key per value, kept in received order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money { get; } = new global::System.Collections.Generic.List<uint>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
