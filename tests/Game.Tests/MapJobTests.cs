using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The world map's jobs and its battles, each run the way the game runs it: the player logs in to the server stand-in
// (its Handlers and World on a loopback port of the test's own), goes from the town to the map, taps a point, fights.
[Collection("Game")]
public class MapJobTests
{
    static World world;

    // A fresh server world each time; the player logs in on the login screen, whose UILogin loads the town and the map
    // and opens the town. The map's data of an earlier test's login is dropped first (MapDataManager lives on).
    static void StartInTown()
    {
        PlayerLoop.PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-map-prefs.json");
        File.WriteAllText(PlayerLoop.PrefsFile, "{\"language\":\"ENGLISH\"}");
        EnsurePatchServer();
        Game.Start();
        Assert.True(Game.Until(() => Application.loadedLevelName != "init", 600));
        NetController.GetInstance().CloseAll();
        MapDataManager old = MapDataManager.GetInstance();
        old.OnUninitSingleton();
        Object.DestroyImmediate(old);
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        world = World.Load(Path.Combine(Game.RepoRoot(), "stubs", "GameServer", "world.json"));
        world.guide_chapters.Add((uint)GuideGroupEnum.FirstFight);   // a player past the tutorial fight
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
        if (Game.Find("LoginCanvas") == null)
        {
            GSceneManager.GetInstance().SetSceneIsChanging(false);
            SceneManager.LoadSceneAsync("login");
        }
        Assert.True(Game.Until(() => Game.Find("LoginCanvas") != null, 300));
        MapDataManager.GetInstance();
        Game.Frames(2);
        NetController.GetInstance().ConnectLoginServerForLogin();
        Assert.True(Game.Until(() => Application.loadedLevelName == "main" && UIMain.GetInstance() != null, 400));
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

    static GameObject[] BossPoints() => Game.Find("MapRoot/MapPlane/Map").transform.Cast<Transform>()
        .Where(t => t.name == "Map_BossPoint(Clone)" && t.gameObject.activeInHierarchy).Select(t => t.gameObject).ToArray();

    // The town's map button opens the world map with the points the server sent, each drawn only if its cloud is open
    // (boss point 2003 lies under cloud 2, still closed); tapping a point opens its panel with the map's name.
    [Fact]
    public void WorldMapExplore_ShowsThePointsOfOpenedCloudsOnlyAndTheirPanels()
    {
        StartInTown();
        ToMap();
        GameObject[] points = BossPoints();
        Assert.Equal(new[] { "Prince Edric", "Lady Mara" }, points.Select(p => p.transform.Find("Name").GetComponent<Text>().text));
        Assert.NotNull(Game.Find("MapRoot/MapPlane/Map/Map_ResPointUnderCloud(Clone)"));   // cloud 2's mine, under its cloud
        PlayerInput.Click(points[1].transform.Find("CanClickArea").gameObject);
        Game.Frames(3);
        Assert.Equal("Goblin Camp 2", Game.Find("UIMapCanvas/EnemyStrongholdPanelShort(Clone)/mName").GetComponent<Text>().text);
    }

    // Scouting a boss point: the server answers 10603, the fight scene opens in scout mode and FightManager builds the
    // enemy camp from the point's map file (mapid 1000000 -> guanka_1: a castle b101 and a tower b201).
    [Fact]
    public void MapPveScout_BuildsTheEnemyCampFromThePointsMapFile()
    {
        StartInTown();
        ToMap();
        PlayerInput.Click(BossPoints()[0].transform.Find("CanClickArea").gameObject);
        Game.Frames(3);
        Click("UIMapCanvas/EnemyStrongholdPanelShort(Clone)/mScoutBtn");
        Assert.True(Game.Until(() => Application.loadedLevelName == "fight", 300));
        Game.Frames(40);
        Assert.Equal(EnterMapModle.DETECT_PVE, MapDataManager.GetInstance().GetEnterMapModle());
        Assert.Equal(new[] { "b101(Clone)", "b201(Clone)" }, Game.Roots().Where(r => r.GetComponents<Building>().Length > 0).Select(r => r.name).OrderBy(n => n));
    }

    [Fact]
    public void Scratch()
    {
        var err = new StreamWriter("/tmp/map/err.txt") { AutoFlush = true };
        System.Console.SetError(err);
        StartInTown();
        ToMap();
        Messenger.AddListener<bool>("NOTIFY_PAUSE", b => err.WriteLine("PAUSE " + b + System.Environment.StackTrace));
        PlayerInput.Click(BossPoints()[0].transform.Find("CanClickArea").gameObject); Game.Frames(3);
        Click("UIMapCanvas/EnemyStrongholdPanelShort(Clone)/mAttactBtn");
        Game.Frames(20);
        File.WriteAllText("/tmp/map/dump4.txt", DumpAll());
        Click("SquadBridge/SquadCanvas/ShowNowSettingPnl/BtAttack");
        err.WriteLine("level " + Application.loadedLevelName);
        Game.Until(() => Application.loadedLevelName == "fight", 300);
        Game.Frames(40);
        err.WriteLine("attend " + string.Join(",", MapDataManager.GetInstance().GetAttendBattleHeroList()) + " state " + FightManager.GetInstance().GetFightManagerState());
        File.WriteAllText("/tmp/map/dump5.txt", DumpAll());
        var areas = Game.Roots().Where(r => r.activeInHierarchy && r.GetComponents<PlaceArmyArea>().Length > 0).ToArray();
        err.WriteLine("areas " + string.Join(",", areas.Select(a => a.name + a.transform.position)));
        foreach (var a in areas) a.AddComponent<BoxCollider>().size = new Vector3(4, 1, 4);
        PlayerInput.Click(areas[0]); Game.Frames(3);
        err.WriteLine("armies " + FightManager.GetInstance().GetMyArmys().Count(a => a.Value != null) + " state " + FightManager.GetInstance().GetFightManagerState());
        for (int i = 0; i < 4000 && !FightManager.GetInstance().IsGameOver(); i++) PlayerLoop.Frame();
        err.WriteLine("over " + FightManager.GetInstance().IsGameOver() + " t " + Time.time + " started " + FightSceneController.GetInstance().BattleIsStarted() + " remain " + FightSceneController.GetInstance().GetFightRemainTime() + " pause " + typeof(FightSceneController).GetField("bPauseForGuide", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(FightSceneController.GetInstance()) + " ts " + Time.timeScale + " dt " + Time.deltaTime);
        foreach (var a in FightManager.GetInstance().GetMyArmys().Values) if (a != null) err.WriteLine("army hero " + (a.GetHero() ? a.GetHero().transform.position.ToString() : "none"));
        Game.Frames(100);
        File.WriteAllText("/tmp/map/dump6.txt", DumpAll() + Application.loadedLevelName + " " + FightManager.GetInstance()?.GetFightManagerState());
    }
}
