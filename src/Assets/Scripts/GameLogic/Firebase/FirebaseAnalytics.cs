/*
 * Holds the string names for analytics data, with Param listing parameter keys and Event listing
 * event names. Both nested classes contain only static readonly strings and have no methods or
 * other state. The string values, not the field names, are what code using them passes on, so
 * editing a value changes the name under which data is recorded. Renaming a field changes no
 * recorded data.
 */
using UnityEngine;
using Common.Base;
using Common.Utils;

/// <summary>
/// 主要用预埋统计数据 类名 FirebaseAnalytics（firebase FirebaseAnalytics 主类名）
/// </summary>
public class FirebaseAnalytics
{
    /// <summary>
    /// Parameter keys. They are static readonly rather than const, so they cannot serve as switch
    /// case labels or attribute arguments, and they are read at run time.
    /// </summary>
    public class Param
    {
        /// <summary>
        /// In Param, every field name equals its value either in upper case or exactly. In this
        /// first block, up to VIRTUAL_CURRENCY_NAME, the name is the upper-case form, so ITEM_ID is
        /// "item_id".
        /// </summary>
        public static readonly string ACHIEVEMENT_ID = "achievement_id";

        public static readonly string CHARACTER = "character";

        public static readonly string TRAVEL_CLASS = "travel_class";

        public static readonly string CONTENT_TYPE = "content_type";

        public static readonly string CURRENCY = "currency";

        public static readonly string COUPON = "coupon";

        public static readonly string START_DATE = "start_date";

        public static readonly string END_DATE = "end_date";

        public static readonly string FLIGHT_NUMBER = "flight_number";

        public static readonly string GROUP_ID = "group_id";

        public static readonly string ITEM_CATEGORY = "item_category";

        public static readonly string ITEM_ID = "item_id";

        public static readonly string ITEM_LOCATION_ID = "item_location_id";

        public static readonly string ITEM_NAME = "item_name";

        public static readonly string LOCATION = "location";

        public static readonly string LEVEL = "level";

        public static readonly string SIGN_UP_METHOD = "sign_up_method";

        public static readonly string NUMBER_OF_NIGHTS = "number_of_nights";

        public static readonly string NUMBER_OF_PASSENGERS = "number_of_passengers";

        public static readonly string NUMBER_OF_ROOMS = "number_of_rooms";

        public static readonly string DESTINATION = "destination";

        public static readonly string ORIGIN = "origin";

        public static readonly string PRODUCT_CATEGORY = "product_category";

        public static readonly string PRODUCT_ID = "product_id";

        public static readonly string PRODUCT_NAME = "product_name";

        public static readonly string PRICE = "price";

        public static readonly string QUANTITY = "quantity";

        public static readonly string SCORE = "score";

        public static readonly string SHIPPING = "shipping";

        public static readonly string TRANSACTION_ID = "transaction_id";

        public static readonly string SEARCH_TERM = "search_term";

        public static readonly string TAX = "tax";

        public static readonly string VALUE = "value";

        public static readonly string VIRTUAL_CURRENCY_NAME = "virtual_currency_name";

        /// <summary>
        /// Game-specific keys start here and keep the same upper-case naming. Values are used
        /// exactly as written, so the spelling "resouce_gold" is part of the key.
        /// </summary>
        public static readonly string RESOUCE_GOLD = "resouce_gold"; //瞬间购买的金额数

        public static readonly string PURCHASE_UNIQUE = "purchase_unique"; //是否购买专属魔种  1是购买，0是否购买

        public static readonly string PURCHASE_HERO = "purchase_hero"; //是否购买专属将领  1是购买，0是否购买

        public static readonly string DATA_ID = "data_id"; //物品ID  或建筑等级或科技等级

        public static readonly string QUALITY = "quality"; //物品品质

        public static readonly string UNIX_TIME = "unix_time"; //关键数值或者时间

        public static readonly string PLAYER_LV = "player_lv"; //玩家当前等级

        public static readonly string BASE_LV = "base_lv"; //基地当前等级

        public static readonly string DIF_NUM = "dif_num"; //参数，int类型

        public static readonly string REASON = "reason"; //玩家退出游戏原因

        /// <summary>
        /// From here on each field name is identical to its value, so building_creat is
        /// "building_creat". Spellings such as "creat" and "cancle" belong to the recorded key, and
        /// changing them changes what is reported.
        /// </summary>
        public static readonly string clear_fight_cd = "clear_fight_cd"; //战斗CD购买
        public static readonly string building_creat = "building_creat"; //创建建筑
        public static readonly string building_start_lvup = "building_start_lvup"; //开始建筑升级
        public static readonly string building_speed = "building_speed"; //基地升级用宝石加速
        public static readonly string building_lvup_immediately = "building_lvup_immediately"; //建筑升级用宝石立即完成
        public static readonly string building_lvup_complete = "building_lvup_complete"; //建筑升级完成
        public static readonly string building_lvup_cancle = "building_lvup_cancle"; //建筑升级取消
        public static readonly string speed_heal = "speed_heal"; //加速治疗兵营兵种
        public static readonly string trap_totem_lvup = "trap_totem_lvup"; //陷阱战神柱升级
        public static readonly string map_res_lvup = "map_res_lvup"; //地图资源点升级
        public static readonly string res_collect = "res_collect"; //资源采集
        public static readonly string map_res_lvup_res = "map_res_lvup_res"; //地图资源点升级消耗资源
        public static readonly string map_res_lvup_res_speed = "map_res_lvup_res_speed"; //地图资源点升级用宝石加速

        /// <summary>
        /// Hero entries use the singular "hero_" prefix. Event.HEROES_REPATRIATE is
        /// "heroes_repatriate", so it and hero_repatriate are different strings.
        /// </summary>
        public static readonly string captain_buy = "captain_buy"; //招募将领
        public static readonly string hero_repatriate = "hero_repatriate"; //将领出征召回
        public static readonly string hero_lvup = "hero_lvup"; //将领升级
        public static readonly string hero_qtup = "hero_qtup"; //将领进阶
        public static readonly string hero_skill_lvup_c = "hero_skill_lvup_c"; //将领技能升级成功
        public static readonly string hero_skill_lvup_f = "hero_skill_lvup_f"; //将领技能升级失败

        public static readonly string kingdefence_clear = "kingdefence_clear"; //王城防卫时间清除宝石消耗

        public static readonly string email_access = "email_access"; //领邮件附件

        public static readonly string achievement_task_get = "achievement_task_get"; //领取成就

        public static readonly string open_big_map = "open_big_map"; //打开大地图界面

        public static readonly string buy_fight_back_times = "buy_fight_back_times"; //购买反击次数

        public static readonly string attack_load = "attack_load"; //进入战斗加载

        public static readonly string attack_calc_result = "attack_calc_result"; //战斗结果

        public static readonly string kingdefence_result = "kingdefence_result"; //王城防卫战斗结果

        public static readonly string adventure_result = "adventure_result"; //探险战斗结果

        public static readonly string invade_result = "invade_result"; //野怪袭击战斗结果

        public static readonly string legend_result = "legend_result"; //探险战斗结果

        public static readonly string map_fight_result = "map_fight_result"; //攻击大地图采集点战斗结果  befre_level--开始时部落战斗星级，
        //after_level--部落采集点战斗结束后部落战斗星级


        public static readonly string family_pve_fight_result = "family_pve_fight_result"; //公会副本战斗结果

        public static readonly string family_pve_score_reward = "family_pve_score_reward"; // 图腾塔奖励发放

        public static readonly string map_log_fight_back_result = "map_log_fight_back_result"; //地图反击战

        public static readonly string throne_fight = "throne_fight"; //王座战

        public static readonly string pvp_fight = "pvp_fight"; // pvp

        public static readonly string map_dig_collect = "map_dig_collect"; //地图采集资源

        public static readonly string remove_obstacle = "remove_obstacle"; //清除障碍

        public static readonly string map_pickup_diamond = "map_pickup_diamond"; //地图拾取钻石

        /// <summary>
        /// The tavern keys form four distinct strings, one for each mix of reputation or diamond
        /// tavern with one or ten explores.
        /// </summary>
        public static readonly string reputation_tavern_explore_one = "reputation_tavern_explore_one"; //威望酒馆单次探索

        public static readonly string reputation_tavern_explore_ten = "reputation_tavern_explore_ten"; //威望酒馆十次探索

        public static readonly string diamond_tavern_explore_one = "diamond_tavern_explore_one"; //钻石酒馆单次探索

        public static readonly string diamond_tavern_explore_ten = "diamond_tavern_explore_ten"; //钻石酒馆十次探索

        public static readonly string pveact_refresh = "pveact_refresh"; //vip副本精英刷新

        public static readonly string pveact_buy_times = "pveact_buy_times"; //vip副本精英购买次数

        public static readonly string throne_get_award = "throne_get_award"; //钢铁神座全体发放奖励

        public static readonly string throne_buy_power = "throne_buy_power"; //购买钢铁神座体力

        public static readonly string clear_battle_cd = "clear_battle_cd"; //攻城战CD购买

        public static readonly string new_task_reward_act = "new_task_reward_act"; //新手任务宝箱领取奖励，保存宝箱的阶段

        public static readonly string ji_neng_shi_he_cheng = "ji_neng_shi_he_cheng"; //技能书合成

        public static readonly string shop_buy_goods = "shop_buy_goods"; //市场购买物品

        public static readonly string shop_refresh_goods = "shop_refresh_goods"; //市场刷新物品

        public static readonly string sign_result = "sign_result"; //签到

        public static readonly string heroes_soldier_all = "heroes_soldier_all"; //提交所有武将士兵

        public static readonly string every_day_tasks_get = "every_day_tasks_get"; //领取每日任务宝箱

        public static readonly string trap_totem_decompose = "trap_totem_decompose"; //战神柱分解（scene、num和res）

        public static readonly string treasures_qtup = "treasures_qtup"; //神级神装升阶

        public static readonly string treasures_lvup = "treasures_lvup"; //神装升级

        public static readonly string items_sale = "items_sale"; //道具出售

        public static readonly string items_compose_and_use = "items_compose_and_use"; //道具合成

        public static readonly string use_gift_code = "use_gift_code"; //使用gift code

        public static readonly string warehouse_refresh = "warehouse_refresh"; //刷新神级神装仓库

        public static readonly string deadline_reward = "deadline_reward"; //领取限时活动

        public static readonly string payment = "payment"; //需要将价格转换成以美分为单位的数值， 谷歌支付需要的参数  支付人、支付金额、支付方式、支付金币

        /// <summary>
        /// Several entries from here on use camelCase or run words together, such as
        /// "coc_learn_Tech", "changeName", "onLineReward" and "donateothertrea". They are kept
        /// exactly as written, including case.
        /// </summary>
        public static readonly string mon_card_get = "mon_card_get";

        public static readonly string coc_learn_Tech = "coc_learn_Tech";

        public static readonly string changeName = "changeName";

        public static readonly string dealEvent = "dealEvent";

        public static readonly string onLineReward = "onLineReward";

        public static readonly string buyDefenceTimes = "buyDefenceTimes";

        public static readonly string unlockHolyGrid = "unlockHolyGrid";

        public static readonly string speedUpHoly = "speedUpHoly"; //诸神宝箱立即完成
        
        public static readonly string lobby = "lobby"; //报名战识


        public static readonly string receivesalary = "receivesalary";

        // 公会捐献
        public static readonly string familydonate = "familydonate";

        public static readonly string donateothertrea = "donateothertrea";

        public static readonly string familysign = "familysign";

        /// <summary>
        /// This value is "the_steel_throne", while Event.STEELHTRONE is "steelthrone", so the two
        /// strings are different and never match.
        /// </summary>
        public static readonly string the_steel_throne = "the_steel_throne";
    }

    /// <summary>
    /// Event names, declared in the same static readonly way as Param.
    /// </summary>
    public class Event
    {
        /// <summary>
        /// Each Event field name is the upper-case form of its value, so ADD_PAYMENT_INFO is
        /// "add_payment_info". STEELHTRONE is the only field whose letters differ from its value
        /// "steelthrone", so search by the value when tracing it.
        /// </summary>
        public static readonly string ADD_PAYMENT_INFO = "add_payment_info";

        public static readonly string APP_OPEN = "app_open";

        /// <summary>
        /// 升级 
        /// </summary>
        public static readonly string LEVEL_UP = "level_up";

        public static readonly string LOGIN = "login";

        public static readonly string SHARE = "share";

        /// <summary>
        /// 注册 账户注册 （角色选择创建后触发）
        /// </summary>
        public static readonly string SIGN_UP = "sign_up";

        /// <summary>
        /// 开始新手引导
        /// </summary>
        public static readonly string TUTORIAL_BEGIN = "tutorial_begin";

        /// <summary>
        /// 完成新手引导
        /// </summary>
        public static readonly string TUTORIAL_COMPLETE = "tutorial_complete";

        /// <summary>
        /// 消费类型虚拟货币
        /// </summary>
        public static readonly string SPEND_VIRTUAL_CURRENCY = "spend_virtual_currency";

        /// <summary>
        /// 领取或购买获得类型虚拟货币
        /// </summary>
        public static readonly string GET_VIRTUAL_CURRENCY = "get_virtual_currency";

        /// <summary>
        /// 升级基地 达到X级基地
        /// </summary>
        public static readonly string BASE_LVUP = "base_lvup";

        /// <summary>
        /// 完成关卡
        /// </summary>
        public static readonly string MISSION_COMPLETE = "mission_complete";

        /// <summary>
        /// 解锁关卡
        /// </summary>
        public static readonly string MISSION_UNLOCK = "mission_unlock";

        /// <summary>
        /// 钢铁神座
        /// </summary>
        public static readonly string STEELHTRONE = "steelthrone";

        /// <summary>
        /// 获得将领
        /// </summary>
        public static readonly string HEROES_GAIN = "heroes_gain";

        /// <summary>
        /// 铜雀台召回将领
        /// </summary>
        public static readonly string HEROES_REPATRIATE = "heroes_repatriate";

        /// <summary>
        /// 获取威望等级
        /// </summary>
        public static readonly string DRAGONS_GET = "dragons_get";

        /// <summary>
        /// 升级威望
        /// </summary>
        public static readonly string DRAGONS_LVUP = "dragons_lvup";

        /// <summary>
        /// The remaining entries have no comments and follow the same naming, so UNLOCK_ACHIEVEMENT
        /// is "unlock_achievement".
        /// </summary>
        public static readonly string UNLOCK_ACHIEVEMENT = "unlock_achievement";

        public static readonly string POST_SCORE = "post_score";

        public static readonly string ADD_TO_CART = "add_to_cart";

        public static readonly string ADD_TO_WISHLIST = "add_to_wishlist";

        public static readonly string BEGIN_CHECKOUT = "begin_checkout";

        /// <summary>
        /// ECOMMERCE_PURCHASE and PURCHASE_REFUND are two separate event strings.
        /// </summary>
        public static readonly string ECOMMERCE_PURCHASE = "ecommerce_purchase";

        public static readonly string GENERATE_LEAD = "generate_lead";

        public static readonly string JOIN_GROUP = "join_group";

        public static readonly string PRESENT_OFFER = "present_offer";

        public static readonly string PURCHASE_REFUND = "purchase_refund";

        public static readonly string SEARCH = "search";

        public static readonly string SELECT_CONTENT = "select_content";

        public static readonly string VIEW_ITEM = "view_item";

        public static readonly string VIEW_ITEM_LIST = "view_item_list";

        public static readonly string VIEW_SEARCH_RESULTS = "view_search_results";
    }
}
