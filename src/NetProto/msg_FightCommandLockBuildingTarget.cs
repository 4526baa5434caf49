/*
 * Same field types and tags as msg_FightCommandBuildingDeath, a float time and an int buildingID,
 * under a different message name.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_FightCommandLockBuildingTarget")]
  public partial class msg_FightCommandLockBuildingTarget : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Written as key byte 0x0D, for tag 1 with the fixed 32-bit wire type, followed by four float
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float time { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"buildingID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int buildingID { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
