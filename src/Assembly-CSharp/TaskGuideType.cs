public enum TaskGuideType
{
    /// <summary>
    /// Codes group by hundreds: 1xx buildings, 2xx heroes, 4xx traps and totems, 10xx combat, 14xx
    /// family. Non is -1, so the default 0 is Complete_All.
    /// </summary>
    Non = -1,
    Complete_All = 0,   //完成全部
    Building = 101,	 //建筑物
    Building_Upgrade =102,  //建筑物升级

    Hero = 201,     //英雄
    Hero_LvUp = 202,    //英雄升级
    Hero_QualityUp =203,   //英雄品阶提升
    Hero_SkillUp =204, //英雄技能升级

    Add_Friend=301, //添加好友

    Trap_Totem=401,	//陷阱图腾
    Trap_LvUp=402,	//陷阱升级
    Trap_Evolution=403,	//陷阱进化

    Totem_LvUp=404,	//图腾升级
    Totem_Evolution=405,	//图腾进化

    Resource_Upgrade=501,	//资源建筑升级
    Treasure_Upgrade=601,	//宝物升级
    Treasure_Upgrade_LvUp=602,	//宝物升级
    Treasure_Upgrade_Evolution=603,	//宝物进化

    Tavern_Recruit=701,    //酒馆招募
    Captain = 801,  //将领
    Captain_LvUp = 802,   //将领升级
    Captain_SkillUp = 803,  //将领技能升级

    Registration = 901,//签到
    
    Combat_Pve = 1001,//征途
    Combat_Iron_Throne = 1002,//铁王座
    Combat_Reward = 1003,//悬赏
    Combat_Defense = 1004,//防卫

    Holy_Clifford=1101,//圣堂
    
    Game_of_Thrones=1201,//权游
    Big_Map_Journal=1202,//大地图活动
    Hero_Tale=1301,//英雄传奇
    Family=1401,//家族
    Family_Sign=1402,//家族签到
    Family_Donate=1403,//家族捐献
    Family_Assistance=1404//家族拉取
}
