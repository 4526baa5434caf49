/*
 * Describes one activity task: its id, a condition value, beg_tm and end_tm, a state and a
 * repeated award list. The five scalars are marked required.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_act_base_task")]
  public partial class msg_act_base_task : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"task_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint task_id { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"condition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint condition { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"beg_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint beg_tm { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"end_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint end_tm { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint state { get; set; }
    /// <summary>
    /// This is an unpacked repeated ulong, so each entry is its own field 6 varint. A value near
    /// the ulong maximum takes ten bytes plus a one-byte tag. The list is never null, and an empty
    /// one writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"award", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<ulong> award { get; } = new global::System.Collections.Generic.List<ulong>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
