/*
 * Declares a protobuf-net message with three required varints: guid at tag 1, server_timestampms
 * at tag 2 and a result status at tag 3. The status enum holds succeed at 0 and five other
 * outcomes, from failed at 1 to no_permission at 5.
 */
using System;
using ProtoBuf;

namespace NetProto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="msg_g2c_coc_kgvg_sign_up")]
	public class msg_g2c_coc_kgvg_sign_up : global::ProtoBuf.IExtensible
	{
		public msg_g2c_coc_kgvg_sign_up () {}  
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

		/// <summary>
		/// Because result is required, succeed is still written, as 18 00, rather than dropped as a
		/// default value.
		/// </summary>
		private msg_g2c_coc_kgvg_sign_up.status _result;
		[global::ProtoBuf.ProtoMember (3, IsRequired = true, Name = "result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public msg_g2c_coc_kgvg_sign_up.status result {
			get { return this._result; }
			set { this._result = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject (bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject (ref this.extensionObject, createIfMissing);
		}

		/// <summary>
		/// Numbers here are local to this enum: 3 is have_sign here but novice in
		/// msg_g2c_coc_combat_pve_begin.status, so codes must never be compared across status
		/// types.
		/// </summary>
		[global::ProtoBuf.ProtoContract (Name = @"status")]
		public enum status {
			[global::ProtoBuf.ProtoEnum (Name = @"succeed", Value = 0)]
			succeed = 0,
			[global::ProtoBuf.ProtoEnum (Name = @"failed", Value = 1)]
			failed = 1,
			[global::ProtoBuf.ProtoEnum (Name = @"no_coc", Value = 2)]
			no_coc = 2,
			[global::ProtoBuf.ProtoEnum (Name = @"have_sign", Value = 3)]
			have_sign = 3,
			[global::ProtoBuf.ProtoEnum (Name = @"condition", Value = 4)]
			condition = 4,
			[global::ProtoBuf.ProtoEnum (Name = @"no_permission", Value = 5)]
			no_permission = 5
		}
	}
}
