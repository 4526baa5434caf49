/*
 * Describes one ranking row: guid, pos, level, player name, family icon, family name, cups and
 * photo id. These are eight required protobuf-net fields, the six integers as varints and the two
 * names as strings.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_Ranking")]
  public partial class msg_Ranking : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint guid { get; set; }
    /// <summary>
    /// pos is a plain uint field. The serializer neither checks it against other rows nor keeps
    /// rows ordered, so any ordering rests with whoever sets it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pos { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string player_name { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"family_icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint family_icon { get; set; }
    /// <summary>
    /// A string with DataFormat.Default is written as UTF-8 bytes after a length varint, so a
    /// five-character ASCII name costs six bytes plus the one-byte tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"family_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string family_name { get; set; }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"cups", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint cups { get; set; }
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"photo_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint photo_id { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
