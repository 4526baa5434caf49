/*
 * Defines a load reply with a required timestamp and result, three required tallies for wins, ties
 * and losses, and a repeated list of msg_manor_gvgrd records.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_manor_gvgrd_load")]
  public partial class msg_g2c_coc_manor_gvgrd_load : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestamps { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// Required counters are written even when zero, so a reply with no ties still sends tag 4 with
    /// value 0. The three tallies are separate fields, and nothing here checks them against
    /// gvgrd_list.Count.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"win_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint win_n { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"tie_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tie_n { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"lose_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint lose_n { get; set; }
    /// <summary>
    /// Pre-allocated list; entries decode in wire order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"gvgrd_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_manor_gvgrd> gvgrd_list { get; } = new global::System.Collections.Generic.List<msg_manor_gvgrd>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
