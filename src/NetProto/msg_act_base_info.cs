/*
 * Describes one activity by act_type and show_id, a beg_tm and end_tm pair, an add_coef value and
 * a process value. All six are required uints.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_act_base_info")]
  public partial class msg_act_base_info : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"act_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint act_type { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"show_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint show_id { get; set; }
    /// <summary>
    /// beg_tm and end_tm are independent fields. Nothing here keeps beg_tm at or before end_tm, and
    /// a value of 0 is written rather than omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"beg_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint beg_tm { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"end_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint end_tm { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"add_coef", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint add_coef { get; set; }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"process", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint process { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
