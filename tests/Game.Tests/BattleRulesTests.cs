using System.Collections.Generic;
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
        GlobalConfig.GetInstance().DamageCalculateFactor = 0.01f;
        var defender = new DamageData { guard = 50, dodgeInterval = 2 };
        var sword = new DamageData { baseDamage = 100, Type = DamageType.Physical, DamageDetailType = DamageDetailType.PAWN };
        var spell = new DamageData { baseDamage = 100, Type = DamageType.Magic, DamageDetailType = DamageDetailType.TREASURE_SKILL };

        // armour 50 takes a third off a physical hit: 100 / (50 * 0.01 + 1); magic ignores armour
        Assert.Equal(67, defender.GetDamage(sword, WorldObjectType.Pawn));
        Assert.Equal(0, defender.GetDamage(sword, WorldObjectType.Pawn));      // every 2nd pawn hit is dodged
        Assert.Equal(100, defender.GetDamage(spell, WorldObjectType.Pawn));
        Assert.Equal(100, defender.GetDamage(spell, WorldObjectType.Pawn));    // skills are never dodged
    }

    [Fact]
    public void ImpactValueGrowsWithLevelAndOnlyPassiveImpactsNeverEnd()
    {
        string folder = Path.Combine(Path.GetTempPath(), "battle-rules-tables");
        Directory.CreateDirectory(Path.Combine(folder, "Tables", "en"));
        string table = "impacts\nid,statelogic,parameter1,valuecoffi,time,frequency,endtype\nINT,INT,FLOAT,FLOAT,INT,INT,INT\n"
            + "7001,4,10,2.5,3000,0,0\n";
        File.WriteAllText(Path.Combine(folder, "Tables", "en", "battle_rules_impacts.csv"), table);
        File.WriteAllText(Path.Combine(folder, "Tables", "en", "battle_rules_impacts.csv.txt"), table);
        string dataFolder = PlayerLoop.DataFolder;
        TableInfo impacts = TableDataManager.GetInstance().impactsTable;
        try
        {
            PlayerLoop.DataFolder = folder;
            PlayerPrefs.SetString("language", ELanguage.ENGLISH.ToString());
            TableDataManager.GetInstance().impactsTable = new TableInfo("battle_rules_impacts");

            var attackUp = new ImpactData();
            attackUp.InitById(7001, 4);
            Assert.Equal(ImpactType.Damage, attackUp.type);
            Assert.Equal(20f, attackUp.GetOpValue());         // 10 + 2.5 per level
            Assert.Equal(3000, attackUp.GetDuration());
            Assert.Equal(EndType.constant, attackUp.endType);

            var talent = new ImpactData { IsPassiveImpact = true };
            talent.InitById(7001, 1);
            Assert.Equal(int.MaxValue, talent.GetDuration());
        }
        finally
        {
            PlayerLoop.DataFolder = dataFolder;
            TableDataManager.GetInstance().impactsTable = impacts;
        }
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
        GlobalConfig.GetInstance().GridSizeForBuilding = 20;
        GlobalConfig.GetInstance().GridSizeForPath = 10;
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
    }

    [Fact]
    public void PathOnTheGridGoesAroundBlockedCells()
    {
        GlobalConfig config = GlobalConfig.GetInstance();
        config.GridSizeForBuilding = 20;
        config.GridSizeForPath = 10;
        config.RoleGridCountForPath = 1;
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
        }
    }
}
