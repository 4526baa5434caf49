/// <summary>
/// 新手任务指引编号
/// </summary>
public enum TaskGuideType2
{
    /// <summary>
    /// Values are implicit: Open_Building_Level_Up is 0 and each entry adds one, so inserting or
    /// reordering entries shifts every later number.
    /// </summary>
    Open_Building_Level_Up,               //升级内政
    Open_Building_Check,                  //查看内政
    Move_Steel_Throne,                    //移动铁王座  
    Offer_A_Reward,                       //提交征召令  
    Combat_Defense,                       //去战斗防御 
    Hero_LvUp,                            //英雄升级  
    Hero_QualityUp,                       //英雄升星  
    Hero_SkillUp_1,                       //英雄主动技能升级 
    Hero_SkillUp_2,                       //英雄被动技能1级升级    
    Hero_SkillUp_3,                       //英雄被动技能2级升级 
    Hero_SkillUp_4,                       //英雄被动技能3级升级 
    Add_Friend,                           //寻找基友
    Trap_LvUp,                            //壕沟升级 
    Trap_Evolution,                       //壕沟进化 
    Totem_Evolution,                      //图腾进化
    Totem_LvUp,                           //图腾等级升级  
    Trap_Totem_Item,                      //壕沟图腾道具
    Resource_Upgrade,                     //资源建筑升级 
    Treasure_Upgrade_LvUp,                //宝具升级
    Treasure_Upgrade_LvUp_1,              //宝具升级_1
    Treasure_Upgrade_Evolution,           //宝具突破
    Treasure_Upgrade_Evolution_1,         //宝具突破_1
    Captain_LvUp,                         //四贤者升级
    Captain_SkillUp,                      //四贤者技能升级
    Game_of_Thrones,                      //权力的游戏
    Game_of_Thrones_1,                    //权力的游戏1
    Big_Map_Journal,                      //日志 
    Hero_Tale,                            //英雄故事
    Family_Join,                          //加入家族
    Family_Sign,                          //领取家族签到
    Family_Donate,                        //家族捐献
    Family_Assistance,                    //家族援助
    Family_Assistance_1,                  //家族加倍援助

    /// <summary>
    /// OPEN_BUILD_INFO follows Family_Assistance_1, so it takes the value 33.
    /// </summary>
    OPEN_BUILD_INFO,          
}
