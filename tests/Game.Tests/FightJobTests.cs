using Common.Base;
using System.Linq;
using UnityEngine;
using Xunit;

// A battle the player plays from the world map: the fight scene FightManager builds from the point's map file, the
// troops and the commander dropped with taps, frames run until the fight decides its end and reports it to the server.
[Collection("Game")]
public class FightJobTests
{
    internal static void Click(string path)
    {
        GameObject go = Game.Find(path);
        Assert.True(go != null, "not found: " + path);
        PlayerInput.Click(go);
        Game.Frames(3);
    }

    // From the town (or the map) to the fight on the map's nth boss point, the squad's heroes waiting to be placed.
    internal static void ToFight(int point)
    {
        if (Application.loadedLevelName != "map") Click("MainCanvas/MapButton");
        Assert.True(Game.Until(() => Application.loadedLevelName == "map", 400));
        Game.Frames(20);
        GameObject p = Game.Find("MapRoot/MapPlane/Map").transform.Cast<Transform>()
            .Where(t => t.name == "Map_BossPoint(Clone)" && t.gameObject.activeInHierarchy).ElementAt(point).gameObject;
        PlayerInput.Click(p.transform.Find("CanClickArea").gameObject);
        Game.Frames(3);
        Click("UIMapCanvas/EnemyStrongholdPanelShort(Clone)/mAttactBtn");
        Game.Frames(20);
        Click("SquadBridge/SquadCanvas/ShowNowSettingPnl/BtAttack");
        if (Game.Find("MessageBoxCanvas(Clone)") != null) Click("MessageBoxCanvas(Clone)/btnOK");   // a dead captain: attack anyway (211205)
        Assert.True(Game.Until(() => Application.loadedLevelName == "fight", 300));
        Game.Frames(40);
    }

    // The castle's test attack: its button opens the squad, whose attack opens the fight on the player's own buildings.
    // The castle is tapped once the town camera's opening move is over (its end clears a drag left from a last fight).
    internal static void ToHomeFight()
    {
        Game.Frames(60);
        PlayerInput.Click(Game.Find("b101(Clone)"));
        Game.Frames(3);
        Click("BuildingTipCanvas/ThreeButtonNormal/AttackSelf");
        Game.Frames(20);
        Click("SquadBridge/SquadCanvas/ShowNowSettingPnl/BtAttack");
        Assert.True(Game.Until(() => Application.loadedLevelName == "fight", 300));
        Game.Frames(40);
    }

    // Taps on the deploy zone drop the first hero, then (its button picked) the second, then the commander.
    internal static GameObject PlaceAll()
    {
        GameObject zone = Game.Roots().First(r => r.activeInHierarchy && r.GetComponents<PlaceArmyArea>().Length > 0);
        PlayerInput.Click(zone);
        Game.Frames(3);
        Click("UIFight/herosContainer/ArmyButton2");
        PlayerInput.Click(zone);
        Game.Frames(3);
        PlayerInput.Click(zone);
        Game.Frames(3);
        return zone;
    }

    // Goblin Camp 1: the squad and the commander are dropped, the commander's skill (Fire Breath, a rush) is dragged
    // onto the castle: he rushes there burning it; the troops pull the castle down while its towers stand:
    // FightManager decides the win, sends it in 10605, the server gives the map's gold and takes the point off the
    // map, and the win screen's panel shows.
    [Fact]
    public void BattleFightPlay_TheSquadPullsDownTheCastleAndWins()
    {
        TestTown.Start("fight-tests", w => { w.guide_chapters.Add((uint)GuideGroupEnum.FirstFight); w.buildings.First(b => b.data_id / 100 == 101).data_id = 10103; });   // the captain's slot opens at castle Lv.3
        ToFight(0);
        uint gold = TestTown.World.player.money[1];
        PlaceAll();
        FightManager fm = FightManager.GetInstance();
        Assert.Equal(3, fm.GetArmyDatas().Count(a => a.isHavePlaced));
        for (int i = 0; i < 80; i++) PlayerLoop.Frame();                    // the skill's start cool-down
        GameObject commander = fm.GetMyArmys()[2].GetHero();
        GameObject castle = Game.Find("b101(Clone)");
        GameObject image = commander.transform.Find("CaptainSkillImage(Clone)").gameObject;
        Vector2 from = Camera.main.WorldToScreenPoint(image.transform.position), to = Camera.main.WorldToScreenPoint(castle.transform.position);
        PlayerInput.Drag(image, to.x - from.x, to.y - from.y);
        for (int i = 0; i < 15; i++) PlayerLoop.Frame();
        Assert.True(Vector3.Distance(commander.transform.position, castle.transform.position) < 1050);  // his rush (840 a frame) burnt it
        Assert.InRange(castle.GetComponent<Attackable>().GetHp(), 800, 950);
        Assert.True(fm.GetMyArmys()[0].GetHero().transform.position.z > 3500);                         // the troops still far
        for (int i = 0; i < 3000 && !fm.IsGameOver(); i++) PlayerLoop.Frame();
        Assert.Equal(EFightResult.Succese, fm.GetFightResult());
        Assert.Equal(2, Game.Roots().Count(r => r.name == "b201(Clone)"));    // the towers still stand
        Assert.True(Game.Until(() => Game.Find("UIFight/SuccessCanves/ReturnBtn") != null, 100));   // the win screen's panel
        Assert.Equal((true, false), (Game.Find("UIFight/SuccessCanves").activeSelf, Game.Find("UIFight/FailedCanves").activeSelf));   // and no lost one
        Assert.True(Game.Until(() => TestTown.World.player.money[1] == gold + 100, 100));
        Assert.DoesNotContain(TestTown.World.map_boss_points.ToArray(), b => b.boss_id == 2001);
    }

    // The win screen lists the point's rewards; the squad's heroes keep their levels (1) after the fight; a won point
    // changes on the map through the server's push (20650): back from the win screen Goblin Camp 1 is the player's own
    // point, and a second attack on it is refused. The captain, dead (no relive stone), stays out of the fight and dead.
    [Fact]
    public void BattleFightPlay_TheWonPointTurnsThePlayersAndTheHeroesKeepTheirLevels()
    {
        TestTown.Start("fight-tests", w => { w.guide_chapters.Add((uint)GuideGroupEnum.FirstFight); w.buildings.First(b => b.data_id / 100 == 101).data_id = 10103; w.captains.captain_array[0].recover_tm = w.NowMs; });
        ToFight(0);
        PlaceAll();
        Assert.Equal(2, FightManager.GetInstance().GetArmyDatas().Count(a => a.isHavePlaced));
        Assert.DoesNotContain(Game.Roots(), r => r.name == "m3001(Clone)");
        for (int i = 0; i < 3000 && !FightManager.GetInstance().IsGameOver(); i++) PlayerLoop.Frame();
        Assert.Equal(EFightResult.Succese, FightManager.GetInstance().GetFightResult());
        Assert.True(Game.Until(() => Game.Find("UIFight/SuccessCanves/ReturnBtn") != null, 100));
        Assert.Equal("Gold 100\nHero EXP Potion 1\n", Game.Find("UIFight/SuccessCanves/RewardText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(new[] { 1, 1 }, new[] { 1, 2 }.Select(id => ArmyHeroManager.GetInstance().GetAHeroFromList(id).level));
        Click("UIFight/SuccessCanves/ReturnBtn");
        Assert.True(Game.Until(() => Application.loadedLevelName == "map", 400));
        Game.Frames(20);
        Assert.NotNull(Game.Find("MapRoot/MapPlane/Map/Map_MyPoint(Clone)"));
        Assert.Single(Game.Find("MapRoot/MapPlane/Map").transform.Cast<Transform>(), t => t.name == "Map_BossPoint(Clone)");
        var again = TestTown.Ask<NetProto.msg_g2c_map_attack>(TestTown.Server, 10604, new NetProto.msg_c2g_map_attack { boss_id = 2001 });
        Assert.Equal(NetProto.msg_g2c_map_attack.status.err_not_find, again.result);
        Assert.NotEqual(0ul, TestTown.World.captains.captain_array[0].recover_tm);
    }

    // Goblin Camp 2: Sir Aldric's squad alone (melee) walks to the Spike Trap before the castle, strikes it from where
    // its path ends (the trap's reach), then pulls down the castle and wins.
    [Fact]
    public void BattleFightPlay_AMeleeSquadDestroysATrap()
    {
        TestTown.Start("fight-tests", w => w.guide_chapters.Add((uint)GuideGroupEnum.FirstFight));
        ToFight(1);
        GameObject trap = BuildingManager.GetInstance().GetPitfallAndTotem().Values.Single();
        PlayerInput.Click(Game.Roots().First(r => r.activeInHierarchy && r.GetComponents<PlaceArmyArea>().Length > 0));
        for (int i = 0; i < 6000 && !FightManager.GetInstance().IsGameOver(); i++) PlayerLoop.Frame();
        Assert.False(trap);
        Assert.Equal(EFightResult.Succese, FightManager.GetInstance().GetFightResult());
    }

    // The Storm Queen leads: her Thunder (a circle skill) dragged onto the left tower sends her there, the bolt strikes
    // it (100 of its 1000); at once a second drag is refused (cool-down), after it her bolt strikes the right tower.
    [Fact]
    public void BattleFightPlay_TheCommandersThunderStrikesWhereItIsDropped()
    {
        TestTown.Start("fight-tests", w => { w.guide_chapters.Add((uint)GuideGroupEnum.FirstFight); w.captains.captain_array[0].dataid = 201; w.buildings.First(b => b.data_id / 100 == 101).data_id = 10103; });
        ToFight(0);
        PlaceAll();
        for (int i = 0; i < 80; i++) PlayerLoop.Frame();
        GameObject queen = FightManager.GetInstance().GetMyArmys()[2].GetHero();
        GameObject[] towers = Game.Roots().Where(r => r.name == "b201(Clone)").OrderBy(t => t.transform.position.x).ToArray();
        void Cast(GameObject at)
        {
            GameObject image = queen.transform.Find("CaptainSkillImage(Clone)").gameObject;
            Vector2 from = Camera.main.WorldToScreenPoint(image.transform.position), to = Camera.main.WorldToScreenPoint(at.transform.position);
            PlayerInput.Drag(image, to.x - from.x, to.y - from.y);
            for (int i = 0; i < 20; i++) PlayerLoop.Frame();
        }
        Cast(towers[0]);
        Assert.True(Vector3.Distance(queen.transform.position, towers[0].transform.position) < 1400);
        Assert.Equal(900, towers[0].GetComponent<Attackable>().GetHp());
        Assert.False(CommanderSkillManager.GetInstance().CurrentSkillEnable());
        Vector3 stays = queen.transform.position;
        Cast(towers[1]);                                                        // cooling down: refused
        Assert.True(Vector3.Distance(queen.transform.position, stays) < 1400);
        Assert.Equal(1000, towers[1].GetComponent<Attackable>().GetHp());
        Assert.True(Game.Until(() => CommanderSkillManager.GetInstance().CurrentSkillEnable(), 250));  // 10 s
        Cast(towers[1]);
        Assert.Equal(900, towers[1].GetComponent<Attackable>().GetHp());
    }
}
