/*
 * Checks that a friend power request and its reply keep their guid, stamp and repeated guid-list
 * fields through protobuf-net serialization.
 */
using System.IO;
using NetProto;
using Xunit;

public class ProtoTests
{
    /// <summary>
    /// Rewinds the stream to zero before deserializing; without that, Deserialize would start
    /// reading at the end and find no fields.
    /// </summary>
    static T RoundTrip<T>(T msg)
    {
        var ms = new MemoryStream();
        ProtoBuf.Serializer.Serialize(ms, msg);
        ms.Position = 0;
        return ProtoBuf.Serializer.Deserialize<T>(ms);
    }

    [Fact]
    public void RequestAndReplyKeepTheirFieldsThroughProtobuf()
    {
        var req = new msg_c2g_friend_send_power { guid = 900001 };
        req.tar_guid.Add(42);
        // ulong.MaxValue checks that the largest 64-bit value survives protobuf's varint encoding.
        req.tar_guid.Add(ulong.MaxValue);
        var req2 = RoundTrip(req);
        Assert.Equal(900001ul, req2.guid);
        Assert.Equal(new ulong[] { 42, ulong.MaxValue }, req2.tar_guid);

        var rep = new msg_g2c_friend_send_power { result = 0, server_timestampms = 123456 };
        rep.tar_guid.Add(42);
        var rep2 = RoundTrip(rep);
        Assert.Equal(123456u, rep2.server_timestampms);
        Assert.Equal(new ulong[] { 42 }, rep2.tar_guid);
    }
}
