/*
 * Reply carrying a ulong server_timestampms, a status result, an optional msg_treasure, repeated
 * money and del_item lists, and an int uniqueid, on fields 1 to 6.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_treasures_levelup")]
  public partial class msg_g2c_treasures_levelup : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Only success (0) is declared, so it is the sole named value that result can hold.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0
    }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_treasures_levelup.status result { get; set; }
    /// <summary>
    /// The only member marked IsRequired = false. It stays null when field 3 is absent, and a null
    /// value writes nothing, so readers check it before use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"treasures", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public msg_treasure treasures { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money { get; } = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// Each msg_item is written as its own field-5 entry. On read, entries are appended to this
    /// list, which starts empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"del_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> del_item { get; } = new global::System.Collections.Generic.List<msg_item>();
    /// <summary>
    /// A signed int sent as a plain varint rather than zigzag, so a negative uniqueid such as -1
    /// costs ten bytes, while 0 to 127 take one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"uniqueid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int uniqueid { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
