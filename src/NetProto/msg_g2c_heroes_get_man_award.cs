/*
 * A reply with a one-value status enum as its required result, plus lists of uint money and
 * msg_RewardRes awards. It carries no timestamp field, unlike most other hero replies.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_heroes_get_man_award")]
  public partial class msg_g2c_heroes_get_man_award : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Defines only success = 0; it is separate from the same-named enums elsewhere in the
    /// namespace.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0
    }
    /// <summary>
    /// Tag 1 here, since there is no timestamp ahead of it. Because it is required, success is
    /// still written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_heroes_get_man_award.status result { get; set; }
    /// <summary>
    /// Uint varints written unpacked, one key per entry.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money { get; } = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// Each msg_RewardRes is length-prefixed under tag 3, and the list is empty rather than null
    /// when none arrive.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"award", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_RewardRes> award { get; } = new global::System.Collections.Generic.List<msg_RewardRes>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
