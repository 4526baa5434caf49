/*
 * Turns a defense-fight script file into a queue of enemy armies and releases each army onto the
 * map once enough battle time has passed. DefenseFightScriptParse picks the script from the
 * current defense fight's table row and hands it to ParseDefenseFile, which builds each army
 * through MakeArmyData. Update then dequeues entries that are due and places them with
 * GenerateArmy, whose grid layout comes from GetArmyGrids and GetPathGrid. The queue field is the
 * only state shared between parsing and spawning, so parsing has to happen before the battle
 * starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Common.Base;
public class DefendManager
{
    public DefendManager()
    {
    }
}

public class DefenseFightScriptManager : MonoSceneSingleton<DefenseFightScriptManager>
{
    /// <summary>
    /// Pending scripted armies, kept in file order. DefenseFightScriptParse replaces it wholesale
    /// and Update drains it.
    /// </summary>
    Queue<ScriptEnemyData> ScriptEnemyDatas = new Queue<ScriptEnemyData>();

    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {        
        // No entries are released before the battle is flagged as started, whatever their appear
        // times.
        if (!FightSceneController.GetInstance().BattleIsStarted())
        {
            return;
        }
        while (ScriptEnemyDatas.Count > 0)
        {
            ScriptEnemyData enemyData = ScriptEnemyDatas.Peek();
            // Elapsed time is the round length minus the remaining time. For example, a round of
            // 180 with 150 remaining gives 30, which releases every leading entry with AppearTime
            // up to 30.
            if ((GlobalConfig.GetInstance().FightTimePerRound - FightSceneController.GetInstance().GetFightRemainTime()) >= enemyData.AppearTime)
            {
                ScriptEnemyData data = ScriptEnemyDatas.Dequeue();
                GenerateArmy(data);
            }
            else
            {
                // Stopping at the first entry that is not yet due means entries are released
                // strictly in file order. An entry with a later time blocks every entry behind it,
                // so script lines need ascending appear times.
                break;
            }
        }
    }

    /// <summary>
    /// IDs are offsets from the first-level table rows. A hero first ID of 1001 at level 3 gives
    /// hero 1003, and the soldier level is added the same way to the hero's base soldier ID. The
    /// per-soldier command cost is always read from the first-level soldier row. Soldier count is
    /// the capacity divided by that cost using integer division, so 100 / 3 gives 33.
    /// </summary>
    public static ArmyData MakeArmyData(int heroFirstID, int heroLevel, int soldierLevel, int heroTalentLevel = 0 )
    {
        int commandId = TableDataManager.GetInstance().heroesTable.GetInt(heroFirstID, "commandid");
        int commandCapacity = TableDataManager.GetInstance().commandTable.GetInt(commandId, "lvl" + heroLevel);
        int soldierFirstID = TableDataManager.GetInstance().heroesTable.GetInt(heroFirstID, "soliderid");
        int soldierID = soldierFirstID + soldierLevel - 1;
        int needCommandCnt = TableDataManager.GetInstance().soldiersTable.GetInt(soldierFirstID, "needcommander");
        int soldierCnt = Mathf.FloorToInt(commandCapacity / needCommandCnt);
        ArmySide side = ArmySide.None;
        // In the three defense entry modes the scripted army is put on the Attack side; in any
        // other mode it is put on the Defend side.
        if(MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            side = ArmySide.Attack;
        }
        else
        {
           side = ArmySide.Defend;
        }
        ArmyData armyData = ArmyDataParser.InitArmyData(heroFirstID + heroLevel - 1, soldierID, soldierCnt, side,heroTalentLevel);
        if (armyData.hero != null)
        {
            // Hero and soldier prefabs are loaded into the fight_object group here. Only
            // soldiers[0] is loaded because InitArmyData receives a single soldier ID.
            ResourceLoader.LoadResource<GameObject>(string.Format("Prefab/Pawn/{0}", armyData.hero.model), "fight_object");
        }
        if (armyData.soldiers.Length > 0 && armyData.soldiers[0] != null)
        {
            ResourceLoader.LoadResource<GameObject>(string.Format("Prefab/Pawn/{0}", armyData.soldiers[0].model), "fight_object");
        }
        return armyData;
    }

    public static Army GenerateArmy(ScriptEnemyData enemyData)
    {
        // Requests one grid for the hero plus one for each soldier.
        List<GridIndex> gridIndex = GetArmyGrids(enemyData.AppearPosition, enemyData.ScriptArmyData.soldiers.Length + 1);
        return FightManager.GetInstance().CreateArmySpecifyGrid(enemyData.ScriptArmyData, gridIndex);
    }

    /// <summary>
    /// Returns the hero's converted path grid first, then formation grids in row-major order, 3
    /// columns by up to 8 rows. At most 25 grids come back however many are requested, and a
    /// gridCount of 1 returns only the hero grid.
    /// </summary>
    public static List<GridIndex> GetArmyGrids(GridIndex heroGrid, int gridCount)
    {
        List<GridIndex> gridIndex = new List<GridIndex>();
        GridIndex sourceGrid = GridPlane.ConvertToPathGridIndex(heroGrid);
        gridIndex.Add(sourceGrid);
        if (gridCount == 1)
        {
            return gridIndex;
        }

        for (int row = 0; row < 8; row++)
        {
            for (int column = 0; column < 3; column++)
            {
                gridIndex.Add(GetPathGrid(sourceGrid, row, column));
                if (gridIndex.Count >= gridCount)
                {
                    return gridIndex;
                }
            }
        }
        return gridIndex;
    }

    /// <summary>
    /// Computes one formation slot relative to the hero. Slots are 3 path grids apart, in a block
    /// three wide that grows row by row away from the hero. The axis and direction of growth depend
    /// on which side of the X = Z diagonal the hero lies and on the sign of X + Z minus the plate's
    /// grid count.
    /// </summary>
    public static GridIndex GetPathGrid(GridIndex heroGrid, int row, int column)
    {
        int plateGridCountX = GridPlane.GetXGridCountForPath();
        int plateGridCountZ = GridPlane.GetZGridCountForPath();
        GridIndex gridIndex = new GridIndex(-1, -1);
        int step = 3;
        if (heroGrid.XIndex >= heroGrid.ZIndex)
        {
            //检查位于现在位置的点是否在地图外，如果在，需要朝地图正方向处理
            if (heroGrid.XIndex + heroGrid.ZIndex - plateGridCountX < 0)
            {
                // Example: hero at (10, 4) on a plate 20 wide. X ≥ Z and 10 + 4 − 20 < 0, so the
                // columns fall at X 7, 10 and 13, row 0 is at Z 1, and each further row is 3
                // lower.
                gridIndex.XIndex = heroGrid.XIndex - step;
                gridIndex.ZIndex = heroGrid.ZIndex;
                gridIndex.XIndex = gridIndex.XIndex + column * step;
                gridIndex.ZIndex = gridIndex.ZIndex - (row + 1) * step;
            }
            else
            {
                // Rows advance along +X, and columns spread along Z starting 3 below the hero.
                gridIndex.XIndex = heroGrid.XIndex;
                gridIndex.ZIndex = heroGrid.ZIndex - step;
                gridIndex.XIndex = gridIndex.XIndex + (row + 1) * step;
                gridIndex.ZIndex = gridIndex.ZIndex + column * step;
            }
        }
        else
        {
            if (heroGrid.XIndex + heroGrid.ZIndex - plateGridCountZ < 0)
            {
                // Rows advance along −X, and columns spread along Z starting 3 below the hero.
                gridIndex.XIndex = heroGrid.XIndex;
                gridIndex.ZIndex = heroGrid.ZIndex - step;
                gridIndex.XIndex = gridIndex.XIndex - (row + 1) * step;
                gridIndex.ZIndex = gridIndex.ZIndex + column * step;
            }
            else
            {
                // Rows advance along +Z, and columns spread along X starting 3 left of the hero.
                gridIndex.XIndex = heroGrid.XIndex - step;
                gridIndex.ZIndex = heroGrid.ZIndex;
                gridIndex.XIndex = gridIndex.XIndex + column * step;
                gridIndex.ZIndex = gridIndex.ZIndex + (row + 1) * step;
            }
        }
        return gridIndex;
    }

    public void DefenseFightScriptParse()
    {
        // The defense fight ID selects a table row whose scriptid names the text asset. For
        // example, script 12 loads DefenseFightScript/12.txt.
        int defenseFightID = MapDataManager.GetInstance().GetDefenseFightID();
        int scriptID = TableDataManager.GetInstance().defenseTable.GetInt(defenseFightID, "scriptid");
        string path = "DefenseFightScript/" + scriptID + ".txt";
        // Replaces the pending queue, so any entries not yet spawned from an earlier parse are
        // dropped.
        ScriptEnemyDatas = ParseDefenseFile(path);
    }

    /// <summary>
    /// Each non-empty line holds '+'-separated integers: appear time, grid X, grid Z, hero first
    /// ID, hero level and soldier level. Lines with fewer than six fields are skipped, extra fields
    /// are ignored, and a non-numeric field makes int.Parse throw. A missing asset yields an empty
    /// queue, which IsGenerateArmyEnd reports as finished at once.
    /// </summary>
    public static Queue<ScriptEnemyData> ParseDefenseFile(string filePath)
    {
        Queue<ScriptEnemyData> scriptData = new Queue<ScriptEnemyData>();
        TextAsset textAsset = Util.LoadResource<TextAsset>(filePath);
        if(textAsset == null)
        {
            return scriptData;
        }

        string content = textAsset.text;
        char[] splits = { '\r', '\n' };
        string[] lines = content.Split(splits, StringSplitOptions.RemoveEmptyEntries);
        char[] lineSplits = { '+' };
        for (int index = 0; index < lines.Length; ++index)
        {
            if (lines[index] == string.Empty)
                continue;
            // RemoveEmptyEntries collapses doubled separators, so "10++3" reads as two fields and
            // every later value moves one slot earlier.
            string[] values = lines[index].Split(lineSplits, StringSplitOptions.RemoveEmptyEntries);
            if (values.Length < 6)
            {
                continue;
            }
			ScriptEnemyData enemyData = default(ScriptEnemyData);
			enemyData.AppearTime = int.Parse(values[0]);
			enemyData.AppearPosition = new GridIndex(int.Parse(values[1]), int.Parse(values[2]));
			// Talent level is fixed at 1 for every scripted army.
			enemyData.ScriptArmyData = MakeArmyData(int.Parse(values[3]), int.Parse(values[4]), int.Parse(values[5]), 1);
			ArmySide side = ArmySide.None;
			if (UserGuideManager.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.FirstFight)
			{
				side = ArmySide.Attack;
			}
			else
			{
				side = ArmySide.Attack;
			}
			// Both guide branches choose Attack, which overrides the side chosen by MakeArmyData.
			// The army ID is then generated for the Attack side.
			enemyData.ScriptArmyData.mSide = side;
			enemyData.ScriptArmyData.id = FightManager.GetInstance().GenerateArmyID(enemyData.ScriptArmyData.mSide);
			scriptData.Enqueue(enemyData);

			if (enemyData.ScriptArmyData != null && enemyData.ScriptArmyData.hero != null)
			{
				FightManager.GetInstance().MakeArmyTalentData(enemyData.ScriptArmyData);
			}

			if (enemyData.ScriptArmyData != null)
			{
				// Each parsed army is also passed to the factory's cache builder at parse time,
				// ahead of its spawn in Update.
				ArmyFactory.GetInstance().GenerateArmyForCache(enemyData.ScriptArmyData);
			}
        }
        return scriptData;
    }

    /// <summary>
    /// True once every scripted entry has been dequeued, or straight away when the script was empty
    /// or missing.
    /// </summary>
    public bool IsGenerateArmyEnd()
    {
        return ScriptEnemyDatas.Count == 0;
    }
}
