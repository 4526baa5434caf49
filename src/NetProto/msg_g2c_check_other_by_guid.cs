/*
 * Holds a protobuf-net message with a ulong timestamp and a uint result, plus an optional
 * check_player sub-message. It also has two repeated lists, check_player_build and traptotemInfo.
 * The optional member may be null while the lists are always present, so readers need a null check
 * only on check_player. Unknown tags are preserved through the extension object.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_check_other_by_guid")]
  public partial class msg_g2c_check_other_by_guid : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestamps { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// Optional reference member: null omits tag 3, and it stays null after reading a payload
    /// without that tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"check_player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public msg_PlayerInfo check_player { get; set; }
    /// <summary>
    /// Read-only and initialized. Each msg_PlayerBuildingInfo is written length-delimited under tag
    /// 4.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"check_player_build", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_PlayerBuildingInfo> check_player_build { get; } = new global::System.Collections.Generic.List<msg_PlayerBuildingInfo>();
    /// <summary>
    /// Same pattern as check_player_build, under tag 5.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"traptotemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_PlayerTrapTotem> traptotemInfo { get; } = new global::System.Collections.Generic.List<msg_PlayerTrapTotem>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
