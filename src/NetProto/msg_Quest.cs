/*
 * Holds one quest's progress as four required uints: data id, current step, total step and state,
 * each written even when zero.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_Quest")]
  public partial class msg_Quest : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"data_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint data_id { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"curr_step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint curr_step { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"total_step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint total_step { get; set; }
    /// <summary>
    /// state is field 4 here but field 2 in msg_NewTask, and the step fields shift with it. Bytes
    /// from msg_NewTask decoded as this class would put its state into curr_step.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint state { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
