/*
 * Carries a ulong timestamp and three required uint fields: result, dataid and skill_step. All
 * four are varints that are written even at their default of 0. Unknown tags are preserved through
 * the extension object.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_captain_skill_strong")]
  public partial class msg_g2c_captain_skill_strong : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A ulong here, so values above the uint range still round-trip.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestamps { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"dataid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dataid { get; set; }
    /// <summary>
    /// Required, so 0 is written explicitly and cannot be told apart from the field being set to 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"skill_step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint skill_step { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
