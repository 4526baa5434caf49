using System.Linq;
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
    static World world => TestTown.World;

    static void StartInTown() => TestTown.Start("map-tests", w => w.guide_chapters.Add((uint)GuideGroupEnum.FirstFight));   // past the tutorial fight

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
    // enemy camp from the point's map file (mapid 1000000 -> guanka_1: a castle b101, two towers b201 and a trap); the
    // scout's attack button attacks the point from there.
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
        Click("UIFight/ScoutAttack");
        Assert.True(Game.Until(() => MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVE && Game.Find("UIFight/herosContainer/ArmyButton1") != null, 300));
    }

    // Attacking a boss point: the squad screen opens, its attack button sends 10604; the server takes the level's
    // gold (character table) and sends the squad; the fight scene opens in ATTACK_PVE with a button per squad hero and
    // FightManager waiting for the troops to be placed (the scout's Back and Attack not there).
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
        Assert.False(Game.Find("UIFight/ScoutBack").activeSelf || Game.Find("UIFight/ScoutAttack").activeSelf);
    }

    // The fight itself: both squad heroes are dropped on the deploy zone (a tap there, as the game traces it); the
    // troops find their way to the camp, set off the trap on the way and reach the castle; FightManager decides the
    // end, sends 10605, and the server follows it: a won point leaves the map, a lost one stays.
    [Fact]
    public void BattleFightPlay_TheDroppedSquadMarchesOnTheCampAndTheServerFollowsTheEnd()
    {
        StartInTown();
        FightJobTests.ToFight(0);
        GameObject zone = Game.Roots().First(r => r.activeInHierarchy && r.GetComponents<PlaceArmyArea>().Length > 0);
        PlayerInput.Click(zone);
        Game.Frames(3);
        Click("UIFight/herosContainer/ArmyButton2");
        PlayerInput.Click(zone);
        Game.Frames(3);
        Assert.Equal(2, FightManager.GetInstance().GetMyArmys().Count(a => a.Value != null));
        for (int i = 0; i < 5000 && !FightManager.GetInstance().IsGameOver(); i++) PlayerLoop.Frame();
        EFightResult result = FightManager.GetInstance().GetFightResult();
        Assert.NotEqual(EFightResult.NONE, result);
        GameObject trap = Game.Find("trap(Clone)");
        Assert.True(trap == null || trap.GetComponent<Attackable>().GetHp() == 0);                     // set off on the way
        Assert.True(Game.Until(() => world.map_boss_points.Any(b => b.boss_id == 2001) != (result == EFightResult.Succese), 200));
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

    // A won castle (10605) takes the next opponent of the pool, pushed to the game (20650) and shown on the map; with
    // no opponent left the won castle becomes the player's own point.
    [Fact]
    public void MapPvpWin_TheWonCastleTakesTheNextOpponentUntilNoneIsLeft()
    {
        StartInTown();
        void Win() => TestTown.Ask<msg_g2c_map_fight_result>(TestTown.Server, 10605, new msg_c2g_map_fight_result { boss_id = 2004 });
        Win();
        ToMap();
        Assert.Equal("Countess Ilse", Game.Find("MapRoot/MapPlane/Map/Map_PVPPoint(Clone)/PlayerName").GetComponent<Text>().text);
        for (int i = 0; i < 2; i++) { Win(); Game.Frames(5); }
        Assert.Null(Game.Find("MapRoot/MapPlane/Map/Map_PVPPoint(Clone)"));
        Assert.NotNull(Game.Find("MapRoot/MapPlane/Map/Map_MyPoint(Clone)"));
    }

    // The attack cooldown a map fight leaves (castle level 3 on: cd_tm of 10605, from the soldiers Baron Hugo's tower
    // killed) shows on a point's panel; its attack offers to clear it for the diamonds of its seconds left (11503; the
    // diamond table asks one for up to three minutes); with none left the clearing is refused.
    [Fact]
    public void MapAttackCooldown_IsClearedForTheDiamondsOfItsSecondsLeft()
    {
        FightACastleForTheCooldown();
        PlayerInput.Click(BossPoints()[0].transform.Find("CanClickArea").gameObject);
        Game.Frames(3);
        Assert.NotEqual("Attack", Game.Find("UIMapCanvas/EnemyStrongholdPanelShort(Clone)/AttackText").GetComponent<Text>().text);
        uint diamonds = world.player.money[0];
        Click("UIMapCanvas/EnemyStrongholdPanelShort(Clone)/mAttactBtn");
        Click("MessageBoxSelectAddIconCanvas(Clone)/OkBtn");
        Assert.True(Game.Until(() => world.map_attack_cd_end_ms == 0, 100));
        Assert.Equal(1u, diamonds - world.player.money[0]);
        Assert.Equal(1u, TestTown.Ask<msg_g2c_clear_com_attack_cd_tm>(TestTown.Server, 11503, new msg_c2g_clear_com_attack_cd_tm()).result);
    }

    // The scout's attack in that cooldown offers its clearing as the point's Attack does and starts no fight (the
    // server refuses 10604 then); once cleared it attacks.
    [Fact]
    public void MapScoutAttack_InTheCooldownOffersItsClearingFirst()
    {
        FightACastleForTheCooldown();
        PlayerInput.Click(BossPoints()[0].transform.Find("CanClickArea").gameObject);
        Game.Frames(3);
        Click("UIMapCanvas/EnemyStrongholdPanelShort(Clone)/mScoutBtn");
        Assert.True(Game.Until(() => Application.loadedLevelName == "fight", 300));
        Game.Frames(40);
        Click("UIFight/ScoutAttack");
        Game.Frames(20);
        Assert.Equal(EnterMapModle.DETECT_PVE, MapDataManager.GetInstance().GetEnterMapModle());
        Assert.Equal(msg_g2c_map_attack.status.err_in_cd_tm, TestTown.Ask<msg_g2c_map_attack>(TestTown.Server, 10604, new msg_c2g_map_attack { boss_id = 2001 }).result);
        Click("MessageBoxSelectAddIconCanvas(Clone)/OkBtn");
        Assert.True(Game.Until(() => world.map_attack_cd_end_ms == 0, 100));
        Click("UIFight/ScoutAttack");
        Assert.True(Game.Until(() => MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVE && Game.Find("UIFight/herosContainer/ArmyButton1") != null, 300));
    }

    // A fight on Baron Hugo's castle with the castle at level 3, fought to its end, then back on the map.
    static void FightACastleForTheCooldown()
    {
        TestTown.Start("map-tests", w => { w.guide_chapters.Add((uint)GuideGroupEnum.FirstFight); w.buildings.Single(b => b.data_id == 10101).data_id = 10103; w.player.money[0] = 20000; });
        ToMap();
        Click("MapRoot/MapPlane/Map/Map_PVPPoint(Clone)/CanClickArea");
        Click("UIMapCanvas/EnemyStrongholdPanelSimple(Clone)/mAttactBtn");
        Game.Frames(20);
        Click("SquadBridge/SquadCanvas/ShowNowSettingPnl/BtAttack");
        Assert.True(Game.Until(() => Application.loadedLevelName == "fight", 300));
        Game.Frames(40);
        FightJobTests.PlaceAll();
        for (int i = 0; i < 5000 && !FightManager.GetInstance().IsGameOver(); i++) PlayerLoop.Frame();
        Assert.True(Game.Until(() => world.map_attack_cd_end_ms > world.NowMs, 200));
        Assert.True(world.heroes.herosArray.Any(h => h.soldiercount < 10));                              // soldiers fell
        string back = FightManager.GetInstance().GetFightResult() == EFightResult.Succese ? "UIFight/SuccessCanves/ReturnBtn" : "UIFight/FailedCanves/ReturnBtn";
        Assert.True(Game.Until(() => Game.Find(back) != null, 200));
        Click(back);
        Assert.True(Game.Until(() => Application.loadedLevelName == "map", 400));
        Game.Frames(20);
    }

    // Scouting another player's castle: 10602 brings its owner's buildings and the fight scene opens in scout mode on
    // that layout (Baron Hugo: a castle and a tower); the scout's back button returns to the map.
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
        Click("UIFight/ScoutBack");
        Assert.True(Game.Until(() => Application.loadedLevelName == "map", 300));
    }

    // The map's log button lists the logs the server pushed (two raids on the home, the later one first).
    static Transform[] OpenLogs()
    {
        if (Application.loadedLevelName != "map") ToMap();
        Assert.True(Game.Until(() => MapDataManager.GetInstance().GetMapLogs().Count == 2, 200));
        if (!Game.Find("UIMapCanvas/LogPanel").activeSelf) Click("UIMapCanvas/BtLog");
        return Game.Find("UIMapCanvas/LogPanel/MapLogContainer").transform.Cast<Transform>().ToArray();
    }

    // A raid on the player's home (pushed by the server after the map is looked over) takes a tenth of each resource;
    // its log shows the raider and the losses, and its replay (10631) rebuilds the home and plays
    // the raider's recorded commands: his hero lands on the home's deploy zone; Back returns to the map.
    // After a new login the server's kept logs reach the new MapDataManager: the log lists them again.
    [Fact]
    public void MapLogReplay_TheRaidOnTheHomeIsLoggedAndReplayed()
    {
        StartInTown();
        Assert.Equal(new[] { "Defended", "Raided" }, OpenLogs().Select(l => l.Find("LogName").GetComponent<Text>().text));
        Assert.Equal(18000u, world.player.money[1]);
        PlayerInput.Click(OpenLogs()[1].gameObject);
        Game.Frames(3);
        Assert.Equal("Baron Hugo", Game.Find("UIMapCanvas/LogPanel/mPvpPointFaildPanel/mNameText").GetComponent<Text>().text);
        Assert.Equal("2000", Game.Find("UIMapCanvas/LogPanel/mPvpPointFaildPanel/Res0/Num").GetComponent<Text>().text);
        Click("UIMapCanvas/LogPanel/mPvpPointFaildPanel/mReplayBtn");
        Assert.True(Game.Until(() => Application.loadedLevelName == "fight", 300));
        Assert.True(Game.Until(() => FightManager.GetInstance().GetMyArmys().Count == 1, 100));
        Assert.Equal(EnterMapModle.FIGHT_VIDEO_REPLAY, MapDataManager.GetInstance().GetEnterMapModle());
        Assert.Contains(Game.Roots(), r => r.name == "b101(Clone)");
        Assert.Equal(10010001, FightManager.GetInstance().GetArmyDatas()[0].hero.heroID);
        Assert.True(Game.Until(() => !Game.Roots().Any(r => r.name == "b602(Clone)"), 800));   // the building the raid destroyed falls
        Click("VideoReplay/BackButton");
        Assert.True(Game.Until(() => Application.loadedLevelName == "map", 300));
        var kept = world.map_logs;
        TestTown.Start("map-tests", w => { w.guide_chapters.Add((uint)GuideGroupEnum.FirstFight); w.map_raids.Clear(); w.map_logs.AddRange(kept); });
        Assert.Equal(new[] { "Defended", "Raided" }, OpenLogs().Select(l => l.Find("LogName").GetComponent<Text>().text));
    }

    // Revenge from the raid's log (10634): none left, one is bought for diamonds (10636); the fight scene opens on the
    // raider's castle with the squad the server sends; the revenge is spent, the count shown follows the server's, and
    // asking again is refused (have_fight).
    [Fact]
    public void MapLogRevenge_AttacksTheRaidersCastleOnce()
    {
        StartInTown();
        PlayerInput.Click(OpenLogs()[1].gameObject);
        Game.Frames(3);
        Assert.Equal("Revenges left: 0", Game.Find("UIMapCanvas/LogPanel/mVengeanceNum").GetComponent<Text>().text);
        Click("UIMapCanvas/LogPanel/mAddNum");
        Click("MessageBoxSelectAddIconCanvas(Clone)/OkBtn");
        Game.Frames(10);
        Assert.Equal("Revenges left: 1", Game.Find("UIMapCanvas/LogPanel/mVengeanceNum").GetComponent<Text>().text);
        Click("UIMapCanvas/LogPanel/mPvpPointFaildPanel/mFCBtn");
        Assert.True(Game.Until(() => Application.loadedLevelName == "fight", 300));
        Game.Frames(40);
        Assert.Equal(EnterMapModle.FIGHT_BACK_PVP, MapDataManager.GetInstance().GetEnterMapModle());
        Assert.Equal(new[] { "b101(Clone)", "b201(Clone)" }, Game.Roots().Where(r => r.GetComponents<Building>().Length > 0).Select(r => r.name).OrderBy(n => n));
        Assert.Equal(0u, world.map_fight_back_left);
        Assert.Equal(0, MapDataManager.GetInstance().GetFightBackNum());
        var again = TestTown.Ask<msg_g2c_map_log_fight_back>(TestTown.Server, 10634, new msg_c2g_map_log_fight_back { log_id = 1 });
        Assert.Equal(msg_g2c_map_log_fight_back.status.have_fight, again.result);
    }

    // The castle's test attack (home-defense): its button opens the squad, whose attack opens the fight scene in
    // ATTACK_SELF on the player's own buildings with their deploy zone, at no cost.
    [Fact]
    public void HomeTestAttack_FightsOnThePlayersOwnBuildings()
    {
        TestTown.Start("map-tests", w => { w.guide_chapters.Add((uint)GuideGroupEnum.FirstFight); w.map_raids.Clear(); });
        uint gold = world.player.money[1];
        FightJobTests.ToHomeFight();
        Assert.Equal(EnterMapModle.ATTACK_SELF, MapDataManager.GetInstance().GetEnterMapModle());
        Assert.Contains(Game.Roots(), r => r.name == "b101(Clone)" && r.GetComponents<Building>().Length > 0);
        Assert.Contains(Game.Roots(), r => r.activeInHierarchy && r.GetComponents<PlaceArmyArea>().Length > 0);   // the home's barracks
        Assert.Equal(gold, world.player.money[1]);
    }

    // The map's forces button: the princes of the prince table ranked by force, the first three as icons, the rest in the
    // list, the player's realm (row 9999) giving his rank; with no box to take the reward list stays shut; the power
    // ranking lists them all with no lobby left, the realm's row without lobby and friendship.
    [Fact]
    public void ForcesRanking_RanksThePrincesAndThePlayersRealmByForce()
    {
        StartInTown();
        ToMap();
        Click("UIMapCanvas/BtForces");
        Transform panel = Game.Find("UIMapCanvas/ClanForcesPanel").transform;
        Assert.Equal(new[] { "prince_3", "prince_self", "prince_1" }, new[] { "mFirstIcon", "mSenIcon", "mThrIcon" }.Select(n => panel.Find(n).GetComponent<Common.Tools.AtlasImage>().spriteName));
        Assert.Equal("Lady Mara", panel.Find("mGrid/ClanItem(Clone)/mName").GetComponent<Text>().text);
        Assert.Equal("My rank: 2", panel.Find("mMyRankText").GetComponent<Text>().text);
        Click("UIMapCanvas/ClanForcesPanel/mGetRewardBtn");
        Assert.False(panel.Find("mGetRewardPanel").gameObject.activeSelf);
        Click("UIMapCanvas/ClanForcesPanel/mRankOfPowerBtn");
        Transform[] rows = panel.Find("mRankOfPowerPanel/mGrid").transform.Cast<Transform>().ToArray();
        Assert.Equal(new[] { "Prince Edric", "Lady Mara", "Duke Corvin", "My Realm" }, rows.Select(r => r.Find("mNameText").GetComponent<Text>().text));
        Assert.Equal(new[] { "Hostile", "---" }, new[] { rows[2], rows[3] }.Select(r => r.Find("mRelationShipText").GetComponent<Text>().text));
        Assert.False(rows[3].Find("mLobbyBtn").gameObject.activeSelf);
        Assert.Equal("Lobbies left: 0", panel.Find("mRankOfPowerPanel/mNum").GetComponent<Text>().text);
    }
}
