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
    // and opens the town.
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
    // enemy camp from the point's map file (mapid 1000000 -> guanka_1: a castle b101, two towers b201 and a trap).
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
        Assert.Equal(new[] { "b101(Clone)", "b201(Clone)", "b201(Clone)", "trap(Clone)" }, Game.Roots().Where(r => r.GetComponents<Building>().Length > 0).Select(r => r.name).OrderBy(n => n));
    }

    // Attacking a boss point: the squad screen opens, its attack button sends 10604; the server takes the level's
    // gold (character table) and sends the squad; the fight scene opens in ATTACK_PVE with a button per squad hero and
    // FightManager waiting for the troops to be placed.
    [Fact]
    public void MapPveAttack_PaysTheGoldAndOpensTheFightWithTheSquadsHeroes()
    {
        StartInTown();
        uint gold = world.player.money[1];
        ToMap();
        PlayerInput.Click(BossPoints()[0].transform.Find("CanClickArea").gameObject);
        Game.Frames(3);
        Click("UIMapCanvas/EnemyStrongholdPanelShort(Clone)/mAttactBtn");
        Game.Frames(20);
        Assert.Equal("30", Game.Find("SquadBridge/SquadCanvas/ShowNowSettingPnl/txtSpendNum").GetComponent<Text>().text);
        Click("SquadBridge/SquadCanvas/ShowNowSettingPnl/BtAttack");
        Assert.True(Game.Until(() => Application.loadedLevelName == "fight", 300));
        Game.Frames(40);
        Assert.Equal(gold - 30, world.player.money[1]);
        Assert.Equal(EnterMapModle.ATTACK_PVE, MapDataManager.GetInstance().GetEnterMapModle());
        Assert.Equal(new[] { "hero_1", "hero_2" }, new[] { "ArmyButton1", "ArmyButton2" }
            .Select(b => Game.Find("UIFight/herosContainer/" + b + "/ImageHeroIcon").GetComponent<Image>().overrideSprite.name));
        Assert.Equal(FightManagerState.PLACE_ARMY, FightManager.GetInstance().GetFightManagerState());
    }

    [Fact]
    public void Scratch()
    {
        var err = new StreamWriter("/tmp/map/err-" + System.Environment.ProcessId + ".txt") { AutoFlush = true };
        System.Console.SetError(err);
        StartInTown();
        ToMap();
        PlayerInput.Click(BossPoints()[0].transform.Find("CanClickArea").gameObject); Game.Frames(3);
        Click("UIMapCanvas/EnemyStrongholdPanelShort(Clone)/mAttactBtn");
        Game.Frames(20);
        Click("SquadBridge/SquadCanvas/ShowNowSettingPnl/BtAttack");
        Game.Until(() => Application.loadedLevelName == "fight", 300);
        Game.Frames(40);
        var areas = Game.Roots().Where(r => r.activeInHierarchy && r.GetComponents<PlaceArmyArea>().Length > 0).ToArray();
        err.WriteLine("areas " + string.Join(",", areas.Select(a => a.name + a.transform.position)));
        var scr = Camera.main.WorldToScreenPoint(areas[0].transform.position); var ray = Camera.main.ScreenPointToRay(scr);
        err.WriteLine("cam " + Camera.main.transform.position + " scr " + scr + " ray " + ray.origin + ray.direction + " hits " + string.Join(",", Physics.RaycastAll(ray).Select(h => h.collider.name + h.point)) + " overUI " + Util.IsPointerOverUIObject(scr) + " state " + FightManager.GetInstance().GetFightManagerState() + " white " + UserGuideWhiteList.IfCanTouchLand + " cols " + string.Join(",", areas[0].GetComponents<Collider>().Select(c => c.GetType().Name + c.enabled + c.bounds)) + " scale " + areas[0].transform.localScale);
        PlayerInput.Click(areas[0]); Game.Frames(3);
        Click("UIFight/herosContainer/ArmyButton2");
        PlayerInput.Click(areas[0]); Game.Frames(3);
        err.WriteLine("armies " + FightManager.GetInstance().GetMyArmys().Count(a => a.Value != null));
        for (int i = 0; i < 4000 && !FightManager.GetInstance().IsGameOver(); i++)
        {
            PlayerLoop.Frame();
            if (i % 200 == 0)
                foreach (var a in FightManager.GetInstance().GetMyArmys().Values) if (a != null) err.WriteLine("hero target " + a.GetHero().GetComponent<AttackController>().GetTarget() + " side " + a.GetHero().GetComponent<FightObject>().GetSide() + " q " + ((System.Collections.ICollection)typeof(FightManager).GetField("mPawnSearchEnemyInfos", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(FightManager.GetInstance())).Count + " comps " + string.Join(",", a.GetHero().GetComponents<Component>().Select(c => c.GetType().Name)));
            if (i % 200 == 0)
                err.WriteLine("t " + Time.time + " hp " + string.Join(",", Game.Roots().SelectMany(r => r.GetComponents<Attackable>()).Select(a => a.name + ":" + a.GetHp() + "@" + a.transform.position)));
        }
        err.WriteLine("over " + FightManager.GetInstance().IsGameOver() + " " + FightManager.GetInstance().GetFightResult());
        Game.Frames(100);
        File.WriteAllText("/tmp/map/dump6.txt", DumpAll() + Application.loadedLevelName);
    }
}
