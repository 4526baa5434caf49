/*
 * Defines a sign-in reply carrying a required uint result, the updated money list, an optional
 * msg_coc_base and a list of added money entries.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_sign_in")]
  public partial class msg_g2c_coc_sign_in : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    [global::ProtoBuf.ProtoMember(2, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money { get; } = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// base_info sits at tag 3 here but at tag 2 in the search reply; it stays null when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"base_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public msg_coc_base base_info { get; set; }
    /// <summary>
    /// add_money lists structured msg_RewardRes entries, kept apart from the flat money uint list
    /// at tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"add_money", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_RewardRes> add_money { get; } = new global::System.Collections.Generic.List<msg_RewardRes>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
