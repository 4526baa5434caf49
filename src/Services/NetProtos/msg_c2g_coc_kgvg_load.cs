/*
 * Declares a protobuf-net message whose only content is a required guid at tag 1, always written,
 * so even guid 0 produces the two bytes 08 00.
 */
using System;
using ProtoBuf;

namespace NetProto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="msg_c2g_coc_kgvg_load")]
	public class msg_c2g_coc_kgvg_load : global::ProtoBuf.IExtensible
	{
		public msg_c2g_coc_kgvg_load () {}  
		private ulong _guid;
		[global::ProtoBuf.ProtoMember (1, IsRequired = true, Name = "guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong guid {
			get { return this._guid; }
			set { this._guid = value; }
		}

		/// <summary>
		/// Holds fields with unrecognised tags so they survive a read followed by a write.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject (bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject (ref this.extensionObject, createIfMissing);
		}
	}
}
