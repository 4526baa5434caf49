/*
 * Protobuf message holding a fight record as nine repeated fields: one list per fight command
 * message plus a list of int talents. Each list is created with the object and has no setter, so
 * it is never null. Decoding appends into these lists, so decoding into an object that already
 * holds entries adds to them. List order is wire order, and nothing here sorts entries by their
 * time field.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_FightVideoInfo")]
  public partial class msg_FightVideoInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each element goes out as its own tag-1 record with a length prefix. An empty list writes
    /// nothing, so a fight with no placements decodes to an empty list, not null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"FightArmyArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_FightCommondPlaceArmy> FightArmyArr { get; } = new global::System.Collections.Generic.List<msg_FightCommondPlaceArmy>();
    [global::ProtoBuf.ProtoMember(2, Name=@"FightArmyMoveArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_FightCommandArmyMove> FightArmyMoveArr { get; } = new global::System.Collections.Generic.List<msg_FightCommandArmyMove>();
    [global::ProtoBuf.ProtoMember(3, Name=@"FightUseSkillsArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_FightCommandUseSkill> FightUseSkillsArr { get; } = new global::System.Collections.Generic.List<msg_FightCommandUseSkill>();
    [global::ProtoBuf.ProtoMember(4, Name=@"FightBuildingDeathArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_FightCommandBuildingDeath> FightBuildingDeathArr { get; } = new global::System.Collections.Generic.List<msg_FightCommandBuildingDeath>();
    [global::ProtoBuf.ProtoMember(5, Name=@"FightPawnDeathArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_FightCommandPawnDeath> FightPawnDeathArr { get; } = new global::System.Collections.Generic.List<msg_FightCommandPawnDeath>();
    [global::ProtoBuf.ProtoMember(6, Name=@"FightLockBuildingArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_FightCommandLockBuildingTarget> FightLockBuildingArr { get; } = new global::System.Collections.Generic.List<msg_FightCommandLockBuildingTarget>();
    [global::ProtoBuf.ProtoMember(7, Name=@"FightLockHeroArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_FightCommandLockHeroTarget> FightLockHeroArr { get; } = new global::System.Collections.Generic.List<msg_FightCommandLockHeroTarget>();
    /// <summary>
    /// Unlike the other lists, this one has no Arr suffix; its wire tag is 8 regardless.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name=@"FightLockSoldier", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_FightCommandLockSoldierTarget> FightLockSoldier { get; } = new global::System.Collections.Generic.List<msg_FightCommandLockSoldierTarget>();
    /// <summary>
    /// Not packed, so each int is written with its own key: [3, 5] encodes as 0x48 0x03 0x48 0x05.
    /// A negative talent takes ten bytes after its key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, Name=@"talentList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> talentList { get; } = new global::System.Collections.Generic.List<int>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
