/*
 * Sync message with two repeated lists only: int equipids on field 1 and msg_treasure entries on
 * field 2. With no required fields, an instance with empty lists and no extension data serializes
 * to zero bytes.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_treasures_sync_info")]
  public partial class msg_g2c_treasures_sync_info : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Signed ints are sent as plain varints, so each negative id takes ten bytes. Values are
    /// appended on read in wire order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"equipids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> equipids { get; } = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"treasures", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_treasure> treasures { get; } = new global::System.Collections.Generic.List<msg_treasure>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
