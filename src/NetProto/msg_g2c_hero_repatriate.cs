/*
 * A reply holding its own status enum, a required timestamp and result, lists of uint hero ids,
 * uint money and msg_item entries, and a required repat_times count. The scalars at tags 1, 2 and
 * 6 are always written; each of the three lists may be empty.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_hero_repatriate")]
  public partial class msg_g2c_hero_repatriate : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Defines only success = 0 and is separate from the other classes' status enums.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0
    }
    /// <summary>
    /// Declared as uint, unlike the ulong timestamps in the friend messages.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint server_timestamps { get; set; }
    /// <summary>
    /// Required, so success (0) still appears on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_hero_repatriate.status result { get; set; }
    /// <summary>
    /// Ids are unpacked uint varints, so an id of 200 takes two bytes after its key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"del_hero", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> del_hero { get; } = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// Independent of del_hero: no count or index relation is enforced between the two lists.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money { get; } = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// Each item is its own length-prefixed sub-message under tag 5.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> item { get; } = new global::System.Collections.Generic.List<msg_item>();
    /// <summary>
    /// Numbered 6 and declared last. It shares its name with the repat_times field of
    /// msg_g2c_get_all_heros.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"repat_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint repat_times { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
