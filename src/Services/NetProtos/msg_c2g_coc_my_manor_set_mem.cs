/*
 * Declares a protobuf-net message with four required varint fields: guid at tag 1, build_id at tag
 * 2, pos at tag 3 and tar_guid at tag 4. All four are written even when zero, so the smallest
 * encoding is 08 00 10 00 18 00 20 00, eight bytes.
 */
using System;
using ProtoBuf;

namespace NetProto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="msg_c2g_coc_my_manor_set_mem")]
	public class msg_c2g_coc_my_manor_set_mem : global::ProtoBuf.IExtensible
	{
		public msg_c2g_coc_my_manor_set_mem () {}
		private ulong _guid;
		[global::ProtoBuf.ProtoMember (1, IsRequired = true, Name = "guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong guid {
			get { return this._guid; }
			set { this._guid = value; }
		}

		private uint _build_id;
		[global::ProtoBuf.ProtoMember (2, IsRequired = true, Name = "build_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint build_id {
			get { return this._build_id; }
			set { this._build_id = value; }
		}

		private uint _pos;
		[global::ProtoBuf.ProtoMember (3, IsRequired = true, Name = "pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint pos {
			get { return this._pos; }
			set { this._pos = value; }
		}

		/// <summary>
		/// tar_guid is a second ulong alongside guid; keep the tag numbers as they are, since the
		/// peer matches fields by tag, not by name.
		/// </summary>
		private ulong _tar_guid;
		[global::ProtoBuf.ProtoMember (4, IsRequired = true, Name = "tar_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong tar_guid {
			get { return this._tar_guid; }
			set { this._tar_guid = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject (bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject (ref this.extensionObject, createIfMissing);
		}
	}
}
