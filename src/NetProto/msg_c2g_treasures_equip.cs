/*
 * Defines a protobuf-net message with a required guid and a repeated list of signed uniqueid
 * values under tag 2.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_treasures_equip")]
  public partial class msg_c2g_treasures_equip : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid { get; set; }
    /// <summary>
    /// The list is unpacked and getter-only: each value gets its own tag 2, reading appends to this
    /// list, and a negative value costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"uniqueid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> uniqueid { get; } = new global::System.Collections.Generic.List<int>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
