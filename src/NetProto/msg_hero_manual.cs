/*
 * Record with a required uint id, two repeated uint lists attr_id and talent_id, and required uint
 * lv and state, on fields 1 to 5.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_hero_manual")]
  public partial class msg_hero_manual : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id { get; set; }
    /// <summary>
    /// Each list element is its own unpacked varint entry, so two attr_id values 1 and 2 encode as
    /// 0x10 0x01 0x10 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"attr_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> attr_id { get; } = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(3, Name=@"talent_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> talent_id { get; } = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// The required lv and state are written even at zero, so a freshly constructed instance still
    /// emits id, lv and state.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint lv { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint state { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
