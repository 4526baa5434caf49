/*
 * A reply with a two-value status enum, a required ulong timestamp and result, and lists of
 * msg_Heros and msg_item. Both lists are written as repeated length-prefixed sub-messages, and
 * either can be empty.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_heroes_add_exp")]
  public partial class msg_g2c_heroes_add_exp : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Defines 0 and 1, and is nested so it does not clash with the other status enums.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1
    }
    /// <summary>
    /// This is a ulong, where the other hero replies use uint timestamps.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_heroes_add_exp.status result { get; set; }
    /// <summary>
    /// Holds several msg_Heros, unlike the single optional hero in msg_g2c_hero_gp.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_Heros> hero { get; } = new global::System.Collections.Generic.List<msg_Heros>();
    /// <summary>
    /// Each msg_item is its own tag 4 entry; merging into an existing instance appends.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"del_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> del_item { get; } = new global::System.Collections.Generic.List<msg_item>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
