/*
 * Declares a protobuf-net message with three required varints: guid at tag 1, server_timestamps at
 * tag 2 and a result status at tag 3, all written even at zero. Its status enum has five values, 0
 * to 4.
 */
using System;
using ProtoBuf;

namespace NetProto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="msg_g2c_coc_my_manor_set_mem")]
	public class msg_g2c_coc_my_manor_set_mem : global::ProtoBuf.IExtensible
	{
		public msg_g2c_coc_my_manor_set_mem () {}  
		private ulong _guid;
		[global::ProtoBuf.ProtoMember (1, IsRequired = true, Name = "guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong guid {
			get { return this._guid; }
			set { this._guid = value; }
		}

		private ulong _server_timestamps;
		[global::ProtoBuf.ProtoMember (2, IsRequired = true, Name = "server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong server_timestamps {
			get { return this._server_timestamps; }
			set { this._server_timestamps = value; }
		}

		/// <summary>
		/// The field type is this class's own nested status, not the one in
		/// msg_g2c_coc_my_manor_load, even though both start with succeed, failed and not_in_coc at
		/// 0 to 2.
		/// </summary>
		private msg_g2c_coc_my_manor_set_mem.status _result;
		[global::ProtoBuf.ProtoMember (3, IsRequired = true, Name = "result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public msg_g2c_coc_my_manor_set_mem.status result {
			get { return this._result; }
			set { this._result = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject (bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject (ref this.extensionObject, createIfMissing);
		}

		/// <summary>
		/// gvg_time at 3 and no_permission at 4 follow the three shared codes; no_permission is 5
		/// in msg_g2c_coc_kgvg_sign_up.status, so the numbers do not line up.
		/// </summary>
		[global::ProtoBuf.ProtoContract (Name = @"status")]
		public enum status {
			[global::ProtoBuf.ProtoEnum (Name = @"succeed", Value = 0)]
			succeed = 0,
			[global::ProtoBuf.ProtoEnum (Name = @"failed", Value = 1)]
			failed = 1,
			[global::ProtoBuf.ProtoEnum (Name = @"not_in_coc", Value = 2)]
			not_in_coc = 2,
			[global::ProtoBuf.ProtoEnum (Name = @"gvg_time", Value = 3)]
			gvg_time = 3,
			[global::ProtoBuf.ProtoEnum (Name = @"no_permission", Value = 4)]
			no_permission = 4
		}
	}
}
