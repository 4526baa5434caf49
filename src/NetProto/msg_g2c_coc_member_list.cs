/*
 * Defines a member list reply: an enum result plus two repeated lists, one of msg_coc_member and
 * one of msg_coc_reqer entries.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_member_list")]
  public partial class msg_g2c_coc_member_list : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The nested status enum declares a single value, succeed at 0. Because 0 is also the enum's
    /// default, a newly constructed message already reports succeed.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0
    }
    /// <summary>
    /// The enum is carried as a varint of its numeric value; IsRequired makes it written even when
    /// it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_coc_member_list.status result { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"member", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_coc_member> member { get; } = new global::System.Collections.Generic.List<msg_coc_member>();
    [global::ProtoBuf.ProtoMember(3, Name=@"reqer", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_coc_reqer> reqer { get; } = new global::System.Collections.Generic.List<msg_coc_reqer>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
