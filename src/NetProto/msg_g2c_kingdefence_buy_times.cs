/*
 * Declares the protobuf-net contract for msg_g2c_kingdefence_buy_times: a required EC result, two
 * required uint counters remain_times and buy_times, and repeated money values.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_kingdefence_buy_times")]
  public partial class msg_g2c_kingdefence_buy_times : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public EC result { get; set; }
    /// <summary>
    /// Both counters are required, so 0 is written explicitly rather than left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"remain_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint remain_times { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"buy_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint buy_times { get; set; }
    /// <summary>
    /// Each money value is its own tag 4 entry with key byte 0x20, and an empty list emits nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money { get; } = new global::System.Collections.Generic.List<uint>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
