using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common.Base;
using UnityEngine;
using Xunit;

// The Unity stand-in is one world per process (scene loads drop other tests' objects): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The start the job tests share: a fresh world of the server stand-in served on a loopback port of the test's own, the
// game logged out and in again through its own login flow, the town loaded.
static class TestTown
{
    public static World World;
    public static Handlers Server;
    public static int Port;   // the gate's (and login server's) port of this start

    public static void Start(string uid, Action<World> seed = null)
    {
        PlayerLoop.PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json");
        File.WriteAllText(PlayerLoop.PrefsFile, "{\"language\":\"ENGLISH\"}");
        Game.Start();
        NetController.GetInstance().CloseAll();
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        World = World.Load(Path.Combine(Game.RepoRoot(), "stubs", "GameServer", "world.json"));
        seed?.Invoke(World);
        var handlers = Server = new Handlers(World, "127.0.0.1", port);
        new Thread(() =>
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); } catch (SocketException) { return; }
                new Thread(() => Program.Serve("gate", client, handlers)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
        Assert.True(Game.Until(() => Application.loadedLevelName != "init" && Application.loadedLevelName != "loading", 600));
        LogInAgain(uid);
        Assert.True(Game.Until(() => Application.loadedLevelName == GlobalConfig.GetInstance().MainSceneName && UIMain.GetInstance() != null, 600), "not in town");
        Game.Frames(5);
    }

    // Logs out (when not at the login) and in again as uid through the game's own log-in, up to the server's reply (the
    // next scene is the game's to choose).
    public static void LogInAgain(string uid)
    {
        if (Application.loadedLevelName != "login") MonoSingleton<VersionManager>.GetInstance().ZhuXiaoHandler(false);   // log out
        Assert.True(Game.Until(() => Application.loadedLevelName == "login" && Game.Find("LoginCanvas") != null, 400),
            "not at login: " + Application.loadedLevelName + " " + string.Join(",", Game.Roots().Select(r => r.name)));
        GlobalConfig.GetInstance().LoginServerIpv4 = "127.0.0.1";   // after the log-out, which reads the settings again
        GlobalConfig.GetInstance().LoginServerPort = Port;
        PlayerManager.GetInstance().Uid = uid;
        bool inGame = false;
        Callback onIn = () => inGame = true;   // added after the log-out, which clears the game's listeners
        Messenger.AddListener(MessageEventType.G2CLOGIN_CHECK_OK, onIn);
        NetController.GetInstance().ConnectLoginServerForLogin();
        Assert.True(Game.Until(() => inGame, 400), "no login reply");
        Messenger.RemoveListener(MessageEventType.G2CLOGIN_CHECK_OK, onIn);
    }

    // A push of the server stand-in (no request) to the game.
    public static void Push(int id, object msg)
    {
        Server.Push(id, msg);
        Game.Frames(5);
    }

    // Asks the server stand-in directly (for the rules of its replies).
    public static T Ask<T>(Handlers h, int id, object req)
    {
        using (var ms = new MemoryStream())
        {
            ProtoBuf.Serializer.NonGeneric.Serialize(ms, req);
            return (T)h.Answer(new NetPackage(id, ms.ToArray()));
        }
    }
}
