/*
 * Protobuf-net message that pairs a required result with a repeated list of msg_Ranking records
 * and a required unsigned position.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_ranking_single")]
  public partial class msg_g2c_ranking_single : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// Kept in the order the records arrive on the wire; the serializer does not sort it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"rank_array", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_Ranking> rank_array { get; } = new global::System.Collections.Generic.List<msg_Ranking>();
    /// <summary>
    /// Written by tag number, so it follows the tag-2 list on the wire; because it is required, a
    /// zero value is still sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"self_pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint self_pos { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
