/*
 * Carries charge progress as six required fields: a ulong pay_award, an is_award bool, and two
 * current-and-maximum pairs, pay_day with max_pay_day and pay_value with max_pay_value.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_act_charge_ex")]
  public partial class msg_act_charge_ex : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pay_award", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong pay_award { get; set; }
    /// <summary>
    /// A bool with DataFormat.Default is a varint 0 or 1. Because it is required, false is still
    /// sent, costing two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_award", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_award { get; set; }
    /// <summary>
    /// No rule here keeps pay_day at or below max_pay_day, or pay_value at or below max_pay_value;
    /// each value is sent as set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"max_pay_day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint max_pay_day { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"pay_day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pay_day { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"max_pay_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint max_pay_value { get; set; }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"pay_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pay_value { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
