using System.Collections.Generic;
using System.Linq;
using System.IO;
using Common.Base;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class BattleRulesTests
{
    [Fact]
    public void DamageFollowsTheTypeAndOnlyPawnAttacksCanBeDodged()
    {
        float factor = GlobalConfig.GetInstance().DamageCalculateFactor;
        GlobalConfig.GetInstance().DamageCalculateFactor = 0.01f;
        var defender = new DamageData { guard = 50, dodgeInterval = 2 };
        var sword = new DamageData { baseDamage = 100, Type = DamageType.Physical, DamageDetailType = DamageDetailType.PAWN };
        var spell = new DamageData { baseDamage = 100, Type = DamageType.Magic, DamageDetailType = DamageDetailType.TREASURE_SKILL };

        // armour 50 takes a third off a physical hit: 100 / (50 * 0.01 + 1); magic ignores armour
        Assert.Equal(67, defender.GetDamage(sword, WorldObjectType.Pawn));
        Assert.Equal(0, defender.GetDamage(sword, WorldObjectType.Pawn));      // every 2nd pawn hit is dodged
        Assert.Equal(100, defender.GetDamage(spell, WorldObjectType.Pawn));
        Assert.Equal(100, defender.GetDamage(spell, WorldObjectType.Pawn));    // skills are never dodged
        GlobalConfig.GetInstance().DamageCalculateFactor = factor;
    }

    [Fact]
    public void AnImpactEndsAfterItsTimeButATalentImpactStays()
    {
        PlayerLoop.PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json");
        PlayerLoop.DataFolder = Path.Combine(Game.RepoRoot(), "src", "Resources");
        PlayerPrefs.SetString("language", ELanguage.ENGLISH.ToString());
        var burn = new ImpactData();
        burn.InitById(1001, 3);                                 // impacts 1001: 10 + 1 per level, for 1000 ms
        Assert.Equal(ImpactType.HpMax, burn.type);
        Assert.Equal(13f, burn.GetOpValue());
        var talent = new ImpactData { IsPassiveImpact = true };
        talent.InitById(1001, 1);

        var pawn = new GameObject("BattleRulesTests.impacted");
        var gifted = new GameObject("BattleRulesTests.talented");
        pawn.AddComponent<ImpactControllerManager>().AddImpact(burn, true);
        gifted.AddComponent<ImpactControllerManager>().AddImpact(talent);
        for (int i = 0; i < 10; i++) PlayerLoop.Frame();     // 500 ms
        Assert.True(pawn.GetComponent<ImpactController>());
        for (int i = 0; i < 12; i++) PlayerLoop.Frame();     // 1100 ms
        Assert.False(pawn.GetComponent<ImpactController>());
        Assert.True(gifted.GetComponent<ImpactController>());
        Object.DestroyImmediate(pawn);
        Object.DestroyImmediate(gifted);
    }

    [Fact]
    public void TargetSearchKeepsTheNearestWhateverItIs()
    {
        var targets = new AttackTargets();
        var far = new GameObject("BattleRulesTests.far");
        var near = new GameObject("BattleRulesTests.near");
        targets.AddBuilding(far, 300f);
        targets.AddSoldier(near, 120f);
        targets.AddHero(far, 200f);
        Assert.Same(near, targets.NearestObject);
        targets.ClearTargets();
        targets.AddHero(far, 200f);
        Assert.Same(far, targets.NearestObject);
        Object.DestroyImmediate(far);
        Object.DestroyImmediate(near);
    }

    [Fact]
    public void GridIndicesMapWorldPositionsToCellsOfThePlane()
    {
        int[] sizes = UseGridSizes(20, 10, 1);
        var plane = new GameObject("BattleRulesTests.plane").AddComponent<GridPlane>();
        plane.transform.position = new Vector3(50, 0, 50);
        plane.transform.localScale = new Vector3(10, 1, 10);   // 100 x 100, corner at the origin
        plane.InitGridPlane();

        Assert.Equal(5, GridPlane.GetXGridCountForBuilding());
        Assert.Equal(10, GridPlane.GetZGridCountForPath());
        GridIndex cell = GridPlane.GetPathGridIndex(new Vector3(35, 0, 72));
        Assert.Equal(3, cell.XIndex);
        Assert.Equal(7, cell.ZIndex);
        Assert.Equal(new Vector3(35, 0, 75), GridPlane.GetPathGridPosition(cell));
        GridIndex outside = GridPlane.GetPathGridIndex(new Vector3(-40, 0, 500));
        Assert.Equal(0, outside.XIndex);
        Assert.Equal(9, outside.ZIndex);
        GridIndex path = GridPlane.ConvertToPathGridIndex(new GridIndex(2, 4));   // building cell centre (50, 90)
        Assert.Equal(5, path.XIndex);
        Assert.Equal(9, path.ZIndex);
        Assert.Equal(4, plane.GetGridMap()[4][6].XIndex);
        Assert.Equal(6, plane.GetGridMap()[4][6].ZIndex);
        Object.DestroyImmediate(plane.gameObject);
        UseGridSizes(sizes[0], sizes[1], sizes[2]);
    }

    [Fact]
    public void PathOnTheGridGoesAroundBlockedCells()
    {
        int[] sizes = UseGridSizes(20, 10, 1);
        var scene = new GameObject("BattleRulesTests.scene");
        var plane = new GameObject("BattleRulesTests.astarPlane").AddComponent<GridPlane>();
        plane.transform.position = new Vector3(50, 0, 50);
        plane.transform.localScale = new Vector3(10, 1, 10);
        plane.InitGridPlane();
        scene.AddComponent<SceneConfig>().SceneGridPlane = plane;
        scene.AddComponent<FightManager>();
        var pawn = new GameObject("BattleRulesTests.pawn");
        pawn.AddComponent<AttackController>().Init(new AttackData(), new DamageData());
        pawn.AddComponent<FightObject>();
        AStar astar = pawn.AddComponent<AStar>();
        AStar.InitOpenList();
        for (int z = 0; z < 8; z++)
        {
            plane.GetGridMap()[5][z].BlockedByBuilding = true;    // a wall at x = 5, open at z = 8 and 9
        }
        try
        {
            var path = new List<Vector3>();
            Assert.True(astar.GetPath(new Vector3(15, 0, 15), new Vector3(85, 0, 15), null, ref path));
            Assert.Equal(new Vector3(85, 0, 15), path[path.Count - 1]);
            Assert.DoesNotContain(path, p => GridPlane.GetPathGridIndex(p).XIndex == 5 && GridPlane.GetPathGridIndex(p).ZIndex < 8);
            Assert.Contains(path, p => GridPlane.GetPathGridIndex(p).ZIndex >= 8);
        }
        finally
        {
            Object.DestroyImmediate(pawn);
            Object.DestroyImmediate(scene);
            Object.DestroyImmediate(plane.gameObject);
            UseGridSizes(sizes[0], sizes[1], sizes[2]);
        }
    }

    // A tower shoots the pawn that comes within its range ("warning" of the buildings table) and leaves the one outside
    // alone: the head's attack clip fires its hit event, the arrow flies to the pawn and hurts it.
    [Fact]
    public void ATowerShootsOnlyThePawnsInItsRange()
    {
        TestTown.Start("battle-rules", w => w.guide_chapters.Add((uint)GuideGroupEnum.FirstFight));
        FightJobTests.ToFight(0);
        FightJobTests.PlaceAll();
        GameObject near = FightManager.GetInstance().GetMyArmys()[0].GetHero(), far = FightManager.GetInstance().GetMyArmys()[1].GetHero();
        GameObject tower = Game.Find("b201(Clone)");
        near.transform.position = tower.transform.position + new Vector3(280, 0, 0);
        for (int i = 0; i < 40; i++) PlayerLoop.Frame();
        Assert.True(near.GetComponent<Attackable>().GetHp() < near.GetComponent<Attackable>().GetHpMax());
        Assert.Equal(far.GetComponent<Attackable>().GetHpMax(), far.GetComponent<Attackable>().GetHp());
    }

    // The castle falling wins the fight though the towers stand (two seconds later, as the game waits); back on the
    // map the next fight starts on its own camp alone, waiting for its troops, with no command of the last one.
    [Fact]
    public void TheCastleFallingWinsAndTheNextFightStartsClean()
    {
        TestTown.Start("battle-rules", w => w.guide_chapters.Add((uint)GuideGroupEnum.FirstFight));
        FightJobTests.ToFight(0);
        FightJobTests.PlaceAll();
        Attackable castle = Game.Find("b101(Clone)").GetComponent<Attackable>();
        castle.Attack(new DamageData { baseDamage = 100000, Type = DamageType.Magic, DamageDetailType = DamageDetailType.TREASURE_SKILL });
        Assert.True(FightManager.GetInstance().IsPreGameOver());
        for (int i = 0; i < 30; i++) PlayerLoop.Frame();
        Assert.False(FightManager.GetInstance().IsGameOver());
        for (int i = 0; i < 15; i++) PlayerLoop.Frame();
        Assert.Equal(EFightResult.Succese, FightManager.GetInstance().GetFightResult());
        Assert.True(Game.Until(() => Game.Find("UIFight/SuccessCanves/ReturnBtn") != null, 100));
        FightJobTests.Click("UIFight/SuccessCanves/ReturnBtn");
        Assert.True(Game.Until(() => Application.loadedLevelName == "map", 400));
        FightJobTests.ToFight(0);                       // the won point is the player's now: Goblin Camp 2, a castle, a tower, a totem (t20010101)
        Assert.Equal(FightManagerState.PLACE_ARMY, FightManager.GetInstance().GetFightManagerState());
        Assert.Equal(new[] { "b101(Clone)", "b201(Clone)", "totem(Clone)" }, Game.Roots().Where(r => r.GetComponents<Building>().Length > 0).Select(r => r.name).OrderBy(n => n));
        Assert.Equal(2000, Game.Find("b101(Clone)").GetComponent<Attackable>().GetHp());
        Assert.DoesNotContain(FightManager.GetInstance().GetArmyDatas(), a => a.isHavePlaced);
        Assert.Empty(FightCommandRecorder.GetInstance().GetCommands());
    }

    // A treasure skill (Flame Strike: 10 power, 5 more at each use) is refused without the power; with 25 it strikes
    // twice (25 -> 15 -> 0, the button asking 10, 15, then 20) and a third tap is refused.
    [Fact]
    public void ATreasureSkillNeedsItsPowerAndCostsMoreEachUse()
    {
        TestTown.Start("battle-rules", w => w.guide_chapters.Add((uint)GuideGroupEnum.FirstFight));
        FightJobTests.ToFight(0);
        FightJobTests.PlaceAll();
        FightSkillPowerManager power = FightSkillPowerManager.GetInstance();
        Attackable tower = Game.Find("b201(Clone)").GetComponent<Attackable>();
        int Strike()
        {
            FightJobTests.Click("UIFight/SkillButton0");
            PlayerInput.Click(tower.gameObject);
            for (int i = 0; i < 10; i++) PlayerLoop.Frame();
            return tower.GetHp();
        }
        Assert.Equal(0, power.GetCurSkillPower());
        Assert.Equal(1000, Strike());
        power.SetCurSkillPower(25);
        Assert.Equal(900, Strike());
        Assert.Equal("15", Game.Find("UIFight/SkillButton0/NeedPowerPoint").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(800, Strike());
        Assert.Equal(800, Strike());
        Assert.Equal("0", Game.Find("UIFight/SkillPowerPoint").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("20", Game.Find("UIFight/SkillButton0/NeedPowerPoint").GetComponent<UnityEngine.UI.Text>().text);
    }

    // The commander's skill must land past her reach and its radius (Thunder: 0 + 1400): dropped 1050 from her it is refused
    // (no rush) and stays ready, 2800 from her she rushes; a spot past the field's edge is pulled back onto the
    // edge, on her line to it.
    [Fact]
    public void ACommanderSkillTooNearIsRefusedAndOneOffTheFieldComesToItsEdge()
    {
        TestTown.Start("battle-rules", w => { w.guide_chapters.Add((uint)GuideGroupEnum.FirstFight); w.captains.captain_array[0].dataid = 201; w.buildings.First(b => b.data_id / 100 == 101).data_id = 10103; });
        FightJobTests.ToFight(0);
        FightJobTests.PlaceAll();
        for (int i = 0; i < 80; i++) PlayerLoop.Frame();
        Army army = FightManager.GetInstance().GetMyArmys()[2];
        GameObject queen = army.GetHero();
        Vector3 Drop(float dz)
        {
            GameObject image = queen.transform.Find("CaptainSkillImage(Clone)").gameObject;
            Vector2 from = Camera.main.WorldToScreenPoint(image.transform.position), to = Camera.main.WorldToScreenPoint(queen.transform.position + new Vector3(0, 0, dz));
            PlayerInput.Drag(image, to.x - from.x, to.y - from.y);
            return army.GetTargetPositionLock();
        }
        Assert.Equal(Vector3.zero, Drop(-1050));                                // no rush ordered
        Assert.True(CommanderSkillManager.GetInstance().CurrentSkillEnable());
        Assert.NotEqual(Vector3.zero, Drop(-2800));

        Vector3 at = queen.transform.position, edge = SceneConfig.GetInstance().GetSceneGridPlane().GetPathPlaneOriginCoordinate();
        Vector3 far = at + new Vector3(-210000, 0, -420000), limited = FightManager.GetInstance().LimitCommanderSkillPos(at, far);
        Assert.True(limited.x >= edge.x - 0.01f && limited.z >= edge.z - 0.01f && (limited.x - edge.x < 0.01f || limited.z - edge.z < 0.01f));
        Assert.Equal(0, Vector3.Cross(limited - at, far - at).y / (far - at).magnitude, 2);
    }

    // The castle's test attack with the player's trap on the troops' way and his totem beside the arrow tower: the totem
    // raises the attack of its own side's buildings within its range (War Totem, impacts 1002: +10 each), not of those out
    // of it; the first troop to come to the trap sets it off: it is gone and a troop within its reach loses 50 less its
    // guard (100 -> 52).
    [Fact]
    public void ATrapHurtsTheTroopsThatComeToItAndATotemRaisesTheAttackOfTheBuildingsBesideIt()
    {
        TestTown.Start("battle-rules", w =>
        {
            w.guide_chapters.Add((uint)GuideGroupEnum.FirstFight);
            w.map_raids.Clear();
            (w.trap_totems[0].is_set, w.trap_totems[0].pos_x, w.trap_totems[0].pos_y) = (1, 16, 32);
            (w.trap_totems[2].is_set, w.trap_totems[2].pos_x, w.trap_totems[2].pos_y) = (1, 12, 10);
        });
        FightJobTests.ToHomeFight();
        GameObject tower = Game.Find("b201(Clone)"), castle = Game.Find("b101(Clone)");
        ImpactController[] raised = tower.GetComponents<ImpactController>();
        Assert.NotEmpty(raised);
        Assert.All(raised, c => Assert.Equal(1002, c.GetData().id));
        Assert.Equal(10 * raised.Length, tower.GetComponent<Attackable>().GetDamageData().physicalDamageAddition);
        Assert.Empty(castle.GetComponents<ImpactController>());
        Assert.Equal(0, castle.GetComponent<Attackable>().GetDamageData().physicalDamageAddition);

        PitfallBuilding trap = Game.Find("trap(Clone)").GetComponent<Pitfall>().GetPitfallBuilding();
        FightJobTests.PlaceAll();
        Assert.True(Game.Until(() => Game.Find("trap(Clone)") == null, 1000));
        Assert.True(trap.IsTriggered);
        Assert.Contains(52, FightManager.GetInstance().GetMyArmys().Values.SelectMany(a => a.GetSoldiers()).Where(s => s != null).Select(s => s.GetComponent<Attackable>().GetHp()));
    }

    static int[] UseGridSizes(int building, int path, int role)
    {
        GlobalConfig config = GlobalConfig.GetInstance();
        int[] old = { config.GridSizeForBuilding, config.GridSizeForPath, config.RoleGridCountForPath };
        config.GridSizeForBuilding = building;
        config.GridSizeForPath = path;
        config.RoleGridCountForPath = role;
        return old;
    }
}
