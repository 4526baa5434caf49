/*
 * Turns hero table rows into a fully initialised army hero and keeps its army state: InitById keys
 * every table read on a first-level row derived from the data ID, and InitByMsg runs InitById
 * before applying server state on top. Other methods derive upgrade and experience figures from
 * the same tables. AddTalentForTrigger groups talents by trigger type and warms the resource cache
 * for each one, pooling inactive copies of its effects. AchievementData is a plain pair of
 * integers with no behaviour here.
 */
using Common.Base;
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class AchievementData
{
    public int id;
    public int dataID;
}

[Serializable]
public class ArmyHeroData : HeroData
{



    /// <summary>
    /// Set only in InitById as the data ID with its last two digits replaced by 01, so all static
    /// table lookups use the first-level row.
    /// </summary>
    private int fisrtLevelHeroID;//1级ID
    #region skill init

    #endregion
    #region test data begin
    public HeroGrowthFactor growthFactors = new HeroGrowthFactor();
    public bool ifInDefence = false;//是否在防守  是则显示Xx要塞防守
    public bool ifInBattle = false;//是否出战   是则显示XX参战中
    /// <summary>
    /// Starts at -1, but InitByMsg stores 100000 when the hero is not defending, so "not defending"
    /// has two values depending on whether InitByMsg has run.
    /// </summary>
    public long defenceBarrackId = -1;//防守位置:要塞，-1为默认值
    public int level = 1;//英雄等级
    #endregion

    //remark=英雄游戏内简介
    public string remark;

    public int sampleid;//品，对应颜色的Sample.RGB值
    public int grade;//品级
    public int type;//1近战 2远程 3医疗 4器械 --用于:要塞中最下方的兵种类型..
    public int command;//带兵量
    public int soliderid;//兵种ID 
    public int soliderCarryCeiling;//兵种携带上限


    public int upgradecostGoldNumber;
    public int[] upgradecostItemsTypes;//对应道具类型
    public int[] upgradecostItemsNumber;//对应道具数量
    public int recruitmentcost;
    public int recruitmentcostnumber;
    public int upgradecostheronum;//升阶消耗武将数量
    public int upgradecostheroid;//升阶消耗武将
                                 //升级消耗经验(q列), 取武将等级对应的品级，在等级表里对应的值
    public int upLevelCostExp;//升级消耗经验(q列)
                              //需要的Level
    public int requirebaselvl;


    public int selectivetype;//兵种种类

    public int[] positiveTalent;//正面特质


    #region 力量和成长系数
    public int talentCurrentLv;//天赋当前等级
    #region test begin 
    public int currentPower;//当前体力值  //不受体力值上限限制 比如上限100 10点体力 +20体力== 30体力
    public int recovertm;//恢复体力值时间
    /// <summary>
    /// 训练开始时间 单位毫秒 必须要长整型 当前时间判断为：0L
    /// </summary>
    public ulong trainingtime;//训练开始的时间
    #endregion
    #endregion


    private int commandid;


    //军团武将出阵序位
    public int GoOutOrder;

    public string Stroy;
    public string Access;


    //SkillStoneId	技能石库Id	对应技能石序列
    //SkillStoneNumber	消耗技能石数量
    public int SoulReturn;


    public int skillstoneid;      //对应技能石序列
    public int skillstonenum;      //消耗技能石数
    public int maxlv;
    public string headIcon_rect;        //出阵英雄选择界面的头像
    public string headIcon_square;
    public string fullIcon;             //进入经脉界面的全身像

    public int unlockPhoto;//解锁的题材
    public int[] canUseChancels;//可用的将印
    public int manuallevel;
    public int suc_rate;//培养成功率


    public int curHaveExp;//当前有的经验值
    public string typetest;//临时使用 测试使用

    public int ifUseInGuide;//是否出现在引导武将列表里

    /// <summary>
    /// Filled only by AddTalentForTrigger and handed out by reference from GetTalentsForTrigger;
    /// nothing here clears it, so repeated adds keep accumulating.
    /// </summary>
    private Dictionary<TalentTriggerType, List<TalentData>> mTalentForTrigger = new Dictionary<TalentTriggerType, List<TalentData>>();


    #region Instence Methods
    //得到Base_Hero表中的GUID
    public int GetfisrtLevelHeroID()
    {
        return fisrtLevelHeroID;
    }
    public override int GetTotalSoldierNumber()//总带兵数
    {
        // Integer division truncates: command 250 with NeedCommander 20 gives 12, and a
        // NeedCommander of 0 would throw DivideByZeroException.
        int needCommander = Common.Base.Singleton<SoldiersManager>.GetInstance().GetSoldier(soliderid).NeedCommander;
        return command / needCommander;
    }
    public override int GetCurSoldierCount()//当前带兵量
    {
        return currentsoliderNumber;
    }
    public void SetCurSoliderCount(int count)
    {
        this.currentsoliderNumber = count;

        // The broadcast carries heroID (the table data ID), not the instance id, and fires on
        // every call, including the one made during InitByMsg.
        Messenger.Broadcast<object>("SOLDIER_NUMBER_CHANGE",this.heroID);
    }

    // 检测英雄是否可升阶 条件为英雄是否发生满级满技能
    // 达到升阶等级
    public bool CheckMeIfUpGradeEnable()
    {
        bool ifLevelFull = false;
        bool ifTalentFull = false;
        bool ifCanUpGrade = false;

        //检测等级
        ifLevelFull = this.level == this.maxlv;
        //检测技能
        int curMeTalentMaxLevel =
        Common.Base.Singleton<TableDataManager>.GetInstance().talentTable.GetInt(this.
        talentID, "maxlv");

        // Talent level must exactly equal the talent table's maxlv for talentID.
        ifTalentFull = (curMeTalentMaxLevel == this.talentCurrentLv);
        //检测是否达到升阶等级限制
        ifCanUpGrade = this.grade < Common.Base.Singleton<ArmyHeroManager>.GetInstance().maxHeroGrade;

        // The branch only reduces to requiring all three checks: e.g. level 60 of 60, talent 5 of
        // 5 and grade 3 below a maxHeroGrade of 5 gives true, and any one failure gives false.
        if (ifCanUpGrade && ifLevelFull && ifTalentFull)
        {
            ifCanUpGrade = true;
        }
        else
        {
            ifCanUpGrade = false;
        }
        return ifCanUpGrade;
    }


    //升级到英雄达到限制等级 还需要当前经验
    public int GetUpLevelLimitLv()
    {
        return this.maxlv;
    }
    public int GetUpLevelToLimitNeedExp()
    {
        // Reads the uplevel table column "p" plus grade at row maxlv and at row level, and takes
        // their difference; with grade 2, values 50000 and 20000 give 30000.
        int totalExp = Common.Base.Singleton<TableDataManager>.GetInstance().uplevelid.GetInt(this.maxlv,string.Format( "p{0}",this.grade)) -
        Common.Base.Singleton<TableDataManager>.GetInstance().uplevelid.GetInt(this.level,string.Format("p{0}",this.grade));
        // Experience already held is subtracted without clamping: 30000 minus 1500 gives 28500,
        // and the result goes negative if curHaveExp exceeds the gap.
        int needExp = totalExp - (this.curHaveExp);
        return needExp;
    }
    public int GetUpSkillLimit()
    {
        return Common.Base.Singleton<TableDataManager>.GetInstance().talentTable.GetInt(this.talentID,"maxlv");
    }

    /// <summary>
    ///  根据类型添加特质
    ///  TalentData [triggerType=2/3/4/5/12/13 默认为triggerType=1]
    /// </summary>
    /// <param name="type"></param>
    /// <param name="talent"></param>
    /// <param name="talentLevel"></param>
    /// <param name="ownerArmyData"></param>
    /// <param name="impactLevelChangeByTalent"></param>
    public void AddTalentForTrigger(TalentTriggerType type, int talent, int talentLevel, ArmyData ownerArmyData, bool impactLevelChangeByTalent)
    {
        // Talent IDs of zero or below are ignored, so nothing is added or pre-cached.
        if (talent <= 0)
            return;
        // An existing key reuses its list (rebuilt if it was null), and a new key gets a fresh
        // list; both paths initialise a new TalentData and pre-cache it.
        if (mTalentForTrigger.ContainsKey(type))
        {
            if (mTalentForTrigger[type] == null)
                mTalentForTrigger[type] = new List<TalentData>();
            TalentData data = new TalentData();
            data.InitTalentData(talent, talentLevel, ownerArmyData, impactLevelChangeByTalent);
            mTalentForTrigger[type].Add(data);
            PreCacheResource(data);
        }
        else
        {
            TalentData data = new TalentData();
            data.InitTalentData(talent, talentLevel, ownerArmyData, impactLevelChangeByTalent);
            List<TalentData> list = new List<TalentData>();
            list.Add(data);
            mTalentForTrigger.Add(type, list);
            PreCacheResource(data);
        }
    }

    /// <summary>
    /// 预加载普通技能文件
    /// </summary>
    /// <param name="skillID">获得了技能ID</param>
    public static void PreCacheNormalSkillResource(int skillID)
    {
        string eff = Common.Base.Singleton<TableDataManager>.GetInstance().skillsTable.GetString(skillID, "effects");//技能模型
        string sound = Common.Base.Singleton<TableDataManager>.GetInstance().skillsTable.GetString(skillID, "sound");//技能音效
        string haloEffect = Common.Base.Singleton<TableDataManager>.GetInstance().skillsTable.GetString(skillID, "haloeffect");//武将出阵时 脚下特效

        // An empty string or "-1" in a skill column means no resource, so no path is built.
        if (eff.Length > 0 && eff != "-1")
        {
            string effectFilePath = "Prefab/Skills/" + eff;

            Common.Base.MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddSkillGameObjectCache(effectFilePath);
        }

        // The sound name is passed on without the empty or "-1" check used for the effects.
        Common.Base.MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddAudioClipCache(sound);

        if (haloEffect.Length > 0 && haloEffect != "-1")
        {
            string skillHaloEffectFilePath = "Prefab/Skills/halo/" + haloEffect;

            GameObject resource = Util.LoadResource<GameObject>(skillHaloEffectFilePath);

            // Each call loads the halo prefab once and adds nine more inactive instances under the
            // same path key; nothing here checks whether that path is already pooled.
            for (int preCacheCount = 0; preCacheCount < 9; preCacheCount++)
            {
                GameObject skillHaloEffect = GameObject.Instantiate(resource) as GameObject;
                skillHaloEffect.SetActive(false);
                Common.Base.MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddCanCircleUseResource(skillHaloEffectFilePath, skillHaloEffect);
            }
        }
    }


    /// <summary>
    ///  预加载技能文件
    /// </summary>
    /// <param name="data">获得的技能数据</param>
    private void PreCacheResource(TalentData data)
    {

        #region PRE_LOAD
        // The trigger sound is cached unconditionally; the trigger effect is pooled only when its
        // name is non-empty and not "-1".
        Common.Base.MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddAudioClipCache(data.TriggerSoundName);
        if (data.TriggerEffectName.Length > 0 && data.TriggerEffectName != "-1")
        {
            string filePath = "Prefab/Effects/" + data.TriggerEffectName;
            GameObject resorce = Util.LoadResource<GameObject>(filePath);

            // Eight inactive copies of the trigger effect are created and handed to the pool keyed
            // by the Prefab/Effects path.
            for (int preCacheCount = 0; preCacheCount < 8; preCacheCount++)
            {
                GameObject skill = GameObject.Instantiate(resorce) as GameObject;
                skill.SetActive(false);
                Common.Base.MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddCanCircleUseResource(filePath, skill);
            }
        }
        #region PRE_SKILL
        //预热 技能
        if (data.TriggerSkillID > 0)//是否要释放技能
        {
            // Per-level skill rows follow the base ID: TriggerSkillID 3001 at TalentLevel 3
            // pre-caches skill 3003.
            int skillID = data.TriggerSkillID + data.TalentLevel - 1;
            PreCacheNormalSkillResource(skillID);
        }
        #endregion
        #region PRE_Summon
        //预加载出场特效
        if (data.SummonData != null && data.SummonData.effects.Length > 0 && data.SummonData.effects != "-1")
        {
            string filePath = "Prefab/Skills/" + data.SummonData.effects;
            GameObject resorce = Util.LoadResource<GameObject>(filePath);


            for (int preCacheCount = 0; preCacheCount < 8; preCacheCount++)
            {
                GameObject skill = GameObject.Instantiate(resorce) as GameObject;
                skill.SetActive(false);
                Common.Base.MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddCanCircleUseResource(filePath, skill);
            }
        }
        #endregion

        #endregion
    }
    #endregion

    public override void InitById(int Id, int iDataId)
    {
        id = Id;
        this.heroID = iDataId;
        // Integer division drops the last two digits: 10020507 / 100 * 100 + 1 gives 10020501.
        this.fisrtLevelHeroID = iDataId / 100 * 100 + 1;
        TableInfo info = Common.Base.Singleton<TableDataManager>.GetInstance().heroesTable;
        if (info != null)
        {
            // Level is the seventh and eighth decimal digits of the data ID, e.g. "10020507" gives
            // "07", which is 7. IDs shorter than eight digits make Substring throw
            // ArgumentOutOfRangeException.
            level = int.Parse(iDataId.ToString().Substring(6, 2));
            name = info.GetString(fisrtLevelHeroID, "name");
            remark = info.GetString(fisrtLevelHeroID, "remark");//英雄游戏简介
            grade = info.GetInt(fisrtLevelHeroID, "grade");
            type = info.GetInt(fisrtLevelHeroID, "type");

            moveAI.MoveSpeed = info.GetInt(fisrtLevelHeroID, "movespeed");//移动速度

            // Only an attacktypes value of 1 maps to DamageType 1; every other value, including 0,
            // maps to 2.
            damage.Type = (DamageType)(info.GetInt(fisrtLevelHeroID, "attacktypes") == 1 ? 1 : 2);

            selectivetype = info.GetInt(fisrtLevelHeroID, "selectivetype");//兵种类型
                                                                           //右上角的兵种 单体群体都用这个图标

            attack.arange = info.GetInt(fisrtLevelHeroID, "attackrange");
            attack.ainterval = info.GetInt(fisrtLevelHeroID, "attacktime");

            headIcon_rect = info.GetString(fisrtLevelHeroID, "portrait");
            headIcon_square = info.GetString(fisrtLevelHeroID, "fighthead");
            fullIcon = info.GetString(fisrtLevelHeroID, "bigphoto");


            //索敌最小距离一定为0
            searchEnemy.MinSearchRange = 0;

            #region 成长系数

            growthFactors.attackfactor = info.GetFloat(fisrtLevelHeroID, "atka");
            damage.FightObjectTypeOfOwner = FightObjectType.HERO_SOLDIER;
            // Growth factors come from the first-level row, but the stat conversion is passed
            // heroID, the full data ID, so the result can vary with level.
            damage.baseDamage = (int)Util.GetCoefficientConversionResult(info, heroID, growthFactors.attackfactor, 0, "attack", "int");
            growthFactors.defencefactor = info.GetFloat(fisrtLevelHeroID, "defa");
            damage.guard = (int)Util.GetCoefficientConversionResult(info, heroID, growthFactors.defencefactor, 0, "defense", "int");
            growthFactors.lifefactor = info.GetFloat(fisrtLevelHeroID, "lifea");
            attackable.hp = (int)Util.GetCoefficientConversionResult(info, heroID, growthFactors.lifefactor, 0, "life", "int");
            growthFactors.MagicDamageFactor = info.GetFloat(fisrtLevelHeroID, "maga");
            damage.magicalDamageDec = (float)Util.GetCoefficientConversionResult(info, heroID, growthFactors.MagicDamageFactor, 0, "magicresistance", "float");
            int[] attackType = info.GetIntArray(fisrtLevelHeroID, "refraintype");//，	vht,sht	对兵种的伤害加成类型
            int[] attackValue = info.GetIntArray(fisrtLevelHeroID, "refrainvalue");//，	vhx,shx	伤害值。单位：千分比
            damage.AttackIncreaseParameter.Clear();
            // Stops at the first non-positive type, so later entries are ignored. Values are read
            // by the same index, so the value array must be at least as long; the per-mille value
            // 250 becomes 0.25.
            for (int i = 0; i < attackType.Length; i++)
            {
                if (attackType[i] <= 0)
                {
                    break; //值是0视为无效值
                }
                //拥有这个攻击类型做出的伤害值增伤
                damage.AttackIncreaseParameter.Add(attackType[i],
                    attackValue[i] / 1000.0F);
            }


            int[] attackTypeBy = info.GetIntArray(fisrtLevelHeroID, "byrefraintype");//，	vhbht		对攻击力的防御类型
            int[] attackValueBy = info.GetIntArray(fisrtLevelHeroID, "byrefrainvalue");//，	vhbx,shbx	攻击力防御值。单位：千分比
            damage.AttackDecreaseParameter.Clear();
            // Same rules as the increase table: the list is cleared, stops at the first
            // non-positive type, and per-mille values are divided by 1000.
            for (int i = 0; i < attackTypeBy.Length; i++)
            {
                if (attackTypeBy[i] <= 0)
                {
                    break; //值是0视为无效值
                }
                //拥有这个攻击类型做出的伤害值的减伤
                damage.AttackDecreaseParameter.Add(attackTypeBy[i],
                    attackValueBy[i] / 1000.0F);
            }
            #endregion

            //天赋	@int
            positiveTalent = info.GetIntArray(fisrtLevelHeroID, "special");

            talentID = info.GetInt(fisrtLevelHeroID, "talent");


            soliderid = info.GetInt(fisrtLevelHeroID, "soliderid");
            // Soldier rows follow the base soldier ID by level: base 2001 at level 7 gives 2007.
            soliderid += level - 1;
            attack.bIsAir = info.GetInt(fisrtLevelHeroID, "airtroop") > 0 ? true : false;
            attack.bCanAttackAir = info.GetInt(fisrtLevelHeroID, "airtarget") > 0;
            attack.AttackPriors.Clear();
            int[] attackPriors = info.GetIntArray(fisrtLevelHeroID, "attackfirst");
            // Priority targets are kept in table order up to the first non-positive entry, after
            // the list is cleared so that a second init does not append duplicates.
            for (int i = 0; i < attackPriors.Length; i++)
            {
                if (attackPriors[i] <= 0)
                {
                    break;
                }
                attack.AttackPriors.Add(attackPriors[i]);
            }
            attack.AttackPriorRange = info.GetInt(fisrtLevelHeroID, "attackfirstrange");
            modelID = info.GetInt(fisrtLevelHeroID, "modelid");

            // Runs only after modelID has been set from the table.
            InitFromModelTable(this.modelID);
            commandid = info.GetInt(fisrtLevelHeroID, "commandid");
            // Command comes from the command table column named "lvl" plus the level, e.g. "lvl7".
            command = Common.Base.Singleton<TableDataManager>.GetInstance().commandTable.GetInt(commandid, "lvl" + level);
            upgradecostGoldNumber = info.GetInt(fisrtLevelHeroID, "upgradecostgold");
            upgradecostItemsTypes = info.GetIntArray(fisrtLevelHeroID, "upgradecostitemtype");
            upgradecostItemsNumber = info.GetIntArray(fisrtLevelHeroID, "upgradecostitemamount");
            upgradecostheroid = info.GetInt(fisrtLevelHeroID, "upgradecostheroid");
            upgradecostheronum = info.GetInt(fisrtLevelHeroID, "upgradecostheronum");
            maxlv = info.GetInt(fisrtLevelHeroID, "maxlv");
            // Experience for the next level is read from row level + 1 in column "q" plus grade;
            // at or above maxlv it is 0.
            if (level < maxlv)
            {
                upLevelCostExp = Common.Base.Singleton<TableDataManager>.GetInstance().uplevelid.GetInt(level + 1, "q" + grade);
            }
            else
            {
                upLevelCostExp = 0;
            }
            Stroy = info.GetString(fisrtLevelHeroID, "story");
            Access = info.GetString(fisrtLevelHeroID, "access");

            skillstoneid = info.GetInt(fisrtLevelHeroID, "skillstoneid");
            skillstonenum = info.GetInt(fisrtLevelHeroID, "skillstonenum");

            unlockPhoto = info.GetInt(fisrtLevelHeroID, "userheadid");
            canUseChancels = info.GetIntArray(fisrtLevelHeroID, "jiangyin");

            typetest = info.GetString(fisrtLevelHeroID,"typetest");
        }
    }

    /// <summary>
    /// 从协议数据初始化英雄
    /// </summary>
    /// <param name="msg"></param>
    public void InitByMsg(NetProto.msg_Heros msg)
    {
        // InitById goes first because it overwrites every table-derived field; the message values
        // below must be applied after it or they would not survive.
        this.InitById((int)msg.id, (int)msg.dataid);
        //出战状态 (是要塞状态或者上阵状态) 区分出站 no in defence
        ifInBattle = Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetCurBattleHeroIds().Contains((int)msg.id);
        //是否在防护中
        if (msg.state != 100000)
        {
            ifInDefence = true;
            defenceBarrackId = msg.state;
        }
        else
        {
            ifInDefence = false;
            defenceBarrackId = 100000;
        }
        // Goes through the setter, so a SOLDIER_NUMBER_CHANGE broadcast is sent while the hero is
        // still being initialised.
        SetCurSoliderCount((int)msg.soldiercount);
        GoOutOrder = (int)msg.seq;
        talentCurrentLv = (int)msg.skilllv;
        suc_rate = (int)msg.suc_rate;
        curHaveExp = (int)msg.hero_exp;
    }


    /// <summary>
    /// 特质添加到各个触发时机里
    /// </summary>
    public Dictionary<TalentTriggerType, List<TalentData>> GetTalentsForTrigger()
    {
        // Returns the live dictionary, so a caller's changes to it or its lists change this hero's
        // talents.
        return mTalentForTrigger;
    }
}
