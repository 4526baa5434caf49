using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The world map's jobs and its battles, each run the way the game runs it: the player logs in to the server stand-in
// (its Handlers and World on a loopback port of the test's own), goes from the town to the map, taps a point, fights.
[Collection("Game")]
public class MapJobTests
{
    static World world;

    static void StartInTown()
    {
        PlayerLoop.PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-map-prefs.json");
        File.WriteAllText(PlayerLoop.PrefsFile, "{\"language\":\"ENGLISH\"}");
        EnsurePatchServer();
        Game.Start();
        Assert.True(Game.Until(() => Application.loadedLevelName != "init", 600));
        NetController.GetInstance().CloseAll();
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        world = World.Load(Path.Combine(Game.RepoRoot(), "stubs", "GameServer", "world.json"));
        var handlers = new Handlers(world, "127.0.0.1", port);
        new Thread(() =>
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); } catch (SocketException) { return; }
                new Thread(() => Serve(client, handlers)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
        GlobalConfig.GetInstance().LoginServerIpv4 = "127.0.0.1";
        GlobalConfig.GetInstance().LoginServerPort = port;
        PlayerManager.GetInstance().Uid = "map-tests";
        bool inGame = false;
        Callback onIn = () => inGame = true;
        Messenger.AddListener(MessageEventType.G2CLOGIN_CHECK_OK, onIn);
        NetController.GetInstance().ConnectLoginServerForLogin();
        Assert.True(Game.Until(() => inGame, 200));
        Messenger.RemoveListener(MessageEventType.G2CLOGIN_CHECK_OK, onIn);
        Assert.True(Game.Until(() => UIMain.GetInstance() != null, 300));
        Game.Frames(5);
    }

    static void EnsurePatchServer()
    {
        bool Up() { try { using (new TcpClient("127.0.0.1", 18080)) return true; } catch (SocketException) { return false; } }
        if (Up()) return;
        new Thread(() => Program.Main(new string[0])) { IsBackground = true }.Start();
        for (int i = 0; i < 200 && !Up(); i++) Thread.Sleep(50);
    }

    static void Serve(TcpClient client, Handlers handlers)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            try
            {
                NetPackage request;
                while ((request = NetController.ReadFrame(stream)) != null)
                {
                    object reply = handlers.Answer(request);
                    if (reply == null) continue;
                    byte[] frame = NetController.Pack(request.dataId + 10000, reply);
                    stream.Write(frame, 0, frame.Length);
                }
            }
            catch (IOException) { }
        }
    }

    static void Click(string path)
    {
        GameObject go = Game.Find(path);
        Assert.True(go != null, "not found: " + path);
        PlayerInput.Click(go);
        Game.Frames(3);
    }

    static void ToMap()
    {
        Click("MainCanvas/MapButton");
        Assert.True(Game.Until(() => Application.loadedLevelName == "map", 400));
        Game.Frames(20);
    }

    static string DumpAll() { var w = new StringWriter(); foreach (var r in Game.Roots()) w.Write(Dump.Tree(r)); return w.ToString(); }

    [Fact]
    public void Scratch()
    {
        var err = new StreamWriter("/tmp/map/err.txt") { AutoFlush = true };
        System.Console.SetError(err);
        StartInTown();
        err.WriteLine("points " + MapDataManager.GetInstance().GetMapPointCollect().Count + " clouds " + MapDataManager.GetInstance().GetOpenedClouds().Count);
        ToMap();
        File.WriteAllText("/tmp/map/dump.txt", DumpAll());
        var boss = Game.Find("MapRoot/MapPlane/Map/Map_BossPoint(Clone)/CanClickArea");
        PlayerInput.Click(boss); Game.Frames(3);
        File.WriteAllText("/tmp/map/dump2.txt", DumpAll());
        Click("UIMapCanvas/EnemyStrongholdPanelShort(Clone)/mScoutBtn");
        Game.Until(() => Application.loadedLevelName == "fight", 300);
        Game.Frames(40);
        File.WriteAllText("/tmp/map/dump3.txt", DumpAll());
        Click("UIFight/BtnExit");
        Game.Until(() => Application.loadedLevelName == "map", 300);
        Game.Frames(20);
        PlayerInput.Click(Game.Find("MapRoot/MapPlane/Map/Map_BossPoint(Clone)/CanClickArea")); Game.Frames(3);
        Click("UIMapCanvas/EnemyStrongholdPanelShort(Clone)/mAttactBtn");
        File.WriteAllText("/tmp/map/dump4.txt", DumpAll());
        Click("SquadBridge/SquadCanvas/ShowNowSettingPnl/BtAttack");
        Game.Until(() => Application.loadedLevelName == "fight", 300);
        Game.Frames(40);
        File.WriteAllText("/tmp/map/dump5.txt", DumpAll());
    }
}
