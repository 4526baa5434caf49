/*
 * Defines two protobuf-net message contracts for a throne fight exchange. The first carries an
 * outcome status plus money, heroes, captain, treasures, player, building and trap data. The
 * second carries a success flag and an optional fight video. Each property is bound to a fixed tag
 * number, and the peer matches fields by these numbers, so changing one breaks compatibility.
 * Collections are get-only lists created with the object, so the serializer appends into them and
 * they are never null. Each class keeps its own extension store for fields it does not declare.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProto
{
    [global::ProtoBuf.ProtoContract(Name = @"msg_g2c_throne_fight")]
    [Serializable]
    public class msg_g2c_throne_fight : global::ProtoBuf.IExtensible
    {
            
        /// <summary>
        /// Required fields are always written, even when still zero, so a default guid of 0 goes on
        /// the wire as an explicit value.
        /// </summary>
        private ulong _guid;
        private ulong _server_timestampms;
        /// <summary>
        /// An unset enum holds 0, which is succeed, so a fresh message reports success until result
        /// is assigned.
        /// </summary>
        private msg_g2c_throne_fight.status _result;
        /// <summary>
        /// Optional members stay null when absent from the wire, and DefaultValue(null) lets the
        /// serializer skip them when null.
        /// </summary>
        private msg_Captain _fight_captain;
		private msg_PlayerInfo _userinfo;

		/// <summary>
		/// TwosComplement stores the ulong as a plain varint, so small ids take few bytes and large
		/// ones up to ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_throne_fight.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// There is no setter, so callers fill or clear the list in place, and deserialization adds
        /// decoded items to whatever it already holds.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _money = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(4, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> money
        {
            get { return _money; }
        }
        private readonly global::System.Collections.Generic.List<msg_FightHeroes> _fight_heroes = new global::System.Collections.Generic.List<msg_FightHeroes>();
        /// <summary>
        /// Default format for message-typed members writes each element as a length-delimited
        /// nested message under tag 5.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"fight_heroes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_FightHeroes> fight_heroes
        {
            get { return _fight_heroes; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired=false, Name=@"fight_captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public msg_Captain fight_captain
		{
			get { return _fight_captain; }
			set { _fight_captain = value; }
		}
        private readonly global::System.Collections.Generic.List<msg_treasure> _fight_treasure = new global::System.Collections.Generic.List<msg_treasure>();
        [global::ProtoBuf.ProtoMember(7, Name = @"fight_treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_treasure> fight_treasure
        {
            get { return _fight_treasure; }
        }

        /// <summary>
        /// The shorter attribute name resolves through the ProtoBuf using directive and is the same
        /// attribute as the fully qualified ones.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name = @"userinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public msg_PlayerInfo userinfo
        {
            get { return _userinfo; }
            set { _userinfo = value; }
        }

        private readonly global::System.Collections.Generic.List<msg_PlayerBuildingInfo> _buildingInfo = new global::System.Collections.Generic.List<msg_PlayerBuildingInfo>();
        [global::ProtoBuf.ProtoMember(9, Name = @"buildingInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_PlayerBuildingInfo> buildingInfo
        {
            get { return _buildingInfo; }
        }

        /// <summary>
        /// Tag 10 must stay unique within this contract, because two members sharing a tag would be
        /// indistinguishable on the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_PlayerTrapTotem> _traptotemInfo = new global::System.Collections.Generic.List<msg_PlayerTrapTotem>();
        [global::ProtoBuf.ProtoMember(10, Name = @"traptotemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_PlayerTrapTotem> traptotemInfo
        {
            get { return _traptotemInfo; }
        }

        private global::ProtoBuf.IExtension extensionObject;
            /// <summary>
            /// The store is only created when createIfMissing is true, so reading it on a message
            /// without extensions leaves the field null.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        /// <summary>
        /// Enum values travel as their numbers, so each ProtoEnum Value must match the member's
        /// integer and the peer's definition.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {
                
	        [global::ProtoBuf.ProtoEnum(Name = @"succeed", Value = 0)]
	        succeed = 0,
	        [global::ProtoBuf.ProtoEnum(Name = @"failed", Value = 1)]
	        failed = 1,
	        [global::ProtoBuf.ProtoEnum(Name = @"money_unenough", Value = 2)]
	        money_unenough = 2,
	        [global::ProtoBuf.ProtoEnum(Name = @"no_open", Value = 3)]
	        no_open = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"in_cd_tm", Value = 4)]
            in_cd_tm = 4
        }

    }

    //战斗结果
    [Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_throne_result")]
    public class msg_c2g_throne_result : global::ProtoBuf.IExtensible
    {

        private ulong _guid;
		private bool _is_suc;
		private msg_FightVideoInfo _video;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

		/// <summary>
		/// Default format encodes the bool as a varint 0 or 1.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"is_suc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_suc
        {
            get { return _is_suc; }
            set { _is_suc = value; }
        }

	    /// <summary>
	    /// A null video is omitted from the output, so receivers must handle a result without a
	    /// recording.
	    /// </summary>
	    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"video", DataFormat = global::ProtoBuf.DataFormat.Default)]
	    [global::System.ComponentModel.DefaultValue(null)]
	    public msg_FightVideoInfo video
		{
			get { return _video; }
			set { _video = value; }
		}

        /// <summary>
        /// This extension store belongs to each instance and is separate from the one in the other
        /// message class.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
