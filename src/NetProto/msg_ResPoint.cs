/*
 * Describes one point by boss_id and dataid together with speed, production and level_tm. All five
 * are required uints, written even when zero.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_ResPoint")]
  public partial class msg_ResPoint : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint boss_id { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dataid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dataid { get; set; }
    /// <summary>
    /// speed and production are separate fields. Nothing here derives one from the other or from
    /// level_tm, so each keeps whatever value the sender set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint speed { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"production", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint production { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"level_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level_tm { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
