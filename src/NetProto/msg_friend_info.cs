/*
 * Declares msg_friend_info, eight required fields keyed by tags 1 to 8 for protobuf-net: six uint
 * varints and two strings. Its tags 3 to 5 hold level, photo_id and partyid in that order, which
 * differs from msg_friend_d. It has no tags 9 or 10, so the two bools of msg_friend_d would land
 * in the extension store if those bytes were read here.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_friend_info")]
  public partial class msg_friend_info : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint guid { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name { get; set; }
    /// <summary>
    /// level at tag 3 occupies the slot msg_friend_d uses for photo_id.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"photo_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint photo_id { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"partyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint partyid { get; set; }
    /// <summary>
    /// partyname is length-prefixed UTF-8 at tag 6 and null on a new instance.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"partyname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string partyname { get; set; }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"cupnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint cupnum { get; set; }
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"party_photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint party_photo { get; set; }
    /// <summary>
    /// Receives unknown tags such as 9 and 10 when reading data with more fields.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
