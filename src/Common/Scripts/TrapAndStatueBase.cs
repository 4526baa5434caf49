/*
 * Data for a trap, tower or statue building. It decodes a packed table ID into a base row, level
 * and quality, loads stats and per-quality values from the trigger table, ranks pieces against
 * each other, and applies configured impacts to targets. In the packed ID the last two digits are
 * the quality and the two before them are the level; dataId keeps the ID with the quality digits
 * zeroed. Per-quality arrays such as attack, defense, life and the impact rows are indexed by
 * Quality, so Quality must already be set when InitById reads them.
 */
using UnityEngine;
using Common.Base;

using ProtoBuf;

[System.Serializable]
public class TrapAndStatueBase : MapBuilding
{
    public int OnlyId;
    public bool IsSet;
    public int Quality; //品质
    public int TriggerRange;
    public int EffectRange;
    public DefenseFunctionBuildingEffectTarget EffectTarget;
    public DefenseFunctionBuildingEffectTargetType EffectTargetType;
    public DefenseFunctionBuildingVisibleType VisibleType;
    public int[] Duration; //持续时间
    public int Interval;
    public int[] SummonID;
    public int[] Impacts;
    public string Icon;
    public string TriggerEffect;
    public int Airtrigger;//1表示触发对象可包含空中单位
    public int Airtarget;//1表示效果对象可包含空中单位
    public bool bEffectAir;//塔是否可效果空中
    public int[] Life;
    public int GainplayerExp;
    public int[] Evolvecost;//基础升级货币类型	见表clientAddCostsourceId
    public int[] Funcbuildinglv;
    public int[] UpCostresourceType;
    public int[] UpCostresourceAmount;
    public int[] Delgettype;
    public int[] Delgetnum;
    public int UpDiamond;

    /// <summary>
    /// Six impact rows, impact1 to impact6, each holding one impact ID per quality.
    /// </summary>
    protected int[][] mImpacts;
    public int[] mUIModelScale;
    public string Desc;
    public int DifferentType;//1是陷阱，2是箭塔和石像，根据传过来的表的dataId判断
    /// <summary>
    /// Level is read from dataId, so 30010200 % 10000 / 100 gives 2.
    /// </summary>
    public int Level
    {
        get
        {
            int level = dataId % 10000 / 100;
            return level;
        }
    }
    
    /// <summary>
    /// Splits a packed ID: 30010203 gives dataId 30010200, level 2 and quality 3. Only the display
    /// strings and DifferentType are loaded here.
    /// </summary>
    public void InitByDataId(int idataId)
    {
        dataId = idataId / 100 * 100;
        LevelNum = idataId % 10000 / 100;
        Quality = idataId % 100;
        
        TableInfo info = TableDataManager.GetInstance().triggerTable;
        Icon = info.GetString(dataId, "listpic");
        Name = info.GetString(dataId, "name");
        Desc = info.GetString(dataId, "represent");
        DifferentType = Util.GetHighestBitOfPitfallOrTotemID(dataId);
    }
    
    /// <summary>
    /// Sets the IDs and level from the packed ID but leaves Quality unchanged. If the table is
    /// missing or lacks iDataId, it returns with only those values set. Stats are read from the row
    /// for the quality-stripped dataId.
    /// </summary>
    public override void InitById(int iBuildingId, int iDataId)
    {
        OnlyId = iBuildingId;
        id = iBuildingId;
        dataId = iDataId / 100 * 100;
        DifferentType = Util.GetHighestBitOfPitfallOrTotemID(iDataId);
        LevelNum = iDataId % 10000 / 100;
        TableInfo info = TableDataManager.GetInstance().triggerTable;

        if (info == null || (!info.HasId(iDataId)))
        {
            return;
        }

        Name = info.GetString(dataId, "name");
        TriggerRange = info.GetInt(dataId, "triggerrange");
        EffectRange = info.GetInt(dataId, "range");
        EffectTarget = (DefenseFunctionBuildingEffectTarget)info.GetInt(dataId, "select");
        EffectTargetType = (DefenseFunctionBuildingEffectTargetType)info.GetInt(dataId, "selectivetype");
		VisibleType = (DefenseFunctionBuildingVisibleType)info.GetInt(dataId, "invisible");
        Duration = info.GetIntArray(dataId, "duration");
        SummonID = info.GetIntArray(dataId, "callid");
        Icon = info.GetString(dataId, "listpic");
        TriggerEffect = info.GetString(dataId, "triggereffect");
        Airtrigger = info.GetInt(dataId, "airtrigger");
        Airtarget = info.GetInt(dataId, "airtarget");

        damage.FightObjectTypeOfOwner = FightObjectType.PITFALL_TOTEM;
        // Attack, defense and life arrays are indexed by Quality, so each needs an entry for the
        // current quality.
        damage.baseDamage = info.GetIntArray(dataId, "attack")[Quality];
        damage.Type = info.GetInt(dataId, "attacktypes") == 1 ? DamageType.Physical : DamageType.Magic;
        damage.guard = info.GetIntArray(dataId, "defense")[Quality];
        damage.magicalDamageDec = info.GetFloat(dataId, "magicresistance");
        Life = info.GetIntArray(dataId, "life");
        attackable.hp = Life[Quality];
        model = info.GetString(dataId, "model");
        uimodel = info.GetString(dataId, "uimodel");
        uimodelfactor = info.GetIntArray(dataId, "uimodelfactor");
        attackable.heightOffset = info.GetInt(dataId, "heightoffset");
        attackable.HealthHeight = info.GetInt(dataId, "healthheight");
        attackable.attackableRange = info.GetInt(dataId, "attackablerange"); 
        attackable.scale = info.GetFloat(dataId, "scale");
        BuildingGridSize = info.GetInt(dataId, "floorspace");
        PathGridSize = info.GetInt(dataId, "floorspace1");
        destroyModel = info.GetString(dataId, "damagemodel");
        Funcbuildinglv = info.GetIntArray(dataId, "funcbuildinglv");
        CreateableType = (MapBuildingCreateableType)info.GetInt(dataId, "buildtype");
        GainplayerExp = info.GetInt(dataId, "gainplayerexp");
        SkillPowerReward = info.GetInt(dataId, "destroypoint");
        attackable.hitYOffset = info.GetInt(dataId, "hithight");
        Desc = info.GetString(dataId, "represent");
        represent = info.GetString(dataId, "represent");
        //impact
        Impacts = info.GetIntArray(dataId, "impact1");
        //模型显示比例
        mUIModelScale = info.GetIntArray(dataId, "scaling");
        Evolvecost = info.GetIntArray(dataId, "evolvecost");
        Delgettype = info.GetIntArray(dataId, "delgettype");
        Delgetnum = info.GetIntArray(dataId, "delgetnum");

        // All six impact rows are loaded here by column name, while Impacts above holds only the
        // first.
        mImpacts = new int[6][];
        for (int i = 0; i < 6; ++i)
        {
            mImpacts[i] = info.GetIntArray(dataId, string.Format("impact{0}", i + 1));
        }
    }

    /// <summary>
    /// Ranks by higher quality, then higher level, then lower dataId, then lower OnlyId; equal
    /// OnlyIds also return true.
    /// </summary>
    public bool GreaterThan(TrapAndStatueBase obj)
    {
        if (Quality > obj.Quality)
        {
            return true;
        }
        else if (Quality == obj.Quality)
        {
            if (Level > obj.Level)
                return true;

            if (Level < obj.Level)
                return false;

            if (dataId < obj.dataId)
            {
                return true;
            }
            else if (dataId > obj.dataId)
            {
                return false;
            }
            else if (OnlyId > obj.OnlyId)
            {
                return false;
            }
            return true;
        }
        return false;
    }

    public override int IsMaxLevel
    {
        get
        {
            // The level cap for this quality comes from config row 100035 + Quality, and its value
            // must parse as an integer.
            int LevelLimit = int.Parse(TableDataManager.GetInstance().configTable.GetString(100035 + Quality, "value"));
            if (!TableDataManager.GetInstance().triggerTable.HasId(dataId + 100))
            {
                // 3 means the table has no row for dataId + 100, the same piece one level up. 2
                // means LevelNum has reached the quality cap, and 1 covers everything else.
                ismaxlevel = 3;
            }
            else if (LevelNum >= LevelLimit)
            {
                IsMaxLevel = 2;
            }
            else
            {
                IsMaxLevel = 1;
            }
            return ismaxlevel;
        }
        set
        {
            ismaxlevel = value;
        }
    }

    public int[][] GetImpacts()
    {
        return mImpacts;
    }

    /// <summary>
    /// Targets without an ImpactControllerManager are left untouched.
    /// </summary>
    public void ImpactTarget(GameObject target)
    {
        ImpactControllerManager impactControllerManager = target.GetComponent<ImpactControllerManager>();
        if (impactControllerManager != null)
        {
            for (int i = 0; i < mImpacts.Length; ++i)
            {
                // Each row is expected to hold seven quality entries. The first row of any other
                // length ends the loop, so every row after it is skipped too.
                if (mImpacts[i].Length != 7)
                    break;
                // A zero or negative entry means no impact at this quality; any other entry is
                // created at the piece's Level and added to the target.
                if (mImpacts[i][Quality] > 0)
                {
                    ImpactData impactData = new ImpactData();
                    impactData.InitById(mImpacts[i][Quality], Level);
                    impactControllerManager.AddImpact(impactData, false);
                }
            }
        }
    }
}
