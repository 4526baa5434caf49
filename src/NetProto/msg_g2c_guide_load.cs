/*
 * Holds a single repeated uint list. An instance with no entries and no kept unknown fields
 * serializes to zero bytes.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_guide_load")]
  public partial class msg_g2c_guide_load : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Appended to on merge and never null; each chapter is written under its own tag 1 key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"chapters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> chapters { get; } = new global::System.Collections.Generic.List<uint>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
