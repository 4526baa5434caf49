// Stand-in for the game's servers (login server, gateway, patch server): not the real servers.
// Listens on 127.0.0.1 (ports from settings.json beside it) and answers each request with its reply, computed from
// the request and the world (world.json). Start: dotnet run --project stubs/GameServer
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common.Base;
using Newtonsoft.Json.Linq;

public static class Program
{
    public static void Main(string[] args)
    {
        string dir = AppContext.BaseDirectory;
        JObject settings = JObject.Parse(File.ReadAllText(Path.Combine(dir, "settings.json")));
        string host = (string)settings["host"];
        World world = World.Load(Path.Combine(dir, "world.json"));
        Handlers handlers = new Handlers(world, host, (int)settings["gatePort"]);
        Listen("login", host, (int)settings["loginPort"], handlers);
        Listen("gate", host, (int)settings["gatePort"], handlers);
        PatchServer.Start(host, (int)settings["patchPort"], Path.Combine(dir, "patch"), (int)settings["bundleVersion"]);
        Console.WriteLine("game server stand-in: login {0}:{1}, gate {0}:{2}, patch http://{0}:{3}/version.json",
            host, settings["loginPort"], settings["gatePort"], settings["patchPort"]);
        Thread.Sleep(Timeout.Infinite);
    }

    static void Listen(string name, string host, int port, Handlers handlers)
    {
        TcpListener listener = new TcpListener(IPAddress.Parse(host), port);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(name, client, handlers)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
    }

    // One connection: each framed request (NetController's own framing) gets its reply, id + 10000.
    public static void Serve(string name, TcpClient client, Handlers handlers)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            handlers.Join(stream);
            try
            {
                NetPackage request;
                while ((request = NetController.ReadFrame(stream)) != null)
                {
                    object reply = handlers.Reply(request, r =>
                    {
                        byte[] frame = NetController.Pack(request.dataId + 10000, r);
                        lock (stream) stream.Write(frame, 0, frame.Length);
                    });
                    Console.WriteLine("{0} {1} -> {2}", name, request.dataId, reply == null ? "no handler" : (request.dataId + 10000).ToString());
                }
            }
            catch (IOException) { }
            handlers.Leave(stream);
        }
    }
}
