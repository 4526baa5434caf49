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
                new Thread(() => Program.Serve("gate", client, handlers)) { IsBackground = true }.Start();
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


    static GameObject[] BossPoints() => Game.Find("MapRoot/MapPlane/Map").transform.Cast<Transform>()
        .Where(t => t.name == "Map_BossPoint(Clone)" && t.gameObject.activeInHierarchy).Select(t => t.gameObject).ToArray();

    // The town's map button opens the world map with the points the server sent, each drawn only if its cloud is open
    // (boss point 2003 lies under cloud 2, still closed); tapping a point opens its panel with the map's name;
    // exploring cloud 2 costs its gold and brings the points under it.
    [Fact]
    public void WorldMapExplore_ShowsThePointsOfOpenedCloudsAndOpensAnotherForGold()
    {
        StartInTown();
        ToMap();
        GameObject[] points = BossPoints();
        Assert.Equal(new[] { "Prince Edric", "Lady Mara" }, points.Select(p => p.transform.Find("Name").GetComponent<Text>().text));
        Assert.NotNull(Game.Find("MapRoot/MapPlane/Map/Map_ResPointUnderCloud(Clone)"));   // cloud 2's mine, under its cloud
        PlayerInput.Click(points[1].transform.Find("CanClickArea").gameObject);
        Game.Frames(3);
        Assert.Equal("Goblin Camp 2", Game.Find("UIMapCanvas/EnemyStrongholdPanelShort(Clone)/mName").GetComponent<Text>().text);
        uint gold = world.player.money[1];
        Click("MapRoot/2/Button");
        Assert.Equal("1000", Game.Find("MapRoot/UIMapCanvasTransform/ExplorePanel(Clone)/TextCost").GetComponent<Text>().text);
        Click("MapRoot/UIMapCanvasTransform/ExplorePanel(Clone)/BtnOk");
        Game.Frames(10);
        Assert.Null(Game.Find("MapRoot/2"));
        Assert.Equal(3, BossPoints().Length);
        Assert.Equal(gold - 1000, world.player.money[1]);
        Assert.Equal((int)gold - 1000, PlayerManager.GetInstance().GetMoney(SourceType.Gold));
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

    // The fight itself: both squad heroes are dropped on the deploy zone (a tap there, as the game traces it); the
    // troops find their way to the camp, set off the trap on the way and reach the castle, but the camp stands when
    // the round's time runs out: FightManager decides Fail, sends 10605 and the fail screen lists each hero's losses.
    [Fact]
    public void BattleFightPlay_TheDroppedSquadMarchesOnTheCampAndLosesOnTime()
    {
        StartInTown();
        ToMap();
        PlayerInput.Click(BossPoints()[0].transform.Find("CanClickArea").gameObject);
        Game.Frames(3);
        Click("UIMapCanvas/EnemyStrongholdPanelShort(Clone)/mAttactBtn");
        Game.Frames(20);
        Click("SquadBridge/SquadCanvas/ShowNowSettingPnl/BtAttack");
        Assert.True(Game.Until(() => Application.loadedLevelName == "fight", 300));
        Game.Frames(40);
        GameObject zone = Game.Roots().First(r => r.activeInHierarchy && r.GetComponents<PlaceArmyArea>().Length > 0);
        PlayerInput.Click(zone);
        Game.Frames(3);
        Click("UIFight/herosContainer/ArmyButton2");
        PlayerInput.Click(zone);
        Game.Frames(3);
        Assert.Equal(2, FightManager.GetInstance().GetMyArmys().Count(a => a.Value != null));
        for (int i = 0; i < 5000 && !FightManager.GetInstance().IsGameOver(); i++) PlayerLoop.Frame();
        Assert.Equal(EFightResult.Fail, FightManager.GetInstance().GetFightResult());
        GameObject trap = Game.Find("trap(Clone)");
        Assert.True(trap == null || trap.GetComponent<Attackable>().GetHp() == 0);                     // set off on the way
        Assert.True(Vector3.Distance(FightManager.GetInstance().GetMyArmys()[0].GetHero().transform.position, Game.Find("b101(Clone)").transform.position) < 10);
        Assert.True(Game.Until(() => Game.Find("UIFight/FailedCanves/FightDeaths") != null, 100));
        Assert.Equal(new[] { "hero_1", "hero_2" }, Game.Find("UIFight/FailedCanves/FightDeaths/ArmyInjureContainer").transform.Cast<Transform>()
            .Select(t => t.Find("HeroIcon").GetComponent<Image>().overrideSprite.name));
        Assert.Contains(world.map_boss_points, b => b.boss_id == 2001);   // a lost point stays on the map
    }

    // Another player's castle on the map: its panel's re-roll sends 10606 and the point shows the opponent the server
    // brought; with no opponent left to bring the re-roll fails and the point keeps the last one.
    [Fact]
    public void MapPvpReroll_BringsTheNextOpponentsUntilNoneIsLeft()
    {
        StartInTown();
        ToMap();
        string Shown() => Game.Find("MapRoot/MapPlane/Map/Map_PVPPoint(Clone)/PlayerName").GetComponent<Text>().text
            + " " + Game.Find("MapRoot/MapPlane/Map/Map_PVPPoint(Clone)/PlayerLevel").GetComponent<Text>().text;
        Assert.Equal("Baron Hugo Lv.4", Shown());
        foreach (string expected in new[] { "Countess Ilse Lv.5", "Sir Oswin Lv.3", "Sir Oswin Lv.3" })
        {
            Click("MapRoot/MapPlane/Map/Map_PVPPoint(Clone)/CanClickArea");
            Assert.Equal(Shown().Split(" Lv.")[0], Game.Find("UIMapCanvas/EnemyStrongholdPanelSimple(Clone)/mName").GetComponent<Text>().text);
            Click("UIMapCanvas/EnemyStrongholdPanelSimple(Clone)/mChangeBtn");
            Game.Frames(10);
            Assert.Equal(expected, Shown());
        }
        Assert.Equal(2, world.map_pvp_changes);
    }

    // Scouting another player's castle: 10602 brings its owner's buildings and the fight scene opens in scout mode on
    // that layout (Baron Hugo: a castle and a tower).
    [Fact]
    public void MapPvpScout_ShowsTheOwnersBuildings()
    {
        StartInTown();
        ToMap();
        Click("MapRoot/MapPlane/Map/Map_PVPPoint(Clone)/CanClickArea");
        Click("UIMapCanvas/EnemyStrongholdPanelSimple(Clone)/mScoutBtn");
        Assert.True(Game.Until(() => Application.loadedLevelName == "fight", 300));
        Game.Frames(40);
        Assert.Equal(EnterMapModle.DETECT_PVP, MapDataManager.GetInstance().GetEnterMapModle());
        Assert.Equal(new[] { "b101(Clone)", "b201(Clone)" }, Game.Roots().Where(r => r.GetComponents<Building>().Length > 0).Select(r => r.name).OrderBy(n => n));
    }
}
