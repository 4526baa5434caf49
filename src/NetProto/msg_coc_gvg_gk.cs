/*
 * Declares msg_coc_gvg_gk: three required uint fields plus a repeated list of nested
 * msg_coc_gvg_user messages, all keyed by tag number for protobuf-net.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_coc_gvg_gk")]
  public partial class msg_coc_gvg_gk : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"building_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint building_id { get; set; }
    /// <summary>
    /// is_lost and is_fighting are uint rather than bool, so any value round-trips, not only 0 and
    /// 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_lost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint is_lost { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"is_fighting", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint is_fighting { get; set; }
    /// <summary>
    /// The list is get-only, so the serializer fills the instance created here. Each element is
    /// written as a length-delimited nested message under tag 4, and an empty list writes nothing.
    /// Deserializing into an existing object appends to the list instead of replacing it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"user", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_coc_gvg_user> user { get; } = new global::System.Collections.Generic.List<msg_coc_gvg_user>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
