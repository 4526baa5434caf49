/*
 * Defines the protobuf-net message for a speed-up level-up reply. Tags 1 to 6 match
 * msg_g2c_map_res_levelup field for field in number and type; the only difference is that levelTM
 * at tag 7 is absent here.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_res_speed_levelup")]
  public partial class msg_g2c_map_res_speed_levelup : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ErrorCode result { get; set; }
    /// <summary>
    /// A null res_info writes no tag 2; a non-null one is written as a length-prefixed nested
    /// message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"res_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public msg_ResPoint res_info { get; set; }
    [global::ProtoBuf.ProtoMember(3, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money { get; } = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// Required, so it is written as tag 4 even when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint boss_id { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"money_bound", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> money_bound { get; } = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// This is the last declared field; because it is required, a user_level of 0 still reaches the
    /// wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"user_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint user_level { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
