/*
 * Describes one soldier type at a given level, built from the soldiers table and the model table
 * for combat and UI use. InitById reads most values from the level-one row. Hit points, attack,
 * defence and magic resistance come from the row for the given level, through
 * Util.GetCoefficientConversionResult with growth factors read beforehand. InitFromModelTable then
 * fills model paths, audio, projectile and hit-area values from the model row referenced by
 * modelid. Other members report upgrade lock state, remaining upgrade time and the diamond cost to
 * finish it.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using Common.Base;

[Serializable]
    public class SoldierData
    {
        public int id;
        public int LevelOneID;
        public int level;       //当前等级
        
        //table表中的数据
        public string name;//类型名称
        public string introduce;//简介
        public float angle;

        public SoldierGrowthFactor GrowthFactor = new SoldierGrowthFactor();
        public Vector3 offset = Vector3.zero;

        public string model;
        public string uimodel;                                      // 界面显示模型

        public string headIcon;
        public string FullIcon;
        public int NeedCommander;//需要使用的领导力
        public AttackData attack = new AttackData();
        public DamageData damage = new DamageData();
        public AttackableData attackable = new AttackableData();
        public MoveAIData moveAI = new MoveAIData();
        public SearchEnemyData searchEnemy = new SearchEnemyData();
        public float ModelScale = 1f;
        //音效
        public string changeTargetAudio;
        public string selectAudio;

        public int creatcost;

        //升级消耗增长系数
        public int costgrowth;
        //升级信息
        public int upLevelStartTime;
        //升级时间
        public int upgradingtime;
        //升到别一等级需要的王座等级
        public int requirebaselvl;

        public int modelID;

        public SoldierData()
        {
        }

        /// <summary>
        /// Always false.
        /// </summary>
        public bool IsUpLevelToNowMax
        {
            get { return false; }
        }

        // 是否无法升级
        public bool IsUpLevellock 
        {
            // Locked while the player's base building level is below requirebaselvl.
            get 
            {
                return PlayerData.GetInstance().GetBaseBuildingLevel() < requirebaselvl;
            }
        }
        
        /// <summary>
        /// Each level's stats row is LevelOneID + level - 1, so a level 3 soldier with level-one ID
        /// 10100101 reads its stats from row 10100103. The default soldierLevel of 1 uses the
        /// level-one row itself.
        /// </summary>
        public void InitById(int soldierid,int levelOneSoldierID, int soldierLevel = 1)
        {
            id = soldierid;
            LevelOneID = levelOneSoldierID;
            level = soldierLevel;
            TableInfo soldierInfo=TableDataManager.GetInstance().soldiersTable;
            if (soldierInfo != null)
            {
                name = soldierInfo.GetString(LevelOneID, "name");
                introduce = soldierInfo.GetString(LevelOneID, "introduce");
                //攻击类型 1为物理攻击，2为魔法攻击
                damage.Type = soldierInfo.GetInt(LevelOneID, "attacktypes") == 1 ? DamageType.PHYSIC_DAMAGE : DamageType.MAGIC_DAMAGE;

                // Each growth factor is stored before its matching stat is computed, because that
                // call takes the factor as input.
                GrowthFactor.lifefactor = soldierInfo.GetFloat(LevelOneID, "lifea");
                attackable.hp = (int) Util.GetCoefficientConversionResult(soldierInfo, LevelOneID + level - 1, GrowthFactor.lifefactor
                    , 0, "life", "int");
                damage.FightObjectTypeOfOwner = FightObjectType.HERO_SOLDIER;   
                
                GrowthFactor.attackfactor = soldierInfo.GetFloat(LevelOneID, "atka");
                damage.baseDamage = (int) Util.GetCoefficientConversionResult(soldierInfo, LevelOneID + level - 1
                    , GrowthFactor.attackfactor, 0, "attack", "int");                
                                
                GrowthFactor.defencefactor = soldierInfo.GetFloat(LevelOneID, "defa");
                damage.guard = (int) Util.GetCoefficientConversionResult(soldierInfo, LevelOneID + level - 1
                    , GrowthFactor.defencefactor, 0, "defense", "int");

                GrowthFactor.MagicDamageFactor = soldierInfo.GetFloat(LevelOneID, "maga");
                damage.magicalDamageDec = (float) Util.GetCoefficientConversionResult(soldierInfo, LevelOneID + level - 1
                    , GrowthFactor.MagicDamageFactor, 0, "magicresistance", "float");
                
                moveAI.MoveSpeed = soldierInfo.GetInt(LevelOneID, "movespeed");
                attack.arange = soldierInfo.GetInt(LevelOneID, "attackrange");
                attack.ainterval = soldierInfo.GetInt(LevelOneID, "attacktime");
                FullIcon = soldierInfo.GetString(LevelOneID,"bigphoto");
                headIcon = soldierInfo.GetString(LevelOneID, "portrait");
                NeedCommander = soldierInfo.GetInt(LevelOneID, "needcommander");
                
                attack.bIsAir = soldierInfo.GetInt(LevelOneID, "airtroop")>0;
                attack.bCanAttackAir = soldierInfo.GetInt(LevelOneID, "airtarget")>0;

                int[] priors = soldierInfo.GetIntArray(LevelOneID, "attackfirst");
                // Priorities are read until the first zero or negative value, so [3, 5, 0, 2] adds
                // only 3 and 5.
                for (int i = 0; i < priors.Length; i++)
                {
                    if (priors[i] <= 0)
                        break;
                    attack.AttackPriors.Add(priors[i]);
                }

                attack.AttackPriorRange = soldierInfo.GetInt(LevelOneID, "attackfirstrange");
				
				creatcost = soldierInfo.GetInt(LevelOneID, "creatcost");

                costgrowth = soldierInfo.GetInt(LevelOneID, "costgrowth");

                modelID = soldierInfo.GetInt(LevelOneID, "modelid");

                InitFromModelTable(modelID);

                // The minimum search range is reset to 0 on every initialisation.
                searchEnemy.MinSearchRange = 0;
            }
        }

        //获取弹出士兵升级界面时需要用的钻石
        public int GetLevelUpSpeedUpNeedDiamondNumber()
        {
            // upgradingtime is rounded up to whole seconds before pricing: 1500 becomes 2.
            int res = 0;
            //生成数据的时候，剩余的时间应该已经计算过，如果为0可能是显示的问题
            res = DiamondManeger.GetInstance().GetNeedDiamondOneSource(Mathf.CeilToInt(upgradingtime/1000f),SourceType.Time);
            return res;
        }

        //升级剩余的时间
        public ulong GetLevelUpLeftTimeMis()
        {
            // The result is clamped to 0 once the end time has passed, so the subtraction never
            // underflows.
            ulong endTime = (ulong)upLevelStartTime + (ulong)upgradingtime;
            var now = ServerTimer.GetInstance().GetServerTime();
            return endTime > now ? endTime - now : 0UL;
        }

        //为了能与之前怪物的表结构复用，单位包含怪物的ModelData
        public void InitFromModelTable(int modelID)
        {
            // A new ModelData is loaded on each call.
            ModelData modelInfo =new ModelData();
            modelInfo.InitByID(modelID);
            uimodel = modelInfo.uimodel;
            model = modelInfo.model;
            moveAI.RotateSpeed = modelInfo.rotatespeed;
            angle = modelInfo.angle;

            // Only a throwing value of 1 marks the soldier as ranged.
            attack.bIsRemote = modelInfo.throwing == 1 ? true : false;
            attack.attackAudio = modelInfo.attacksound;
            attack.bulletInfo.bulletSpeed = modelInfo.missilesspeed;
            attack.bulletInfo.bulletModel = modelInfo.missilesmodel;
            attack.bulletInfo.hitAudio = modelInfo.hitsound;
            attackable.heightOffset = modelInfo.heightoffset;
            // heightoffset feeds both the height offset and the health bar height.
            attackable.HealthHeight = modelInfo.heightoffset;
            attackable.attackableRange = modelInfo.attackablerange;
            attackable.hitYOffset = modelInfo.hitYOffset;
            attackable.scale = modelInfo.bloodStripSize;
            attackable.deathAudio = modelInfo.deathsound;
            selectAudio = modelInfo.selectsound;

            ModelScale = modelInfo.SoldierModelScale;
            changeTargetAudio = modelInfo.changeTargetAudio;
        }
    }
