/*
 * Mail record with seven required fields, a uint mailid, a long send_tm, three strings and two
 * more uints. A repeated ulong attachments list follows on field 8.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_mail")]
  public partial class msg_mail : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mailid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint mailid { get; set; }
    /// <summary>
    /// A signed long sent as a plain varint, so a negative send_tm costs ten bytes, while any value
    /// from 0 to 127 fits in one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"send_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long send_tm { get; set; }
    /// <summary>
    /// The three strings on fields 3 to 5 are length-prefixed UTF-8, with tags 0x1A, 0x22 and 0x2A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"context", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string context { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"sender", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string sender { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string title { get; set; }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint status { get; set; }
    /// <summary>
    /// type is a plain uint rather than msg_mail_type, whose NORMAL and ACHIEVEMENT values are 0
    /// and 1, so comparing the two needs a cast.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint type { get; set; }
    /// <summary>
    /// Each ulong attachment is its own field-8 varint entry with tag 0x40. The list starts empty
    /// and reading appends to it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name=@"attachments", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<ulong> attachments { get; } = new global::System.Collections.Generic.List<ulong>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
