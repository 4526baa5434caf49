/*
 * Works out the red-point badges that flag pending actions: whether the squad has room for more
 * heroes, treasures or a commander, how many defence and function buildings can still be built,
 * how many traps and totems can still be placed, and whether the bag holds a flagged item. Each
 * check reads live counts from the PlayerData, ArmyHeroManager, TreasureManager,
 * CommanderHeroManager and ItemManager singletons and compares them with caps looked up in
 * TableDataManager tables. JudgeAllBuildRedPoint is the aggregate for buildings: it adds the
 * defence, function, trap and totem counts, which all come from the per-kind pair
 * GetAllowCreateNum minus GetAlreadyCreateNum. No state is kept between calls, so every result
 * reflects the data at the moment of the call.
 */
using System.Collections.Generic;
using Common.Base;

public class RedPonitJudgement : Common.Base.Singleton<RedPonitJudgement>
{
    /// <summary>
    /// 判断小队上阵红点
    /// </summary>
    public bool JudgeSquadRedPoint()
    {
        // The result is true when any one of the three flags below is set, so each flag is worked
        // out on its own.
        bool redPoint = false;
        bool canChangeHero = false;//是否提示可更换英雄
        bool canChangeTreasure = false;//是否提示可更换宝物
        bool canChangeCommander = false;//是否可以更换统帅
        // Commander checks run only once the base building level reaches the threshold in config
        // row 100072; int.Parse throws if that value is not numeric.
        bool showCommader = int.Parse(Common.Base.Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100072, "value")) <= Common.Base.Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel();


        if (showCommader)
        {
            //判断统帅
            int aliveCommander = 0;//存活统帅个数

            //取得所有统帅
            List<CommanderHeroData> commanderList = Common.Base.Singleton<CommanderHeroManager>.GetInstance().GetCommandersLists();
            //计算存活的统帅
            for (int i = 0; i < commanderList.Count; i++)
            {
                // A commander counts only when it is both owned and alive.
                if (commanderList[i].ifHave && commanderList[i].ifAlive)
                {
                    // Only a count greater than zero matters here, so the loop could stop at the
                    // first match with the same result.
                    aliveCommander++;
                }
            }
            //判断当前参战的统帅
            if (Common.Base.Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander() == null && aliveCommander > 0)
            {
                // A commander can be assigned when none is in battle and at least one live, owned
                // commander is available.
                canChangeCommander = true;
            }
        }
        //判断英雄
        //配表读取上限
        int heroKnightsHall = Common.Base.Singleton<PlayerData>.GetInstance().GetKnightsHallLevel();
        // Level 0 is raised to 1 so the row id below stays valid; for example, level 3 reads row
        // 60103 and level 0 reads row 60101.
        if (heroKnightsHall == 0) heroKnightsHall = 1;
        // The last two digits of the tower id select the row; id 60507 gives 7 and row 60507, and
        // an id ending in 00 gives 0, which becomes 1.
        int heroBachelor = Common.Base.Singleton<PlayerData>.GetInstance().GetBachelorTowerID() % 100;
        if (heroBachelor == 0) heroBachelor = 1;
        // Index 0 of the "heroslots" column holds the hero cap for this building row.
        int HeroBuildingMax = Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(60100 + heroKnightsHall, "heroslots")[0];
        // This cap is not used for heroes; it becomes the treasure cap below.
        int HerosJobMax = Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(60500 + heroBachelor, "heroslots")[0];
        // When the tower id ends in 00, the table lookup above is replaced by the value in config
        // row 100050.
        if (Common.Base.Singleton<PlayerData>.GetInstance().GetBachelorTowerID() % 100 == 0)
        {
            // int.Parse throws if config row 100050 is not numeric.
            HerosJobMax = int.Parse(Common.Base.Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100050, "value"));
        }

        //战斗英雄数量
        int battleHerosCount = Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetCurBattleHeroIds().Count;
        //拥有英雄数量
        int allHerosCount = Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetHeros().Count;
        //判断提示
        if (battleHerosCount < HeroBuildingMax && battleHerosCount < allHerosCount)
        {
            // Both limits must leave room: with a cap of 4, 2 heroes in battle and 5 owned, 2 < 4
            // and 2 < 5, so the flag is set.
            canChangeHero = true;
        }
        //配表读取上限
        int BuildingMax = HerosJobMax;//参战宝物上限
        //战斗宝物数量
        int battleCount = Common.Base.Singleton<TreasureManager>.GetInstance().GetBattleTreasureList().Count;
        //拥有宝物数量
        int allTreasureCount = Common.Base.Singleton<TreasureManager>.GetInstance().GetTreasures().Count;
        //判断提示
        if (battleCount < BuildingMax && battleCount < allTreasureCount)
        {
            // As with heroes, both the cap and the number owned must exceed the count in battle.
            canChangeTreasure = true;
        }
        //最终红点判断
        if (canChangeCommander || canChangeHero || canChangeTreasure)
        {
            redPoint = true;
        }

        // Any single flag is enough to show the squad red point.
        return redPoint;
    }

    /// <summary>
    ///判断地图红点 
    /// </summary>
    public int JudgeMapRedPoint()
    {
        int redPoint = 0;

        return redPoint;
    }

    /// <summary>
    /// 判断所有建筑红点
    /// </summary>
    public int JudgeAllBuildRedPoint()
    {
        // The count is left at 0 when the scan below finds a matching building.
        int redPoint = 0;
        bool powerJudgement = false;
        Dictionary<int, MapBuilding> normalBuildingDatas = Common.Base.Singleton<PlayerData>.GetInstance().GetNormalBuildingDatas();
        foreach (var PerBuilding in normalBuildingDatas)
        {
            // && binds tighter than ||, so a match is either LevelUPTime later than CreateTime, or
            // the two equal and greater than zero.
            if (PerBuilding.Value.LevelUPTime > PerBuilding.Value.CreateTime || PerBuilding.Value.CreateTime == PerBuilding.Value.LevelUPTime && PerBuilding.Value.LevelUPTime > 0)
            {
                powerJudgement = true;
                // The first match settles the outcome, so the rest of the buildings are not
                // scanned.
                break;
            }
        }
        if (!powerJudgement)
        {
            // Each of these adds the slots still free, so the total can exceed the number of
            // building kinds.
            int pitfallCanBuild = JudgePitfallStillCanBuild();
            int totemCanBuild = JudgeTotemStillCanBuild();
            // The sum adds per-kind differences, so a kind built past its allowance lowers the
            // total.
            redPoint = JudgeDefenceBuildRedPoint() + JudgeFunctionBuildRedPoint() + pitfallCanBuild + totemCanBuild;
        }

        return redPoint;
    }

    /// <summary>
    ///判断防御建筑红点
    /// </summary>
    public int JudgeDefenceBuildRedPoint()
    {
        int redPoint = 0;
        #region 分项列出
        //判断 箭塔红点 
        int alreadyHaveJianTowerNum = GetAlreadyCreateNum(MapBuildingType.Tower, MapBuildingCreateableType.JianTa);
        // The integer names the commonTable column for this kind; the same scheme holds for every
        // kind below.
        int alowCreateJianTowerNum = GetAllowCreateNum(1);
        // Allowed minus built: 3 allowed and 1 built gives 2; 3 allowed and 4 built gives -1,
        // which is not clamped.
        int jiantaRedPoint = alowCreateJianTowerNum - alreadyHaveJianTowerNum;

        //判断 投石车红点 
        int alreadyHaveTuShiCheNum = GetAlreadyCreateNum(MapBuildingType.Tower, MapBuildingCreateableType.TuShiChe);
        int alowCreateTuShiCheNum = GetAllowCreateNum(2);
        int tushicheRedPoint = alowCreateTuShiCheNum - alreadyHaveTuShiCheNum;

        //判断 巨女塔红点 
        int alreadyHaveJuNvTaNum = GetAlreadyCreateNum(MapBuildingType.Tower, MapBuildingCreateableType.JuNuTa);
        int alowCreateJuNvTaNum = GetAllowCreateNum(3);
        int junvtaRedPoint = alowCreateJuNvTaNum - alreadyHaveJuNvTaNum;

        //判断 闪电塔红点 
        int alreadyHaveShanDianTaNum = GetAlreadyCreateNum(MapBuildingType.Tower, MapBuildingCreateableType.ShanDianTa);
        int alowCreateShanDianTaNum = GetAllowCreateNum(4);
        int shandiantaRedPoint = alowCreateShanDianTaNum - alreadyHaveShanDianTaNum;

        //判断 法师塔红点 
        int alreadyHaveFaShiTaNum = GetAlreadyCreateNum(MapBuildingType.Tower, MapBuildingCreateableType.FaShiTa);
        int alowCreateFaShiTaNum = GetAllowCreateNum(5);
        int fashishiRedPoint = alowCreateFaShiTaNum - alreadyHaveFaShiTaNum;

        //判断 兵塔红点 
        int alreadyHaveBingTaNum = GetAlreadyCreateNum(MapBuildingType.Tower, MapBuildingCreateableType.BingTa);
        int alowCreateBingTaNum = GetAllowCreateNum(6);
        int bingtaRedPoint = alowCreateBingTaNum - alreadyHaveBingTaNum;

        //判断兵营红点
        int alreadyHaveBingYingNum = GetAlreadyCreateNum(MapBuildingType.Barrack, MapBuildingCreateableType.BingYing);
        int alowCreateBingYingNum = GetAllowCreateNum(7);
        int bingyingRedPoint = alowCreateBingYingNum - alreadyHaveBingYingNum;

        //判断火炎塔红点
        int alreadyHaveHuoyantaNum = GetAlreadyCreateNum(MapBuildingType.Tower, MapBuildingCreateableType.HUOYANTA);
        // Column 14 sits outside the 1–7 run used by the other defence kinds.
        int alowCreateHuoyantaNum = GetAllowCreateNum(14);
        int huoyantaRedpoint = alowCreateHuoyantaNum - alreadyHaveHuoyantaNum;
        #endregion

        #region 全部加起来
        //此值返回 
        redPoint =
            jiantaRedPoint + tushicheRedPoint + junvtaRedPoint + shandiantaRedPoint +
            fashishiRedPoint + bingtaRedPoint + bingyingRedPoint + huoyantaRedpoint;
        #endregion


        return redPoint;
    }

    /// <summary>
    ///判断功能建筑红点
    /// </summary>
    public int JudgeFunctionBuildRedPoint()
    {
        int redPoint = 0;
        #region 分项列出
        //判断骑士大厅红点
        int alreadyHaveQishiNum = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.QiShiDaTing);
        // Function buildings use columns 8–12 and then 28–32, each set against its own building
        // kind.
        int alowCreateQishiNum = GetAllowCreateNum(8);
        int qishidatingRedPoint = alowCreateQishiNum - alreadyHaveQishiNum;

        //判断铁匠铺红点
        int alreadyHaveTiejiangpuNum = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.TieJiangPu);
        int alowCreateTiejiangpuNum = GetAllowCreateNum(9);
        int tiejiangpuRedPoint = alowCreateTiejiangpuNum - alreadyHaveTiejiangpuNum;

        //判断内政大厅红点
        int alreadyHaveNeizhenNum = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.NeiZhengDaTing);
        int alowCreateNeizhenNum = GetAllowCreateNum(10);
        int neizhenRedPoint = alowCreateNeizhenNum - alreadyHaveNeizhenNum;

        //判断贿土石红点
        int alreadyHaveHUISHINum = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.HuiTuShi);
        int alowCreateHUISHINum = GetAllowCreateNum(11);
        int HUISHIRedPoint = alowCreateHUISHINum - alreadyHaveHUISHINum;

        //判断学石塔红点
        int alreadyHaveXSTNum = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.XueShiTa);
        int alowCreateXSTNum = GetAllowCreateNum(12);
        int XSTRedPoint = alowCreateXSTNum - alreadyHaveXSTNum;

        //判断国库建筑红点
        int alreadyHaveEXCHEQUERNum = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.EXCHEQUER);
        int alowCreateEXCHEQUERNum = GetAllowCreateNum(28);
        // Like every kind in this method, the difference is left signed.
        int EXCHEQUERRedpoint = alowCreateEXCHEQUERNum - alreadyHaveEXCHEQUERNum;

        //判断木材库建筑红点
        int alreadyHaveTIMBER_LIBRARYNum = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.TIMBER_LIBRARY);
        int alowCreateTIMBER_LIBRARYNum = GetAllowCreateNum(29);
        int TIMBER_LIBRARYRedpoint = alowCreateTIMBER_LIBRARYNum - alreadyHaveTIMBER_LIBRARYNum;

        //判断石料仓库建筑红点
        int alreadyHaveSTONE_STOREHOUSENum = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.STONE_STOREHOUSE);
        int alowCreateSTONE_STOREHOUSENum = GetAllowCreateNum(30);
        int STONE_STOREHOUSERedpoint = alowCreateSTONE_STOREHOUSENum - alreadyHaveSTONE_STOREHOUSENum;

        //判断水晶仓库建筑红点
        int alreadyHaveCRYSTAL_LIBRARYNum = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.CRYSTAL_LIBRARY);
        int alowCreateCRYSTAL_LIBRARYNum = GetAllowCreateNum(31);
        int CRYSTAL_LIBRARYRedpoint = alowCreateCRYSTAL_LIBRARYNum - alreadyHaveCRYSTAL_LIBRARYNum;

        //判断公会大厅建筑红点
        int alreadyHaveCONSORTIA_HALLNum = GetAlreadyCreateNum(MapBuildingType.NormalBuilding, MapBuildingCreateableType.CONSORTIA_HALL);
        int alowCreateCONSORTIA_HALLNum = GetAllowCreateNum(32);
        int CONSORTIA_HALLRedpoint = alowCreateCONSORTIA_HALLNum - alreadyHaveCONSORTIA_HALLNum;
        #endregion

        #region 全部加起来
        //此值返回 
        redPoint = qishidatingRedPoint + tiejiangpuRedPoint + neizhenRedPoint + HUISHIRedPoint + XSTRedPoint + EXCHEQUERRedpoint + TIMBER_LIBRARYRedpoint + STONE_STOREHOUSERedpoint +
            CRYSTAL_LIBRARYRedpoint + CONSORTIA_HALLRedpoint;
        #endregion


        return redPoint;
    }

    /// <summary>
    ///判断铁匠铺 陷阱 红点
    /// </summary>
    public int JudgePitfallBuildRedPoint()
    {
        int redPoint = 0;
        // An id of 0 means no blacksmith building is placed, so no trap slots exist and 0 is
        // returned.
        int TieJiangPuID = Common.Base.Singleton<PlayerData>.GetInstance().GetTieJiangPuBuildingID();
        if (TieJiangPuID == 0)
        { return redPoint; }
        //铁匠铺可放置建筑数量
        int MaxTrapsNum = Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TieJiangPuID, "heroslots")[0];

        int alreadyHavePitfallNum = Common.Base.Singleton<PlayerData>.GetInstance().GetAlreadyPlacedPitfallNum();
        int alreadyHaveTotemNum = Common.Base.Singleton<PlayerData>.GetInstance().GetAlreadyPlacedTotemNum();

        // Placed traps and placed totems are added together for the gate below, though the result
        // counts traps only.
        int placedBuildingNum = alreadyHavePitfallNum + alreadyHaveTotemNum;

        int placedBuildingNumMax = Common.Base.Singleton<PlayerData>.GetInstance().GetMyAllTotem().Count;
        int InventoryPitfallNum = Common.Base.Singleton<PlayerData>.GetInstance().GetMyAllPitfall().Count;

        int placedInventoryNumMax = placedBuildingNumMax + InventoryPitfallNum;

        // Example: cap 4, 1 trap and 2 totems placed, 5 traps owned; 3 < 4 and 1 < 5 pass, max is
        // 4, and the result is 3.
        if (placedBuildingNum < MaxTrapsNum && alreadyHavePitfallNum < InventoryPitfallNum)
        {
            // The cap is the smaller of the building limit and the number of traps owned.
            int max = MaxTrapsNum <= InventoryPitfallNum ? MaxTrapsNum : InventoryPitfallNum;
            redPoint = max - alreadyHavePitfallNum;
        }

        return redPoint;
    }
    /// <summary>
    ///判断铁匠铺 图腾 红点 
    /// </summary>
    public int JudgeTotemBuildRedPoint()
    {
        int redPoint = 0;
        int TieJiangPuID = Common.Base.Singleton<PlayerData>.GetInstance().GetTieJiangPuBuildingID();
        if (TieJiangPuID == 0)
        { return redPoint; }
        //铁匠铺可放置建筑数量
        int MaxTrapsNum = Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TieJiangPuID, "heroslots")[1];
        int alreadyHavePitfallNum = Common.Base.Singleton<PlayerData>.GetInstance().GetAlreadyPlacedPitfallNum();
        int alreadyHaveTotemNum = Common.Base.Singleton<PlayerData>.GetInstance().GetAlreadyPlacedTotemNum();
        int placedBuildingNum = alreadyHavePitfallNum + alreadyHaveTotemNum;

        int placedBuildingNumMax = Common.Base.Singleton<PlayerData>.GetInstance().GetMyAllTotem().Count;
        int InventoryPitfallNum = Common.Base.Singleton<PlayerData>.GetInstance().GetMyAllPitfall().Count;


        int placedInventoryNumMax = placedBuildingNumMax + InventoryPitfallNum;

        // The gate uses the combined placed count against the totem cap and the owned totem count
        // from GetMyAllTotem.
        if (placedBuildingNum < MaxTrapsNum && alreadyHaveTotemNum < placedBuildingNumMax)
        {
            // Example: cap 3, 0 traps and 1 totem placed, 2 totems owned; min(3, 2) - 1 gives 1.
            int max = MaxTrapsNum <= placedBuildingNumMax ? MaxTrapsNum : placedBuildingNumMax;
            redPoint = max - alreadyHaveTotemNum;
        }
        return redPoint;
    }

    /// <summary>
    /// 判断是否可以放陷阱leftpitfall
    /// </summary>
    public int JudgePitfallStillCanBuild()
    {

        int leftPitfall = 0;
        int TieJiangPuID = Common.Base.Singleton<PlayerData>.GetInstance().GetTieJiangPuBuildingID();
        // Without a blacksmith building, 0 is returned and no table lookup is attempted.
        if (TieJiangPuID == 0)//没有铁匠铺
        { return leftPitfall; }
        //铁匠铺可放置建筑数量
        int MaxTrapsNum = Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TieJiangPuID, "heroslots")[0];

        //已放置 陷阱数量
        int alreadyHavePitfallNum = Common.Base.Singleton<PlayerData>.GetInstance().GetAlreadyPlacedPitfallNum();

        //拥有陷阱数量
        int PitfallNum = Common.Base.Singleton<PlayerData>.GetInstance().GetMyAllPitfall().Count;

        // Unlike JudgePitfallBuildRedPoint, only placed traps are measured against the trap cap
        // here.
        if (alreadyHavePitfallNum < MaxTrapsNum && alreadyHavePitfallNum < PitfallNum)
        {
            // Example: cap 5, 3 owned, 1 placed; curMax is 3 and the result is 2, so the result is
            // never negative.
            int curMax = MaxTrapsNum <= PitfallNum ? MaxTrapsNum : PitfallNum;
            leftPitfall = curMax - alreadyHavePitfallNum;
        }

        return leftPitfall;
    }

    /// <summary>
    /// 判断是否可以放图腾
    /// </summary>
    public int JudgeTotemStillCanBuild()
    {
        int leftTotem = 0;
        int TieJiangPuID = Common.Base.Singleton<PlayerData>.GetInstance().GetTieJiangPuBuildingID();
        if (TieJiangPuID == 0)//没有铁匠铺
        { return leftTotem; }
        //铁匠铺可放置建筑数量
        int MaxTrapsNum = Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TieJiangPuID, "heroslots")[1];
        int alreadyHaveTotemNum = Common.Base.Singleton<PlayerData>.GetInstance().GetAlreadyPlacedTotemNum();

        int totemNum = Common.Base.Singleton<PlayerData>.GetInstance().GetMyAllTotem().Count;

        // Placing needs both a free slot under the cap and an owned totem not yet placed.
        if (alreadyHaveTotemNum < MaxTrapsNum && alreadyHaveTotemNum < totemNum)
        {
            int curMax = MaxTrapsNum <= totemNum ? MaxTrapsNum : totemNum;
            // Example: cap 2, 4 owned, 0 placed; curMax is 2 and 2 is returned.
            leftTotem = curMax - alreadyHaveTotemNum;
        }
        return leftTotem;
    }


    /// <summary>
    /// 获取已经创建建筑数量
    /// </summary>
    /// <param name="type">首先传进来建筑类型</param>
    /// <param name="createType">其次，传进来建筑种类</param>
    /// <returns></returns>
    public int GetAlreadyCreateNum(MapBuildingType type, MapBuildingCreateableType createType)
    {
        //如果地图编辑器模式 就就直接返回 
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            // In the map editor, 0 built combined with GetAllowCreateNum's 65535 leaves every kind
            // effectively unlimited.
            return 0;
        }

        if (type == MapBuildingType.NotBuild)
        {
            // NotBuild reports 1; past this check, type is not used again and buildings are
            // matched by createType alone.
            return 1;
        }
        //返回值:已存在 该种 建筑数量
        int alreadyExistNum = 0;

        //获取　游戏中　所有的建筑数据
        Dictionary<int, MapBuilding> normalBuildingDatas = Common.Base.Singleton<PlayerData>.GetInstance().GetNormalBuildingDatas();
        foreach (KeyValuePair<int, MapBuilding> item in normalBuildingDatas)
        {
            // Null entries in the dictionary are skipped rather than counted.
            if (item.Value == null) { continue; }
            if (item.Value.CreateableType == createType)
            {
                alreadyExistNum++;
            }
        }
        return alreadyExistNum;
    }
    /// <summary>
    /// 获取允许创建建筑数量
    /// </summary>
    private int GetAllowCreateNum(int BuildingType)
    {
        //如果地图编辑器模式 就就直接返回 
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            // 大于最大值
            return 65535;
        }
        //国王大厅等级表中取出对应国王大厅 可以建造的  建筑数量
        int baseBuildID = Common.Base.Singleton<PlayerData>.GetInstance().GetBaseBuildingDataID();
        //获取建造权限
        int allowCreateNum = Common.Base.Singleton<TableDataManager>.GetInstance().commonTable.GetInt(baseBuildID, BuildingType.ToString());

        // The allowance comes from the row of the current base building, so it changes as that
        // building's data id changes.
        return allowCreateNum;
    }

    /// <summary>
    /// 判断 红点界面中 - 收取红点
    /// </summary>
    public bool JudgeBagRedPoint()
    {
        bool pointFound = false;
        List<ItemData> tempItemList = Common.Base.Singleton<ItemManager>.GetInstance().GetItemData();

        for (int i = 0; i < tempItemList.Count; i++)
        {
            // Stops at the first item with rightuse equal to 1 and isNesItem set; an empty list
            // returns false.
            if (tempItemList[i].rightuse == 1 && tempItemList[i].isNesItem)
            {
                pointFound = true;
                break;
            }
        }

        return pointFound;
    }

    /// <summary>
    /// 判断 红点界面中 - 邮件
    /// </summary>
    public int JudgeMailRedPoint()
    {
        int redPoint = 0;

        return redPoint;
    }
}
