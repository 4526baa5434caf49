/*
 * Places one building with an unsigned dataId, a signed buildingId, signed posX and posY
 * coordinates and a repeated list of msg_CampHero entries, as protobuf-net fields 1 to 5.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_PlayerBuildingInfo")]
  public partial class msg_PlayerBuildingInfo : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dataId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dataId { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"buildingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int buildingId { get; set; }
    /// <summary>
    /// Signed ints under TwosComplement are plain varints, so a negative coordinate such as -1
    /// takes ten bytes, while 5 takes one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"posX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posX { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"posY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posY { get; set; }
    /// <summary>
    /// The list exists from construction and is filled by the serializer on read. Each hero is its
    /// own field 5 entry, and an empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_CampHero> hero { get; } = new global::System.Collections.Generic.List<msg_CampHero>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
