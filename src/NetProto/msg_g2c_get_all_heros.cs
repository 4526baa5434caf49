/*
 * Carries a required uint count plus three lists: int ids, msg_Heros entries and msg_hero_manual
 * entries. Only the scalar is required; each list is empty when its tag is absent and never null.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_get_all_heros")]
  public partial class msg_g2c_get_all_heros : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required, so 0 is serialized rather than omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"repat_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint repat_times { get; set; }
    /// <summary>
    /// A List&lt;int&gt; written as plain varints. Small positive ids take one or two bytes, while
    /// any negative id takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"fightingids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> fightingids { get; } = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Each msg_Heros is a length-prefixed tag 3 entry, and the list keeps the order in which
    /// entries were read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"herosArray", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_Heros> herosArray { get; } = new global::System.Collections.Generic.List<msg_Heros>();
    /// <summary>
    /// A separate list under tag 4. Nothing here links its entries to those in herosArray by index
    /// or count.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"hero_manual", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_hero_manual> hero_manual { get; } = new global::System.Collections.Generic.List<msg_hero_manual>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
