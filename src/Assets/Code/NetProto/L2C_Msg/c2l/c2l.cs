/*
 * Maps c2l packet names to protobuf-serializable numeric IDs, numbered from 1000.
 */
using ProtoBuf;
// Enumeration packet_id.
namespace NetProto {
	[ProtoContract(Name = "c2l_packet_id")]
	public enum c2l_packet_id 
	{
		/// <summary>
		/// ProtoEnum Value sets the number written on the wire.
		/// </summary>
		[ProtoEnum(Name="packet_c2l_login", Value=1000)]
		packet_c2l_login = 1000,
		[ProtoEnum(Name="packet_c2l_notice", Value=1001)]
		packet_c2l_notice = 1001,
	}
}
