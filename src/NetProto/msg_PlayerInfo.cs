/*
 * Summarises a player for the wire as guid, level, name, a repeated money list and a photo value.
 * Every field except money is marked IsRequired and so is written even at its default.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_PlayerInfo")]
  public partial class msg_PlayerInfo : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint guid { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name { get; set; }
    /// <summary>
    /// This is an unpacked repeated uint, so a list of three values becomes three separate field 4
    /// varints. The list is never null and receives entries on decode in wire order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money { get; } = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint photo { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
