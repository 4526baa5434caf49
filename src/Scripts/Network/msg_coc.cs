/*
 * Declares protobuf-net wire contracts for a set of coc messages. Two request shapes carry only a
 * guid, a plat_id and sometimes a prop_idx. Five reply or push shapes add server_timestampms, a
 * result status and a payload for the operation. The classes hold no logic: a protobuf-net
 * serializer uses the ProtoMember field numbers to encode and decode them, and it fills the
 * readonly lists in place while decoding. Each class nests its own status enum, so a result code
 * must be read against the enum of the class that carried it.
 */
using System;
using ProtoBuf;
using NetProto;
using System.Collections.Generic;
namespace NetProto
{

	[Serializable, ProtoContract(Name=@"msg_g2c_coc_seal_plat_xl")]
	public partial class msg_g2c_coc_seal_plat_xl : IExtensible
	{
		/// <summary>
		/// Backing field for wire field 1. Each class numbers its members in ascending order, and
		/// the numbers, not the C# or Name strings, identify a field in the binary encoding. A new
		/// member here needs an unused number above 8, and renumbering an existing one breaks
		/// decoding by the other side.
		/// </summary>
		private ulong _guid;
		/// <summary>
		/// IsRequired makes protobuf-net write the value even when it is zero, so a guid of 0 is
		/// still sent. TwosComplement is a plain varint: 300 takes two bytes, while values near
		/// ulong.MaxValue take ten.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
		public  ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private ulong _server_timestampms;
		[ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = DataFormat.TwosComplement)]
		public  ulong server_timestampms
		{
			get { return _server_timestampms; }
			set { _server_timestampms = value; }
		}
		/// <summary>
		/// Decoded against this class's own status enum, so the raw number is not portable between
		/// replies. failed is 2 here but 1 in msg_g2c_coc_seal_plat_jl and
		/// msg_g2c_coc_seal_plat_open_prop.
		/// </summary>
		private NetProto.msg_g2c_coc_seal_plat_xl.status _result;
		/// <summary>
		/// The enum goes on the wire as the varint of its numeric value; for example,
		/// money_unenough is sent as 7.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public  NetProto.msg_g2c_coc_seal_plat_xl.status result
		{
			get { return _result; }
			set { _result = value; }
		}
		private uint _plat_id;
		[ProtoMember(4, IsRequired = true, Name=@"plat_id", DataFormat = DataFormat.TwosComplement)]
		public  uint plat_id
		{
			get { return _plat_id; }
			set { _plat_id = value; }
		}
		private uint _prop_idx;
		[ProtoMember(5, IsRequired = true, Name=@"prop_idx", DataFormat = DataFormat.TwosComplement)]
		public  uint prop_idx
		{
			get { return _prop_idx; }
			set { _prop_idx = value; }
		}
		private uint _property;
		[ProtoMember(6, IsRequired = true, Name=@"property", DataFormat = DataFormat.TwosComplement)]
		public  uint property
		{
			get { return _property; }
			set { _property = value; }
		}
		/// <summary>
		/// Repeated field 7. The list is created once and never replaced, so protobuf-net appends
		/// decoded msg_item entries to it. An empty list writes no bytes, and a freshly decoded
		/// message has an empty list rather than null.
		/// </summary>
		private readonly List<NetProto.msg_item> _del_item = new List<NetProto.msg_item>();
		[ProtoMember(7, Name=@"del_item", DataFormat = DataFormat.Default)]
		public List<NetProto.msg_item> del_item
		{
			get { return _del_item; }
		}
	
		/// <summary>
		/// Repeated uint field without IsPacked, so each element gets its own tag: [5, 10] is
		/// written as two tagged varints, and the receiver sees them in wire order.
		/// </summary>
		private readonly List<uint> _money = new List<uint>();
		[ProtoMember(8, Name=@"money", DataFormat = DataFormat.TwosComplement)]
		public List<uint> money
		{
			get { return _money; }
		}
	
		/// <summary>
		/// Two members, succeed (0) and succeed_min (1), contain succeed in their names. A check of
		/// result == succeed alone treats succeed_min as a different outcome.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"status")]
		public enum status
		{
			[global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
			succeed = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"succeed_min", Value=1)]
			succeed_min = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"failed", Value=2)]
			failed = 2,
			[global::ProtoBuf.ProtoEnum(Name=@"no_coc", Value=3)]
			no_coc = 3,
			[global::ProtoBuf.ProtoEnum(Name=@"invalid_id", Value=4)]
			invalid_id = 4,
			[global::ProtoBuf.ProtoEnum(Name=@"invalid_idx", Value=5)]
			invalid_idx = 5,
			[global::ProtoBuf.ProtoEnum(Name=@"item_unenough", Value=6)]
			item_unenough = 6,
			[global::ProtoBuf.ProtoEnum(Name=@"money_unenough", Value=7)]
			money_unenough = 7
		}
	
		/// <summary>
		/// Holds wire fields the contract does not declare. Extensible.GetExtensionObject creates
		/// it only when createIfMissing is true, so it stays null until it is needed.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"msg_c2g_coc_seal_plat_jl")]
	public partial class msg_c2g_coc_seal_plat_jl : IExtensible
	{
		/// <summary>
		/// The request carries only guid and plat_id. Both are required, so a plat_id of 0 is still
		/// sent and arrives as 0 rather than as absent.
		/// </summary>
		private ulong _guid;
		[ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
		public  ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private uint _plat_id;
		[ProtoMember(2, IsRequired = true, Name=@"plat_id", DataFormat = DataFormat.TwosComplement)]
		public  uint plat_id
		{
			get { return _plat_id; }
			set { _plat_id = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"msg_g2c_coc_seal_plat_jl")]
	public partial class msg_g2c_coc_seal_plat_jl : IExtensible
	{
		private ulong _guid;
		[ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
		public  ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private ulong _server_timestampms;
		[ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = DataFormat.TwosComplement)]
		public  ulong server_timestampms
		{
			get { return _server_timestampms; }
			set { _server_timestampms = value; }
		}
		/// <summary>
		/// Status numbering differs from the other replies. Here money_unenough is 5 and
		/// item_unenough is 6, the reverse of msg_g2c_coc_seal_plat_open_prop, where item_unenough
		/// is 5 and money_unenough is 6.
		/// </summary>
		private NetProto.msg_g2c_coc_seal_plat_jl.status _result;
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public  NetProto.msg_g2c_coc_seal_plat_jl.status result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// Repeated field 4 of msg_coc_platform entries, each nested as a length-delimited
		/// submessage (DataFormat.Default). Where msg_g2c_coc_seal_plat_xl sends single plat_id,
		/// prop_idx and property values, this reply sends a list of these entries.
		/// </summary>
		private readonly List<NetProto.msg_coc_platform> _coc_plat = new List<NetProto.msg_coc_platform>();
		[ProtoMember(4, Name=@"coc_plat", DataFormat = DataFormat.Default)]
		public List<NetProto.msg_coc_platform> coc_plat
		{
			get { return _coc_plat; }
		}
	
		/// <summary>
		/// The same del_item and money pair as the other replies, but at field numbers 5 and 6
		/// instead of 7 and 8, so field numbers cannot be copied between these classes.
		/// </summary>
		private readonly List<NetProto.msg_item> _del_item = new List<NetProto.msg_item>();
		[ProtoMember(5, Name=@"del_item", DataFormat = DataFormat.Default)]
		public List<NetProto.msg_item> del_item
		{
			get { return _del_item; }
		}
	
		private readonly List<uint> _money = new List<uint>();
		[ProtoMember(6, Name=@"money", DataFormat = DataFormat.TwosComplement)]
		public List<uint> money
		{
			get { return _money; }
		}
	
		[global::ProtoBuf.ProtoContract(Name=@"status")]
		public enum status
		{
			[global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
			succeed = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
			failed = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"no_coc", Value=2)]
			no_coc = 2,
			/// <summary>
			/// prop_unenough appears only in this enum. Its value 3 means invalid_id in
			/// msg_g2c_coc_seal_plat_open_prop and no_coc in msg_g2c_coc_seal_plat_xl.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name=@"prop_unenough", Value=3)]
			prop_unenough = 3,
			[global::ProtoBuf.ProtoEnum(Name=@"invalid_id", Value=4)]
			invalid_id = 4,
			[global::ProtoBuf.ProtoEnum(Name=@"money_unenough", Value=5)]
			money_unenough = 5,
			[global::ProtoBuf.ProtoEnum(Name=@"item_unenough", Value=6)]
			item_unenough = 6
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"msg_c2g_coc_seal_plat_open_prop")]
	public partial class msg_c2g_coc_seal_plat_open_prop : IExtensible
	{
		/// <summary>
		/// The request carries guid, plat_id and prop_idx at fields 1 to 3. The reply of the same
		/// suffix returns plat_id and prop_idx at fields 4 and 5, followed by prop_value at 6.
		/// </summary>
		private ulong _guid;
		[ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
		public  ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private uint _plat_id;
		[ProtoMember(2, IsRequired = true, Name=@"plat_id", DataFormat = DataFormat.TwosComplement)]
		public  uint plat_id
		{
			get { return _plat_id; }
			set { _plat_id = value; }
		}
		private uint _prop_idx;
		[ProtoMember(3, IsRequired = true, Name=@"prop_idx", DataFormat = DataFormat.TwosComplement)]
		public  uint prop_idx
		{
			get { return _prop_idx; }
			set { _prop_idx = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"msg_g2c_coc_seal_plat_open_prop")]
	public partial class msg_g2c_coc_seal_plat_open_prop : IExtensible
	{
		private ulong _guid;
		[ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
		public  ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private ulong _server_timestampms;
		[ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = DataFormat.TwosComplement)]
		public  ulong server_timestampms
		{
			get { return _server_timestampms; }
			set { _server_timestampms = value; }
		}
		private NetProto.msg_g2c_coc_seal_plat_open_prop.status _result;
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public  NetProto.msg_g2c_coc_seal_plat_open_prop.status result
		{
			get { return _result; }
			set { _result = value; }
		}
		private uint _plat_id;
		[ProtoMember(4, IsRequired = true, Name=@"plat_id", DataFormat = DataFormat.TwosComplement)]
		public  uint plat_id
		{
			get { return _plat_id; }
			set { _plat_id = value; }
		}
		private uint _prop_idx;
		[ProtoMember(5, IsRequired = true, Name=@"prop_idx", DataFormat = DataFormat.TwosComplement)]
		public  uint prop_idx
		{
			get { return _prop_idx; }
			set { _prop_idx = value; }
		}
		/// <summary>
		/// Required like the other scalars, so a prop_value of 0 is written explicitly and cannot
		/// be told apart from a value that was set to 0.
		/// </summary>
		private uint _prop_value;
		[ProtoMember(6, IsRequired = true, Name=@"prop_value", DataFormat = DataFormat.TwosComplement)]
		public  uint prop_value
		{
			get { return _prop_value; }
			set { _prop_value = value; }
		}
		/// <summary>
		/// Field 7 again, with the same append-in-place behaviour as del_item in
		/// msg_g2c_coc_seal_plat_xl.
		/// </summary>
		private readonly List<NetProto.msg_item> _del_item = new List<NetProto.msg_item>();
		[ProtoMember(7, Name=@"del_item", DataFormat = DataFormat.Default)]
		public List<NetProto.msg_item> del_item
		{
			get { return _del_item; }
		}
	
		private readonly List<uint> _money = new List<uint>();
		[ProtoMember(8, Name=@"money", DataFormat = DataFormat.TwosComplement)]
		public List<uint> money
		{
			get { return _money; }
		}
	
		/// <summary>
		/// Seven codes numbered 0 to 6. The shared names sit at different numbers than in the other
		/// two seal_plat replies, so a value should be compared only against this nested type.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"status")]
		public enum status
		{
			[global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
			succeed = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
			failed = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"no_coc", Value=2)]
			no_coc = 2,
			[global::ProtoBuf.ProtoEnum(Name=@"invalid_id", Value=3)]
			invalid_id = 3,
			[global::ProtoBuf.ProtoEnum(Name=@"invalid_idx", Value=4)]
			invalid_idx = 4,
			[global::ProtoBuf.ProtoEnum(Name=@"item_unenough", Value=5)]
			item_unenough = 5,
			[global::ProtoBuf.ProtoEnum(Name=@"money_unenough", Value=6)]
			money_unenough = 6
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"msg_g2c_coc_on_data_valid")]
	public partial class msg_g2c_coc_on_data_valid : IExtensible
	{
		/// <summary>
		/// Carries only identity, timestamp and result, with no payload of its own.
		/// </summary>
		private ulong _guid;
		[ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
		public  ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private ulong _server_timestampms;
		[ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = DataFormat.TwosComplement)]
		public  ulong server_timestampms
		{
			get { return _server_timestampms; }
			set { _server_timestampms = value; }
		}
		private NetProto.msg_g2c_coc_on_data_valid.status _result;
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public  NetProto.msg_g2c_coc_on_data_valid.status result
		{
			get { return _result; }
			set { _result = value; }
		}
	
		/// <summary>
		/// The only member is succeed = 0, so a decoded result of any other number does not match a
		/// named member of this enum.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"status")]
		public enum status
		{
			[global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
			succeed = 0
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"msg_g2c_coc_base_info_push")]
	public partial class msg_g2c_coc_base_info_push : IExtensible
	{
		private ulong _guid;
		[ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
		public  ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private ulong _server_timestampms;
		[ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = DataFormat.TwosComplement)]
		public  ulong server_timestampms
		{
			get { return _server_timestampms; }
			set { _server_timestampms = value; }
		}
		private NetProto.msg_g2c_coc_base_info_push.status _result;
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public  NetProto.msg_g2c_coc_base_info_push.status result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// coc_id, lv, post and photo_id are plain uint varints with no enum mapping, so any
		/// decoded number is kept as it is.
		/// </summary>
		private uint _coc_id;
		[ProtoMember(4, IsRequired = true, Name=@"coc_id", DataFormat = DataFormat.TwosComplement)]
		public  uint coc_id
		{
			get { return _coc_id; }
			set { _coc_id = value; }
		}
		/// <summary>
		/// Encoded as a length-prefixed UTF-8 string. Because of IsRequired, an empty string is
		/// still written, as a zero-length entry.
		/// </summary>
		private string _name;
		[ProtoMember(5, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
		public  string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private uint _lv;
		[ProtoMember(6, IsRequired = true, Name=@"lv", DataFormat = DataFormat.TwosComplement)]
		public  uint lv
		{
			get { return _lv; }
			set { _lv = value; }
		}
		private uint _post;
		[ProtoMember(7, IsRequired = true, Name=@"post", DataFormat = DataFormat.TwosComplement)]
		public  uint post
		{
			get { return _post; }
			set { _post = value; }
		}
		private uint _photo_id;
		[ProtoMember(8, IsRequired = true, Name=@"photo_id", DataFormat = DataFormat.TwosComplement)]
		public  uint photo_id
		{
			get { return _photo_id; }
			set { _photo_id = value; }
		}
	
		/// <summary>
		/// A single-value status like the one in msg_g2c_coc_on_data_valid. It is still a separate
		/// type, so one cannot be assigned to the other without a cast.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"status")]
		public enum status
		{
			[global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
			succeed = 0
		}
	
		/// <summary>
		/// The same lazily created store for undeclared fields as in the other classes, kept per
		/// instance and never shared between messages.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
