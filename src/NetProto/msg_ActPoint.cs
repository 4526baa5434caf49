/*
 * Protobuf message with a single required uint field, boss_id, at tag 1.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_ActPoint")]
  public partial class msg_ActPoint : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint boss_id { get; set; }
    /// <summary>
    /// Stores unrecognized wire fields so re-encoding keeps them; it stays null until first needed.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
