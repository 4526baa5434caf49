/*
 * Owns one TCP connection at a time. Pack frames each outgoing protobuf message with its length
 * and id. A background thread per connection reads frames with ReadFrame into NetMsgQueue, and
 * NetDispatcher drains that queue on Unity's main thread every frame. ConnectGate replaces any
 * earlier connection, and a send with no live connection is logged and dropped.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace Common.Base
{
    /// <summary>
    /// The connection to the game's gateway: each message goes out framed as a 4-byte length (of what follows),
    /// a 4-byte message id and the protobuf body, all lengths big-endian. A background thread reads the replies
    /// and NetMsgQueue hands them to their handlers on the main thread each frame.
    /// </summary>
    public partial class NetController : Singleton<NetController>
    {
        private TcpClient mGate;
        private NetworkStream mGateStream;
        private Thread mReadThread;
        /// <summary>
        /// Serialises writes so that frames sent from different threads do not interleave on the
        /// stream.
        /// </summary>
        private readonly object mSendLock = new object();

        public static void Send<T>(int msgId, T msg, bool online = false)
        {
            // The uint and ushort overloads cast the id and end here, on the singleton's
            // connection.
            GetInstance().SendToGate(msgId, msg);
        }

        public static void Send<T>(uint msgId, T msg, bool online = false)
        {
            Send((int)msgId, msg, online);
        }

        public static void Send<T>(ushort msgId, T msg, bool isContainToken = false)
        {
            Send((int)msgId, msg, isContainToken);
        }

        public static byte[] Pack<T>(int msgId, T msg)
        {
            MemoryStream body = new MemoryStream();
            ProtoBuf.Serializer.Serialize(body, msg);
            // For example, a 20-byte body makes a 28-byte frame whose length field is 24, covering
            // the id and the body.
            byte[] frame = new byte[8 + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(frame, (int)body.Length + 4);
            BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(4), msgId);
            body.ToArray().CopyTo(frame, 8);
            return frame;
        }

        /// <summary>Reads one frame; null once the stream has ended.</summary>
        public static NetPackage ReadFrame(Stream stream)
        {
            byte[] head = ReadExactly(stream, 8);
            if (head == null)
                return null;
            // The length counts the 4 id bytes too, so the body is length - 4 bytes: a length of
            // 24 gives a 20-byte body.
            int length = BinaryPrimitives.ReadInt32BigEndian(head);
            int msgId = BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(4));
            byte[] body = ReadExactly(stream, length - 4);
            return body == null ? null : new NetPackage(msgId, body);
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            // Read may return fewer bytes than asked for, hence the loop. A return of 0 means the
            // peer closed, and the partial data is dropped as null.
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return buffer;
        }

        public void ConnectGate(string host, int port)
        {
            // Closing the old client makes its read thread's blocking Read fail, which ends that
            // thread.
            CloseAll();
            mGate = new TcpClient();
            // Connect blocks the calling thread until the socket opens or throws.
            mGate.Connect(host, port);
            mGateStream = mGate.GetStream();
            // The thread gets its stream through a local, so it keeps reading that stream even
            // after mGateStream is replaced or cleared.
            NetworkStream stream = mGateStream;
            mReadThread = new Thread(() => ReadLoop(stream)) { IsBackground = true, Name = "gate" };
            mReadThread.Start();
            // Makes sure a dispatcher exists to hand queued replies to their handlers.
            NetDispatcher.Ensure();
        }

        /// <summary>
        /// Runs on the background thread and only queues packages, so handlers execute on the main
        /// thread. An ended stream stops the loop, and the exceptions a closed or reset socket
        /// raises stop it quietly.
        /// </summary>
        private void ReadLoop(NetworkStream stream)
        {
            try
            {
                NetPackage package;
                while ((package = ReadFrame(stream)) != null)
                    NetMsgQueue.Enqueue(package);
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
        }

        private void SendToGate<T>(int msgId, T msg)
        {
            if (NetworkGateIsNull())
            {
                GLogger.LogErrInfo("net", "send " + msgId + " without a gate connection");
                return;
            }
            byte[] frame = Pack(msgId, msg);
            lock (mSendLock)
                mGateStream.Write(frame, 0, frame.Length);
        }

        public bool NetworkGateIsNull()
        {
            // Connected reflects the socket's state at its last operation, so a silently dropped
            // link can still read as connected.
            return mGate == null || !mGate.Connected;
        }

        public void CloseAll()
        {
            // The read thread is not joined; it ends on its own when its Read fails.
            if (mGate != null)
                mGate.Close();
            mGate = null;
            mGateStream = null;
        }

        public void OnDisconnected(string reason)
        {
            GLogger.LogErrInfo("net", "disconnected: " + reason);
            CloseAll();
        }
    }

    /// <summary>Hands the received messages to NetMsgQueue's handlers each frame.</summary>
    public class NetDispatcher : MonoBehaviour
    {
        private static NetDispatcher mInstance;

        public static void Ensure()
        {
            // Unity's bool check is false for a destroyed component as well as for null, so a
            // destroyed dispatcher is replaced.
            if (mInstance)
                return;
            GameObject go = new GameObject("NetDispatcher");
            UnityEngine.Object.DontDestroyOnLoad(go);
            mInstance = go.AddComponent<NetDispatcher>();
        }

        /// <summary>
        /// Update runs on the main thread, so every handler is called there.
        /// </summary>
        void Update()
        {
            NetMsgQueue.Dispatch();
        }
    }
}
