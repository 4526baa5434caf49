/*
 * Holds a protobuf-net message with a nested-enum result and a required unsigned dataid, both
 * written as varints on every serialize.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_captain_fight_ready")]
  public partial class msg_g2c_captain_fight_ready : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Declares only success = 0. Here the member is named success, where the building messages use
    /// succeed, so code comparing them must use each enum's own member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0
    }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_captain_fight_ready.status result { get; set; }
    /// <summary>
    /// Always written because it is required, even when it equals 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dataid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dataid { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
