/*
 * Declares a protobuf-net message in which guid, server_timestampms, a result status, a
 * battle_result outcome, my_battle_num and battle_flag are required varints at tags 1 to 4, 6 and
 * 7, while money at tag 5 and the reward lists and fight_heroes at tags 8 to 12 are repeated. The
 * two nested enums are independent: result has success and fail, battle_result has battle_success
 * and battle_fail, so a message can carry any pairing of the two. Empty lists put nothing on the
 * wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="msg_g2c_coc_combat_pve_end")]
	public class msg_g2c_coc_combat_pve_end : global::ProtoBuf.IExtensible
	{
		public msg_g2c_coc_combat_pve_end () {}
		private ulong _guid;
		[global::ProtoBuf.ProtoMember (1, IsRequired = true, Name = "guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong guid {
			get { return this._guid; }
			set { this._guid = value; }
		}

		private ulong _server_timestampms;
		[global::ProtoBuf.ProtoMember (2, IsRequired = true, Name = "server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong server_timestampms {
			get { return this._server_timestampms; }
			set { this._server_timestampms = value; }
		}

		private msg_g2c_coc_combat_pve_end.status _result;
		[global::ProtoBuf.ProtoMember (3, IsRequired = true, Name = "result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public msg_g2c_coc_combat_pve_end.status result {
			get { return this._result; }
			set { this._result = value; }
		}

		/// <summary>
		/// battle_result uses this class's own battle_status enum, a distinct type from
		/// msg_c2g_coc_combat_pve_end.battle_status even though both map battle_success to 0 and
		/// battle_fail to 1; converting between them needs a cast.
		/// </summary>
		private msg_g2c_coc_combat_pve_end.battle_status _battle_result;
		[global::ProtoBuf.ProtoMember (4, IsRequired = true, Name = "battle_result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public msg_g2c_coc_combat_pve_end.battle_status battle_result {
			get { return this._battle_result; }
			set { this._battle_result = value; }
		}

		/// <summary>
		/// Repeated uint written unpacked, one key per element: money [5, 7] encodes as 28 05 28
		/// 07, and an empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<uint>  _money = new global::System.Collections.Generic.List<uint> ();
		[global::ProtoBuf.ProtoMember (5, Name = "money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<uint> money {
			get { return this._money; }
		}

		private uint _my_battle_num;
		[global::ProtoBuf.ProtoMember (6, IsRequired = true, Name = "my_battle_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint my_battle_num {
			get { return this._my_battle_num; }
			set { this._my_battle_num = value; }
		}

		/// <summary>
		/// battle_flag is a plain required uint; nothing in this class limits its range.
		/// </summary>
		private uint _battle_flag;
		[global::ProtoBuf.ProtoMember (7, IsRequired = true, Name = "battle_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint battle_flag {
			get { return this._battle_flag; }
			set { this._battle_flag = value; }
		}

		/// <summary>
		/// The reward lists at tags 8 to 11 are readonly and setter-less, so a reader fills them
		/// through the getter and they are never null; reusing an instance for a second read
		/// appends to the old entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<msg_RewardRes>  _reward_res = new global::System.Collections.Generic.List<msg_RewardRes> ();
		[global::ProtoBuf.ProtoMember (8, Name = "reward_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<msg_RewardRes> reward_res {
			get { return this._reward_res; }
		}

		private readonly global::System.Collections.Generic.List<msg_item>  _reward_item = new global::System.Collections.Generic.List<msg_item> ();
		[global::ProtoBuf.ProtoMember (9, Name = "reward_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<msg_item> reward_item {
			get { return this._reward_item; }
		}

		private readonly global::System.Collections.Generic.List<msg_treasure>  _reward_treasure = new global::System.Collections.Generic.List<msg_treasure> ();
		[global::ProtoBuf.ProtoMember (10, Name = "reward_treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<msg_treasure> reward_treasure {
			get { return this._reward_treasure; }
		}

		private readonly global::System.Collections.Generic.List<msg_TrapTotem>  _reward_trap_totem = new global::System.Collections.Generic.List<msg_TrapTotem> ();
		[global::ProtoBuf.ProtoMember (11, Name = "reward_trap_totem", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<msg_TrapTotem> reward_trap_totem {
			get { return this._reward_trap_totem; }
		}

		/// <summary>
		/// fight_heroes sits at tag 12 here but at tag 5 in msg_g2c_coc_combat_pve_begin; tag
		/// numbers belong to each message alone.
		/// </summary>
		private readonly global::System.Collections.Generic.List<msg_FightHeroes>  _fight_heroes = new global::System.Collections.Generic.List<msg_FightHeroes> ();
		[global::ProtoBuf.ProtoMember (12, Name = "fight_heroes", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<msg_FightHeroes> fight_heroes {
			get { return this._fight_heroes; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject (bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject (ref this.extensionObject, createIfMissing);
		}

		[global::ProtoBuf.ProtoContract (Name = @"battle_status")]
		public enum battle_status {
			[global::ProtoBuf.ProtoEnum (Name = @"battle_success", Value = 0)]
			battle_success = 0,
			[global::ProtoBuf.ProtoEnum (Name = @"battle_fail", Value = 1)]
			battle_fail = 1
		}
      
		/// <summary>
		/// status is declared after battle_status, but the order of nested types has no effect on
		/// the wire; only the Value numbers do.
		/// </summary>
		[global::ProtoBuf.ProtoContract (Name = @"status")]
		public enum status {
			[global::ProtoBuf.ProtoEnum (Name = @"success", Value = 0)]
			success = 0,
			[global::ProtoBuf.ProtoEnum (Name = @"fail", Value = 1)]
			fail = 1
		}
	}
}
