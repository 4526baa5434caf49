/*
 * Checks the network layer in three steps: Pack turns a packet id and a protobuf message into a
 * frame, ReadFrame reads one frame back from any stream, and NetMsgQueue buffers packages until
 * Dispatch hands each to the handlers registered for its id. The last test connects to a loopback
 * TcpListener that plays the gate, so the request and reply cross a real socket. Handlers are
 * registered through static calls, so each test removes its handler again; otherwise it would
 * still fire in later tests of the "Game" collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Common.Base;
using NetProto;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class NetTests
{
    [Fact]
    public void PackedFramesReadBackInOrderThenEnd()
    {
        var stream = new MemoryStream();
        byte[] a = NetController.Pack(10000, new msg_c2g_heartbeat { guid = 42 });
        byte[] b = NetController.Pack(20000, new msg_g2c_heartbeat { server_timestamps = 7 });
        stream.Write(a, 0, a.Length);
        stream.Write(b, 0, b.Length);
        stream.Position = 0;
        // Both frames are read from one stream, so the first ReadFrame must consume exactly its
        // own frame's bytes for the second to start at the right place.
        NetPackage first = NetController.ReadFrame(stream), second = NetController.ReadFrame(stream);
        Assert.Equal(10000, first.dataId);
        Assert.Equal(42ul, first.GetProtoData<msg_c2g_heartbeat>().guid);
        Assert.Equal(20000, second.dataId);
        Assert.Equal(7ul, second.GetProtoData<msg_g2c_heartbeat>().server_timestamps);
        // With both frames consumed the stream is at its end, and ReadFrame is expected to return
        // null there rather than throw.
        Assert.Null(NetController.ReadFrame(stream));
    }

    [Fact]
    public void DispatchHandsAReplyToItsHandlerUntilRemoved()
    {
        var got = new List<ulong>();
        EventHandler handler = (s, e) => got.Add(((EventArgsNetPackage)e).package.GetProtoData<msg_g2c_heartbeat>().server_timestamps);
        NetMsgQueue.AddHandler(g2c_packet_id.packet_g2c_heartbeat, handler);
        // The expected list holds only 5, so only the 20000 package reaches the heartbeat handler
        // and the 20001 one goes to no handler here.
        NetMsgQueue.Enqueue(Reply(20000, 5));
        NetMsgQueue.Enqueue(Reply(20001, 6));
        NetMsgQueue.Dispatch();
        NetMsgQueue.RemoveHandler(g2c_packet_id.packet_g2c_heartbeat, handler);
        NetMsgQueue.Enqueue(Reply(20000, 8));
        // This Dispatch runs after RemoveHandler, so the stamp 8 must not be added to the list.
        NetMsgQueue.Dispatch();
        Assert.Equal(new ulong[] { 5 }, got);
    }

    [Fact]
    public void AReplyFromTheGateReachesItsHandlerOnAFrame()
    {
        // Port 0 lets the operating system pick a free port, which is read back from LocalEndpoint
        // for ConnectGate.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        ulong got = 0;
        EventHandler handler = (s, e) => got = ((EventArgsNetPackage)e).package.GetProtoData<msg_g2c_heartbeat>().server_timestamps;
        NetMsgQueue.AddHandler(20000, handler);
        try
        {
            NetController.GetInstance().ConnectGate("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            // The send happens before AcceptTcpClient; the listener's backlog holds the pending
            // connection until it is accepted.
            NetController.Send(10000, new msg_c2g_heartbeat { guid = 3 });
            using (TcpClient server = listener.AcceptTcpClient())
            {
                NetPackage request = NetController.ReadFrame(server.GetStream());
                // The reply id is the request id plus 10000, so the 10000 request is answered as
                // 20000, the id the handler is registered for.
                byte[] reply = NetController.Pack(request.dataId + 10000, new msg_g2c_heartbeat { server_timestamps = 99 });
                server.GetStream().Write(reply, 0, reply.Length);
                // Polls for at most 200 frames of about 5 ms each and stops as soon as the handler
                // has set a nonzero stamp; the handler runs only inside PlayerLoop.Frame, not on
                // the socket's thread.
                for (int i = 0; i < 200 && got == 0; i++)
                {
                    System.Threading.Thread.Sleep(5);
                    PlayerLoop.Frame();
                }
            }
        }
        finally
        {
            NetMsgQueue.RemoveHandler(20000, handler);
            NetController.GetInstance().CloseAll();
            listener.Stop();
        }
        Assert.Equal(99ul, got);
    }

    /// <summary>
    /// Builds a package by packing and then reading back one frame, so it carries the same fields
    /// as a package read from the wire.
    /// </summary>
    static NetPackage Reply(int id, uint stamp)
    {
        byte[] frame = NetController.Pack(id, new msg_g2c_heartbeat { server_timestamps = stamp });
        return NetController.ReadFrame(new MemoryStream(frame));
    }
}
