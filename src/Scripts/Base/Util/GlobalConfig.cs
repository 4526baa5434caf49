/*
 * Collects game-wide tuning values in one singleton, filled by InitGlobalConfigs from two sources.
 * First, InitShareGlobalConfigs reads numbered rows from the shared config table. Then the
 * key=value lines of the Config/GameConfig.txt text resource are read. Each field is written by
 * only one of these sources, so their order does not decide any value. A field whose key or row is
 * never read keeps its initializer or type default. Callers must run InitGlobalConfigs before they
 * read any value.
 */
using System.Collections.Generic;
using Common.Base;
using UnityEngine;

public class GlobalConfig : Singleton<GlobalConfig>
{
    public float RefreshPathInterval;
    public float SearchEnemyInterval;
    public int GridSizeForBuilding;
    public int GridSizeForPath;
    public int RoleGridCountForPath;
    public int TotalProduceAbility;
    public float SceneGridPlaneYOffset;
    public float BuildingGridPlaneYOffset;
    public int EnemyFlagScale;
    public int RoleGridCostMultiple;
    public float RoleGridCostMultipleAdd;
    public int RoleAreaCostMultiple;
    public float RoleAreaCostMultipleAdd;
    public int WidthForPlaceArmySide;
    public int HightForPlaceArmySide;
    public int WidthForPlaceArmyMiddle;
    public int HightForPlaceArmyMiddle;


    public int FightCDParameter_x;        
    public int FightCDParameter_y;        
    public int FightCDParameter_z;

    public float RestoreRate;        

    public int Injured_power;            

    public float S_repart_ratio;          
    public float A_repart_ratio;          
    public float B_repart_ratio;          
    public float C_repart_ratio;          

    public float MinPowerForBattle;
    public float PowerSubFactorForBattleSuccess;
    public float PowerSubFactorForBattleFail;

    public int RecruitmentcostSourceType;     // 传闻招募 类型
    public int RecruitCHeroCostSourceNumber;      // 传闻招募 花费
    public int RecruitBHeroCostSourceNumber;
    public int RecruitAHeroCostSourceNumber;
    public int RecruitSHeroCostSourceNumber;

    public int UpGradeHeroNeedItemType;      // 升级武将需吃的道具类型
    public int UpGradeHeroNeedItemNumber;    // 升级武将需吃的道具数量
    public int UpGradeHeroNeedSourceType;    // 升级武将需吃的货币类型
    public int UPGradeHeroNeedSourceNumber;  // 升级武将需吃的货币数量

    public int FightTimePerRound;        // 每回合所需时间

    public int MainBasePositionInMap;
    public float CameraFocusXPositionForFight;  // 战斗镜头焦点X位置(在地图中)
    public float CameraFocusZPositionForFight;  // 战斗镜头焦点Z位置(在地图中)
    /// <summary>
    /// Overwritten from table row 100001 during InitShareGlobalConfigs, so 4 only holds before
    /// initialization.
    /// </summary>
    public int Random_heroes_count = 4;          // 随机武将总数
    public string MainSceneName;
    public string MainBaseDefenseFigntSceneName;
    public int WorkerCount;
    public int BaseBuildingMaxLevel;
    /// <summary>
    /// Overwritten from table row 100015 during InitShareGlobalConfigs.
    /// </summary>
    public int Treasure_equiped_count = 6;             // 宝物列表的位置数

    /// <summary>
    /// These three lists are filled by appending '|'-separated ids from the config file and are
    /// never cleared. The single-init guard is what stops ids from being added twice.
    /// </summary>
    public List<int> DefenseBuildingList = new List<int>();
    public List<int> FunctionBuildingList = new List<int>();
    public List<int> PitfallBuildingList = new List<int>();
    public int PreStartGameTime;                // 预战斗战时间
    public int PVPPointCanChangeTime;           // 攻打后可修改积分时间

    public float DamageCalculateFactor;

    public float CaptainRotateSpeed;            // 武将转动速度
    public float NormalPawnRotateSpeed;         // 非武将转动速度

    // 战斗加速设置
    public float FightSpeedUpmultipleForNormal = 1.0f;   // 战斗加速倍数
    /// <summary>
    /// Both speed-up multipliers stay at 1.0 unless GameConfig.txt has a line for them.
    /// </summary>
    public float FightSpeedUpmultipleForMonthCard = 1.0f;   // 战斗加速倍数

    // 练兵场，每次自动攻城出兵的时间
    public float BarrackCheckBattleInterval = 1.0f;
	
	/// <summary>
	/// Guards InitGlobalConfigs so that its body runs at most once for this instance.
	/// </summary>
	bool bAlreadyInit = false;

	public int Captain_Skill_Tips_Level;             // 武将等级红点:超过该级才出现武将技能学习提示
    
    public int MaxPathFindCountPerFrame;             // 每帧最大运算数
    public int MaxSearchEnemyCountPerFrame;

    public string LoginServerIpv4;
    public int LoginServerPort;
    public int IsAuditServer;

    /// <summary>
    /// Reads fixed row ids from shareconfigTable, always from the "value" column. Each string is
    /// parsed into its field. A missing or non-numeric value makes Parse throw, and the rows after
    /// it are not read.
    /// </summary>
    void InitShareGlobalConfigs()
    {
        // For example, if row 100001 holds "4", then Random_heroes_count becomes 4.
        Random_heroes_count = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100001, "value"));
        // The ratio floats are parsed with InvariantCulture, so '.' is the decimal separator
        // whatever the device locale is.
        S_repart_ratio = float.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100002, "value"), System.Globalization.CultureInfo.InvariantCulture);
        A_repart_ratio = float.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100003, "value"), System.Globalization.CultureInfo.InvariantCulture);
        B_repart_ratio = float.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100004, "value"), System.Globalization.CultureInfo.InvariantCulture);
        C_repart_ratio = float.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100005, "value"), System.Globalization.CultureInfo.InvariantCulture);
        RecruitmentcostSourceType = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100006, "value"));
        RecruitCHeroCostSourceNumber = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100007, "value"));
        RecruitBHeroCostSourceNumber = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100008, "value"));
        RecruitAHeroCostSourceNumber = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100009, "value"));
        RecruitSHeroCostSourceNumber = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100010, "value"));
        UpGradeHeroNeedItemType = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100011, "value"));
        UpGradeHeroNeedItemNumber = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100012, "value"));
        UpGradeHeroNeedSourceType = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100013, "value"));
        UPGradeHeroNeedSourceNumber = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100014, "value"));
        Treasure_equiped_count = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100015, "value"));
        PVPPointCanChangeTime = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100016, "value"));
        // The row ids are not contiguous: 100076 follows 100016, and the fight CD parameters use
        // 100119 to 100121.
        Captain_Skill_Tips_Level = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100076, "value"));

        FightCDParameter_x = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100119, "value"));
        FightCDParameter_y = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100120, "value"));
        FightCDParameter_z = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100121, "value"));
    }

    public void InitGlobalConfigs()
    {
		// The flag is set before any loading happens. So a second call returns at once, even if
		// the first call threw partway through and left later fields unset.
		if(bAlreadyInit)
            return;
		bAlreadyInit = true;
        // Table values load first. None of them share a field with the file keys below.
        InitShareGlobalConfigs();
        string szConfigFile = "Config/GameConfig.txt";
        // The path has no extension, as a Resources-style load by asset name. The whole file is
        // read as one text block.
        string strContext = Util.LoadResource<TextAsset>(szConfigFile).text;
        char[] splitKey = {'\r', '\n'};
        // Splitting on both '\r' and '\n' with RemoveEmptyEntries handles LF and CRLF line ends
        // alike and drops blank lines. This also means every remaining line has at least one
        // character.
        var lineList = strContext.Split(splitKey, System.StringSplitOptions.RemoveEmptyEntries);
        for(int i=0; i<lineList.Length; ++i)
        {
            // A line whose first character is '/' is a comment and is skipped. Indexing [0] is
            // safe because empty lines were removed above.
            if(lineList[i][0] == '/')
                continue;
            char[] splitKeyEquals = {'='};
            // For example, "LoginServerPort=8000" splits into ["LoginServerPort", "8000"]. Only
            // kv[0] and kv[1] are used, so any text after a second '=' is ignored.
            var kv = lineList[i].Split(splitKeyEquals, System.StringSplitOptions.RemoveEmptyEntries);
            // Keys are matched exactly and case-sensitively. A key with no case here falls through
            // and is ignored.
            switch(kv[0])
            {
                case "LoginServerIpv4":
                    LoginServerIpv4 = kv[1];
                    break;
                case "LoginServerPort":
                    LoginServerPort = int.Parse(kv[1]);
                    break;
                case "IsAuditServer":
                    IsAuditServer = int.Parse(kv[1]);
                    break;
                case "BarrackCheckBattleInterval":
                    // A float.Parse call with no culture argument uses the current culture's
                    // number format. Only the cases that pass InvariantCulture are fixed to '.' as
                    // the decimal separator.
                    BarrackCheckBattleInterval = float.Parse(kv[1]);
                    break;
                case "MaxPathFindCountPerFrame":
                    MaxPathFindCountPerFrame = int.Parse(kv[1]);
                    break;
                case "MaxSearchEnemyCountPerFrame":
                    MaxSearchEnemyCountPerFrame = int.Parse(kv[1]);
                    break;
                case "FightSpeedUpmultipleForNormal":
                    FightSpeedUpmultipleForNormal = float.Parse(kv[1]);
                    break;
                case "FightSpeedUpmultipleForMonthCard":
                    FightSpeedUpmultipleForMonthCard = float.Parse(kv[1]);
                    break;
                case "CaptainRotateSpeed":
                    CaptainRotateSpeed = float.Parse(kv[1]);
                    break;
                case "NormalPawnRotateSpeed":
                    NormalPawnRotateSpeed = float.Parse(kv[1]);
                    break;
                case "RefreshPathInterval":
                    RefreshPathInterval = float.Parse(kv[1]);
                    break;
                case "SearchEnemyInterval":
                    SearchEnemyInterval = float.Parse(kv[1]);
                    break;
                case "GridSizeForBuilding":
                    GridSizeForBuilding = int.Parse(kv[1]);
                    break;
                case "GridSizeForPath":
                    GridSizeForPath = int.Parse(kv[1]);
                    break;
                case "RoleGridCountForPath":
                    RoleGridCountForPath = int.Parse(kv[1]);
                    break;
                case "TotalProduceAbility":
                    TotalProduceAbility = int.Parse(kv[1]);
                    break;
                case "SceneGridPlaneYOffset":
                    SceneGridPlaneYOffset = float.Parse(kv[1]);
                    break;
                case "BuildingGridPlaneYOffset":
                    BuildingGridPlaneYOffset = float.Parse(kv[1]);
                    break;
                case "EnemyFlagScale":
                    EnemyFlagScale = int.Parse(kv[1]);
                    break;
                case "RoleGridCostMultiple":
                    RoleGridCostMultiple = int.Parse(kv[1]);
                    break;
                case "RoleGridCostMultipleAdd":
                    // InvariantCulture here, so "0.5" reads as one half on any locale.
                    RoleGridCostMultipleAdd = float.Parse(kv[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "RoleAreaCostMultiple":
                    RoleAreaCostMultiple = int.Parse(kv[1]);
                    break;
                case "RoleAreaCostMultipleAdd":
                    RoleAreaCostMultipleAdd = float.Parse(kv[1]);
                    break;
                case "WidthForPlaceArmySide":
                    WidthForPlaceArmySide = int.Parse(kv[1]);
                    break;
                case "HightForPlaceArmySide":
                    HightForPlaceArmySide = int.Parse(kv[1]);
                    break;
                case "WidthForPlaceArmyMiddle":
                    WidthForPlaceArmyMiddle = int.Parse(kv[1]);
                    break;
                case "HightForPlaceArmyMiddle":
                    HightForPlaceArmyMiddle = int.Parse(kv[1]);
                    break;
                case "RestoreRate":
                    RestoreRate = float.Parse(kv[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                // The file key is upper-case "INJURED_POWER", while the field is Injured_power.
                // The file must use the upper-case spelling.
                case "INJURED_POWER":
                    Injured_power = int.Parse(kv[1]);
                    break;
                case "MinPowerForBattle":
                    MinPowerForBattle = float.Parse(kv[1]);
                    break;
                case "PowerSubFactorForBattleSuccess":
                    PowerSubFactorForBattleSuccess = float.Parse(kv[1]);
                    break;
                case "PowerSubFactorForBattleFail":
                    PowerSubFactorForBattleFail = float.Parse(kv[1]);
                    break;
                case "FightTimePerRound":
                    FightTimePerRound = int.Parse(kv[1]);
                    break;
                case "MainBasePositionInMap":
                    MainBasePositionInMap = int.Parse(kv[1]);
                    break;
                case "CameraFocusXPositionForFight":
                    CameraFocusXPositionForFight = float.Parse(kv[1]);
                    break;
                case "CameraFocusZPositionForFight":
                    CameraFocusZPositionForFight = float.Parse(kv[1]);
                    break;
                case "MainSceneName":
                    MainSceneName = kv[1];
                    break;
                case "MainBaseDefenseFigntSceneName":
                    MainBaseDefenseFigntSceneName = kv[1];
                    break;
                case "WorkerCount":
                    WorkerCount = int.Parse(kv[1]);
                    break;
                case "BaseBuildingMaxLevel":
                    BaseBuildingMaxLevel = int.Parse(kv[1]);
                    break;
                case "DefenseBuildingList":
                    {
                        // For example, "DefenseBuildingList=101|102||103" adds 101, 102 and 103 in
                        // that order, because the empty segment is dropped. The next two list
                        // cases parse the same way.
                        char[] splitKey1 = {'|'};
                        var list = kv[1].Split(splitKey1, System.StringSplitOptions.RemoveEmptyEntries);
                        foreach(var item in list)
                        {
                            DefenseBuildingList.Add(int.Parse(item));
                        }
                        break;
                    }
                case "FunctionBuildingList":
                    {
                        char[] splitKey1 = {'|'};
                        var list = kv[1].Split(splitKey1, System.StringSplitOptions.RemoveEmptyEntries);
                        foreach(var item in list)
                        {
                            FunctionBuildingList.Add(int.Parse(item));
                        }
                        break;
                    }
                case "PitfallBuildingList":
                    {
                        char[] splitKey1 = {'|'};
                        var list = kv[1].Split(splitKey1, System.StringSplitOptions.RemoveEmptyEntries);
                        for(int j=0; j<list.Length; ++j)
                        {
                            PitfallBuildingList.Add(int.Parse(list[j]));
                        }
                        break;
                    }
                case "PreStartGameTime":
                    PreStartGameTime = int.Parse(kv[1]);
                    break;
                case "DamageCalculateFactor":
                    DamageCalculateFactor = float.Parse(kv[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
            }
        }
    }

    /// <summary>
    /// Does nothing on uninit. The parsed values and the bAlreadyInit flag stay as they are.
    /// </summary>
    public override void OnUninitSingleton()
    {
    }
}
