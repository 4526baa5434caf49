/// <summary>
/// Holds the string keys used to name messages and events across the program, such as battle
/// actions, panel openings, guide steps, red-point refreshes, friend and family pushes and payment
/// callbacks. The class has no methods, instance fields or state, and every member is a public
/// const string, so it is implicitly static and is read as MessageEventType.NAME without creating
/// an instance. Code comparing keys sees only the string value, not the identifier. Most values
/// repeat their identifier, but some differ from it and some use lower or mixed case, so the value
/// is what both sides must agree on. Because the members are compile-time constants, C# copies
/// their values into the code that uses them, and they can serve as switch case labels.
/// </summary>
public class MessageEventType
{
    /// <summary>
    /// The value is the same text as the identifier, which is the pattern most keys below follow;
    /// where a value departs from its identifier, the value is what a string comparison sees.
    /// </summary>
    public const string LOG_TEST = "LOG_TEST";

    /// <summary>
    ///  AssetBundle资源下货完毕
    /// </summary>
    public const string ASSETBUNDLE_DOWNLOAD_COMPLETE = "ASSETBUNDLE_DOWNLOAD_COMPLETE";

    /// <summary>
    ///  卸载AssetBundle资源
    /// </summary>
    public const string UNLOAD_ASSETBUNDLE = "UNLOAD_ASSETBUNDLE";


    /// <summary>
    /// 玩家主城资源发生变化
    /// </summary>
    public const string PLAYER_MONEY_CHANGE = "PLAYER_MONEY_CHANGE";

    /// <summary>
    /// 玩家数据变化
    /// </summary>
    public const string ON_PLAYER_DATA_CHANGE = "ON_PLAYER_DATA_CHANGE";

    /// <summary>
    /// 玩家等级变化
    /// </summary>
    public const string ON_PLAYER_LEVEL_CHANGE = "ON_PLAYER_LEVEL_CHANGE";

    /// <summary>
    /// 战斗指挥官变化
    /// </summary>
    public const string CURRENT_BATTLE_COMMANDER_CHANGE = "CURRENT_BATTLE_COMMANDER_CHANGE";

    /// <summary>
    /// 玩家等级变化
    /// </summary>
    public const string PLAYER_LEVEL_CHANGE = "PLAYER_LEVEL_CHANGE";

    /// <summary>
    /// KING_DEFENSE_SKIP_WAVE and KING_DEFENSE_SKIP_BTN_CLICK_IN_FIGHT share a prefix but are
    /// separate strings, so an equality check against one is never satisfied by the other.
    /// </summary>
    public const string KING_DEFENSE_SKIP_WAVE = "KING_DEFENSE_SKIP_WAVE";

    /// <summary>
    /// Keys in this run carry no doc comment, so their meaning rests on the code that raises and
    /// handles them; renaming an identifier changes nothing at runtime, while editing a value
    /// breaks the match with any code that spells the old text out literally.
    /// </summary>
    public const string KING_DEFENSE_SKIP_BTN_CLICK_IN_FIGHT = "KING_DEFENSE_SKIP_BTN_CLICK_IN_FIGHT";
    /// <summary>
    /// HIDE_PLACE_ARMY_HINT is a different key from PRE_ARMY_PLACE, ARMYPLACE and
    /// NOTIFY_PLACE_ARMY, even though all four concern placing army units.
    /// </summary>
    public const string HIDE_PLACE_ARMY_HINT = "HIDE_PLACE_ARMY_HINT";
    /// <summary>
    /// FIGHT_DIALOG_END and GUIDE_FIGHT_WORD_END are separate values, so ending one does not match
    /// a check for the other.
    /// </summary>
    public const string FIGHT_DIALOG_END = "FIGHT_DIALOG_END";
    /// <summary>
    /// STOP_FIGHT_SKILL_BUTTON_ANIM and STOP_FIGHT_SPEED_UP both start with STOP_FIGHT but differ
    /// after it; a prefix test such as StartsWith("STOP_FIGHT") would match both, while an equality
    /// test matches only one.
    /// </summary>
    public const string STOP_FIGHT_SKILL_BUTTON_ANIM = "STOP_FIGHT_SKILL_BUTTON_ANIM";

    /// <summary>
    /// SHOW_SKILL_RANGE is a different string from NOTIFY_SHOW_SKILL_AREA and
    /// NOTIFY_HIDE_SKILL_AREA, so a show or hide sent under one key does not reach checks for the
    /// others.
    /// </summary>
    public const string SHOW_SKILL_RANGE = "SHOW_SKILL_RANGE";
    /// <summary>
    /// The value has no relation to the speed-up keys of the building upgrade flow, such as
    /// RSBUILDING_UPLEVEL_TIME_SPEED_UP; each is matched on its own.
    /// </summary>
    public const string STOP_FIGHT_SPEED_UP = "STOP_FIGHT_SPEED_UP";
    /// <summary>
    /// SHOW_SKILL_DETAIL_TIP and CAPTAINSKILLTIP are two separate tip keys.
    /// </summary>
    public const string SHOW_SKILL_DETAIL_TIP = "SHOW_SKILL_DETAIL_TIP";
    /// <summary>
    /// These keys begin with ACTIVITY_ rather than KING_DEFENSE_, so a search for values that start
    /// with KING_DEFENSE finds the wave and skip keys above but not these.
    /// </summary>
    public const string ACTIVITY_KING_DEFENSE_LEVEL_SWITCH = "ACTIVITY_KING_DEFENSE_LEVEL_SWITCH";

    /// <summary>
    /// The value keeps the UPDATA spelling from its identifier; because string equality in C# is
    /// exact, a key written with UPDATE would not match it.
    /// </summary>
    public const string ACTIVITY_KING_DEFENSE_BARRACK_UPDATA = "ACTIVITY_KING_DEFENSE_BARRACK_UPDATA";
    /// <summary>
    /// KING_DEFENSE_SUCCESS_OK_BTN_CLICK is distinct from the other button-click keys of the same
    /// feature, ACTIVITY_KING_START_DEFENSE_BUTTON_CLICK and KING_DEFENSE_SKIP_BTN_CLICK_IN_FIGHT.
    /// </summary>
    public const string KING_DEFENSE_SUCCESS_OK_BTN_CLICK = "KING_DEFENSE_SUCCESS_OK_BTN_CLICK";
    /// <summary>
    /// The identifier says BUTTON where nearby keys say BTN; the value follows its own identifier,
    /// so copy it exactly.
    /// </summary>
    public const string ACTIVITY_KING_START_DEFENSE_BUTTON_CLICK = "ACTIVITY_KING_START_DEFENSE_BUTTON_CLICK";
    /// <summary>
    /// SKILL_POWER_VALUE_CHANGE ends with the whole value of POWER_VALUE_CHANGE; only a
    /// whole-string comparison keeps them apart, since Contains("POWER_VALUE_CHANGE") or EndsWith
    /// would be true for both.
    /// </summary>
    public const string SKILL_POWER_VALUE_CHANGE = "SKILL_POWER_VALUE_CHANGE";
    /// <summary>
    /// 指挥官收到攻击发送此消息
    /// </summary>
    public const string COMMANDER_DEATH_BY_ATTACK = "COMMANDER_DEATH_BY_ATTACK";
    /// <summary>
    /// 小兵对象收到攻击触发
    /// </summary>
    public const string PAWN_DEATH_BY_ATTACK = "PAWN_DEATH_BY_ATTACK";
    /// <summary>
    /// 建筑物对象收到攻击触发
    /// </summary>
    public const string BUILDING_DEATH_BY_ATTACK = "BUILDING_DEATH_BY_ATTACK";
    /// <summary>
    /// 建筑物物被摧毁
    /// </summary>
    public const string BUILDING_DESTROY = "BUILDING_DESTROY";
    /// <summary>
    /// 物体受击
    /// </summary>
    public const string OBJECTHURT = "OBJECTHURT";
    /// <summary>
    /// 镜头移动
    /// </summary>
    public const string CAMERADRAG = "CAMERADRAG";
    /// <summary>
    /// 物体移动
    /// </summary>
    public const string OBJECT_SET_TARGET = "OBJECT_SET_TARGET";
    /// <summary>
    /// 小兵放置
    /// </summary>
    public const string ARMYPLACE = "ARMYPLACE";
    /// <summary>
    /// 指挥官放置
    /// </summary>
    public const string COMMANDERPLACE = "COMMANDERPLACE";
    /// <summary>
    /// 准备施放技能
    /// </summary>
    public const string PRE_USE_SKILL = "PRE_USE_SKILL";
    /// <summary>
    /// 准备放置部队
    /// </summary>
    public const string PRE_ARMY_PLACE = "PRE_ARMY_PLACE";
    /// <summary>
    /// 摄像机收缩
    /// </summary>
    public const string CAMERAL_STRETCH = "CAMERAL_STRETCH";
    /// <summary>
    /// 核心建筑摧毁
    /// </summary>
    public const string MAIN_BUILDING_DESTORY = "MAIN_BUILDING_DESTORY";
    /// <summary>
    /// 游戏结束
    /// </summary>
    public const string GAMEOVER = "GAMEOVER";
    /// <summary>
    /// 触地(落地)_放置部队位置在地上触发占位区域效果
    /// </summary>
    public const string TOUCH_LAND = "TOUCH_LAND";
    /// <summary>
    /// 进入放置部队区域
    /// </summary>
    public const string TOUCH_PLACE_ARMY_AREA = "TOUCH_PLACE_ARMY_AREA";
    /// <summary>
    /// 军营生成的英雄发生变化
    /// </summary>
    public const string BRARRACK_GENERATE_HERO_CHANGE = "BRARRACK_GENERATE_HERO_CHANGE";
    /// <summary>
    /// 陷阱触发效果
    /// </summary>
    public const string TRAP_RESOLVE = "TRAP_RESOLVE";
    /// <summary>
    /// 守家图腾触发效果
    /// </summary>
    public const string TOTEM_RESOLVE = "TOTEM_RESOLVE";
    /// <summary>
    /// 建造完成，战斗中，触发障碍物生产时间暂停
    /// </summary>
    public const string BUILDING_CREATE_END_FOR_FIGHT = "BUILDING_CREATE_END_FOR_FIGHT";
    /// <summary>
    /// 小兵数量变化
    /// </summary>
    public const string SOLDIER_NUMBER_CHANGE = "SOLDIER_NUMBER_CHANGE";
    /// <summary>
    /// 显示队长技能提示
    /// </summary>
    public const string CAPTAINSKILLTIP = "CAPTAINSKILLTIP";
    /// <summary>
    /// BUSINESSMAN_MOVE and UNSELECT_BUSINESSMAN are separate keys for the same kind of object.
    /// </summary>
    public const string BUSINESSMAN_MOVE = "BUSINESSMAN_MOVE";
    /// <summary>
    /// The begin and end pending keys are two independent strings; nothing in this class ties one
    /// to the other, so any pairing between them lives in the code that uses them.
    /// </summary>
    public const string BUILDING_BEGIN_PENDING = "BUILDING_BEGIN_PENDING";
    public const string BUILDING_END_PENDING = "BUILDING_END_PENDING";
    /// <summary>
    /// BUILDING_DRAG is a different key from CAMERADRAG, so a drag of the camera and a drag of a
    /// building are reported under different names.
    /// </summary>
    public const string BUILDING_DRAG = "BUILDING_DRAG";
    /// <summary>
    /// BUILDING_CREATE is distinct from NOTIFY_BUILDING_CREATE, MAIN_BUILDING_CREATE,
    /// BUILDING_CREATE_END_FOR_FIGHT and NOTIFY_CREATE_BUILDING_DONE; these five values are all
    /// different strings.
    /// </summary>
    public const string BUILDING_CREATE = "BUILDING_CREATE";    // 创建建筑
    /// <summary>
    /// BASE_BUILDING_LEVEL_UP is distinct from NOTIFY_UPLEVEL_BUILDING_DONE and the
    /// RSBUILDING_UPLEVEL keys.
    /// </summary>
    public const string BASE_BUILDING_LEVEL_UP = "BASE_BUILDING_LEVEL_UP";
    // 守家图腾升级完成通知
    public const string TOTEM_TRAP_LEVELUP_COMPLETE = "TOTEM_TRAP_LEVELUP_COMPLETE";

    /// <summary>
    /// The UNSELECT_ keys come one per object kind, covering the businessman, heart tree, carriage
    /// and flag, each with its own value.
    /// </summary>
    public const string UNSELECT_BUSINESSMAN = "UNSELECT_BUSINESSMAN";

    public const string UNSELECT_HEART_TREE = "UNSELECT_HEART_TREE";
    /// <summary>
    /// UNSELECT_CARRIAGE and UNSELECT_FLAG share only the UNSELECT_ prefix.
    /// </summary>
    public const string UNSELECT_CARRIAGE = "UNSELECT_CARRIAGE";
    public const string UNSELECT_FLAG = "UNSELECT_FLAG";

    /// <summary>
    /// MAIN_QUEUE carries no doc comment here; what it signals depends on the code that raises it.
    /// </summary>
    public const string MAIN_QUEUE = "MAIN_QUEUE";

    /// <summary>
    /// The map keys from here to MAP_POINT_PUSH each have a value equal to their identifier.
    /// </summary>
    public const string MAP_CAMERA_MOVE_TO_LAST_SUCCESS_POINT = "MAP_CAMERA_MOVE_TO_LAST_SUCCESS_POINT";
    public const string MAP_RES_SPEED_CHANGE = "MAP_RES_SPEED_CHANGE";
    /// <summary>
    /// DIG_END is a short key; since matching is on the whole string, it does not collide with
    /// longer keys that contain END.
    /// </summary>
    public const string DIG_END = "DIG_END";

    /// <summary>
    /// CLICK_MAP_CLOUD, NOTIFY_CLICK_CLOUD, NOTIFY_OPEN_CLOUD and DISPLAY_CLOUD_MASK are four
    /// different strings.
    /// </summary>
    public const string CLICK_MAP_CLOUD = "CLICK_MAP_CLOUD";
    public const string CLICK_MY_LOCATION = "CLICK_MY_LOCATION";
    /// <summary>
    /// The value spells out the whole phrase, so code comparing against it has to use this constant
    /// or the identical literal.
    /// </summary>
    public const string CLICK_RESOURCE_POINT_WHEN_LOCK_STATE = "CLICK_RESOURCE_POINT_WHEN_LOCK_STATE";
    public const string MAP_POINT_PUSH = "MAP_POINT_PUSH";

    /// <summary>
    /// ONE_KEY_COLLECT_RESOURCE is used as written.
    /// </summary>
    public const string ONE_KEY_COLLECT_RESOURCE = "ONE_KEY_COLLECT_RESOURCE";
    /// <summary>
    /// BIND_FACEBOOK_AND_REWARD, NOTIFY_OPEN_BIND_FACEBOOK and NOTIFY_BindFaceBookBtnClick are
    /// three separate keys with different casing styles.
    /// </summary>
    public const string BIND_FACEBOOK_AND_REWARD = "BIND_FACEBOOK_AND_REWARD";
    
    /// <summary>
    /// The value is the identifier verbatim, spelling included.
    /// </summary>
    public const string VAGUEBACGROUND = "VAGUEBACGROUND";

    /// <summary>
    /// SETSELECT_SERVER and G2CLOGIN_CHECK_OK have no doc comment; their values match their
    /// identifiers.
    /// </summary>
    public const string SETSELECT_SERVER = "SETSELECT_SERVER";
    public const string G2CLOGIN_CHECK_OK = "G2CLOGIN_CHECK_OK";
    /// <summary>
    /// CLICK_MAP_LOG, UPDATA_LOG, SHOW_LOG_RAMDOM_EVENT and RED_LOG_CHANGE all mention LOG but are
    /// separate strings.
    /// </summary>
    public const string CLICK_MAP_LOG = "CLICK_MAP_LOG";

    public const string UPDATA_LOG = "UPDATA_LOG";
    /// <summary>
    /// SHOW_MAP_EVENT and SHOW_LOG_RAMDOM_EVENT differ in more than the prefix, so neither is a
    /// prefix of the other.
    /// </summary>
    public const string SHOW_MAP_EVENT = "SHOW_MAP_EVENT";
    public const string SHOW_LOG_RAMDOM_EVENT = "SHOW_LOG_RAMDOM_EVENT";

    /// <summary>
    /// CLICK_HERO_BUTTON_ON_BARRACK_UI is a different key from the NOTIFY_BARRACKS_ guide keys.
    /// </summary>
    public const string CLICK_HERO_BUTTON_ON_BARRACK_UI = "CLICK_HERO_BUTTON_ON_BARRACK_UI";

    /// <summary>
    /// INTERSTITIALCLOSED is written without separators, in contrast to most keys here.
    /// </summary>
    public const string INTERSTITIALCLOSED = "INTERSTITIALCLOSED";

    /// <summary>
    /// The value keeps SCENSE exactly as the identifier has it.
    /// </summary>
    public const string CHANGE_MAIN_SCENSE_UI_HANDLER = "CHANGE_MAIN_SCENSE_UI_HANDLER";
    /// <summary>
    /// DISPLAY_CLOUD_MASK is separate from the other cloud keys.
    /// </summary>
    public const string DISPLAY_CLOUD_MASK = "DISPLAY_CLOUD_MASK";

    /// <summary>
    /// TASK_UPDATA_HANDLER differs from TASK_UPDATA_ITEM_DATA, whose value is the shorter
    /// "TASK_UPDATA_DATA".
    /// </summary>
    public const string TASK_UPDATA_HANDLER = "TASK_UPDATA_HANDLER";

    /// <summary>
    /// TASK_PANEL_CONTROL is separate from NOTIFY_OPEN_TASKS and NOTIFY_CLOSE_TASKS.
    /// </summary>
    public const string TASK_PANEL_CONTROL = "TASK_PANEL_CONTROL";

    public const string REFRESH_ACT_POINT = "REFRESH_ACT_POINT"; //刷新活动点

    public const string REFRESH_ONLINE = "REFRESH_ONLINE"; // 在线奖励

    public const string CLOSE_TREASURE = "CLOSE_TREASURE"; // 关闭道具界面

    /// <summary>
    /// SEVEN_DAYS_CHANGE_DAY and RED_SEVENT_DAYS_CHANGE are different keys, and their identifiers
    /// also spell SEVEN differently.
    /// </summary>
    public const string SEVEN_DAYS_CHANGE_DAY = "SEVEN_DAYS_CHANGE_DAY"; // 切换七日活动 日期  

    #region Main Scene
    /// <summary>
    /// #region only groups lines for the editor; keys inside and outside a region compile the same
    /// way.
    /// </summary>
    public const string BUILDING_QUEUE_ICON_CLICK = "BUILDING_QUEUE_ICON_CLICK";

    /// <summary>
    /// The OPEN_ keys below each name a different panel and each has its own value.
    /// </summary>
    public const string OPEN_WAREHOUSE_INFORMATION = "OPEN_WAREHOUSE_INFORMATION";
    public const string OPEN_GETINGITEMPANEL = "OPEN_GETINGITEMPANEL";
    /// <summary>
    /// The value is "OPEN_SAILINGITEMS", without the underscore the identifier has between SAILING
    /// and ITEMS; a literal written from the identifier would not match.
    /// </summary>
    public const string OPEN_SAILING_ITEMS = "OPEN_SAILINGITEMS";
    public const string OPEN_USE_ITEMS = "OPEN_USE_ITEMS";
    public const string OPEN_COMPOSE_ITEMS = "OPEN_COMPOSE_ITEMS";
    /// <summary>
    /// REFRESH_WAREHOUSE is separate from OPEN_WAREHOUSE_INFORMATION.
    /// </summary>
    public const string REFRESH_WAREHOUSE = "REFRESH_WAREHOUSE";
    /// <summary>
    /// ON_BAG_ITEM_CLICK and ON_BAG_ITEM_CLICK_FOR_SURE form a pair of separate keys; the second
    /// value starts with the whole first value, so only equality, not a prefix test, tells them
    /// apart.
    /// </summary>
    public const string ON_BAG_ITEM_CLICK = "ON_BAG_ITEM_CLICK";
    public const string ON_BAG_ITEM_CLICK_FOR_SURE = "ON_BAG_ITEM_CLICK_FOR_SURE";
    /// <summary>
    /// The value repeats SREENGTHEN from the identifier exactly.
    /// </summary>
    public const string OPEN_TOTEM_SREENGTHEN_PANEL = "OPEN_TOTEM_SREENGTHEN_PANEL";
    public const string OPEN_TOTEM_LIST_PANEL = "OPEN_TOTEM_LIST_PANEL";
    /// <summary>
    /// TRAP_ITEM_SELECTED is separate from OnTrapTotemItemSelect and OnTrapTotemItemSelectForSure.
    /// </summary>
    public const string TRAP_ITEM_SELECTED = "TRAP_ITEM_SELECTED";
    /// <summary>
    /// The value joins both words into one token, exactly as the identifier does.
    /// </summary>
    public const string SET_TOTEM_UPLEVELOREVOLUTION = "SET_TOTEM_UPLEVELOREVOLUTION";
    /// <summary>
    /// RECOVERY_TRAP_TOTEM has no doc comment; its value equals its identifier.
    /// </summary>
    public const string RECOVERY_TRAP_TOTEM = "RECOVERY_TRAP_TOTEM";
    /// <summary>
    /// The value keeps CHENCK exactly as the identifier has it.
    /// </summary>
    public const string SHOW_EVOLUTIONCHENCK_PANEL = "SHOW_EVOLUTIONCHENCK_PANEL";
    public const string SET_TOTEM_EVOLU_MATERIAL = "SET_TOTEM_EVOLU_MATERIAL";
    /// <summary>
    /// These three keys use mixed case in both identifier and value; C# string equality is
    /// case-sensitive by default, so an all-upper-case spelling would not match.
    /// </summary>
    public const string ChangeTrapTotemItemType = "ChangeTrapTotemItemType";
    public const string OnTrapTotemItemSelect = "OnTrapTotemItemSelect";
    /// <summary>
    /// OnTrapTotemItemSelectForSure extends OnTrapTotemItemSelect, so the two must be compared as
    /// whole strings.
    /// </summary>
    public const string OnTrapTotemItemSelectForSure = "OnTrapTotemItemSelectForSure";


    // 与队长相关
    public const string CAPTAIN_DATA_CHANGE = "CAPTAIN_DATA_CHANGE";
    /// <summary>
    /// CAPTAIN_RELIVE_COMPETE is used exactly as spelled.
    /// </summary>
    public const string CAPTAIN_RELIVE_COMPETE = "CAPTAIN_RELIVE_COMPETE";
    public const string CAPTAIN_CANVAS_PANEL_CONTROL = "CAPTAIN_CANVAS_PANEL_CONTROL";       //领主主界面Canvas的开关 
    /// <summary>
    /// CAPTAIN_GET_NEW_CAPTAIN is separate from NOTIFY_OPEN_GET_CAPTAIN and
    /// NOTIFY_CLOSE_GET_CAPTAIN.
    /// </summary>
    public const string CAPTAIN_GET_NEW_CAPTAIN = "CAPTAIN_GET_NEW_CAPTAIN";

    //修改用户名或头像
    public const string CHANGE_NAME_OR_PHOTO = "CHANGE_NAME_OR_PHOTO";

    //Guid 变化
    public const string CHANGE_GUID = "CHANGE_GUID";
    /// <summary>
    /// CHECK_AGG_FCM is kept as written.
    /// </summary>
    public const string CHECK_AGG_FCM = "CHECK_AGG_FCM";
    /// <summary>
    /// OPEN_TREASURELIST_PANEL and OPEN_TREASUREUP_PANEL differ from the NOTIFY_OpenTreasure keys
    /// in both casing and text.
    /// </summary>
    public const string OPEN_TREASURELIST_PANEL = "OPEN_TREASURELIST_PANEL";
    public const string OPEN_TREASUREUP_PANEL = "OPEN_TREASUREUP_PANEL";
    /// <summary>
    /// The value is "OPEN_ACTIVITY_HELP_VIEW", which differs from the identifier in its fourth
    /// word; matching code sees HELP, not the identifier's spelling.
    /// </summary>
    public const string OPEN_ACTIVITY_OHTER_VIEW = "OPEN_ACTIVITY_HELP_VIEW";

    /// <summary>
    /// CLOSE_GUIDE_WORD is separate from GUIDE_FIGHT_WORD_END.
    /// </summary>
    public const string CLOSE_GUIDE_WORD = "CLOSE_GUIDE_WORD";
    #endregion

    #region 主城与建筑内的Handler
    public const string OPEN_CREATE_BUILDING_PANEL = "OPEN_CREATE_BUILDING_PANEL";        //打开建造建筑界面
    public const string CREATE_BUILDING_SWITCH_PANEL = "CREATE_BUILDING_SWITCH_PANEL";    //在建筑建造界面切换类别
    public const string OPEN_CREATE_BUILDING_CONFIRM = "OPEN_CREATE_BUILDING_CONFIRM";    //打开建筑确认界面
    public const string CLOSE_BUILDIN_UPGRADE_CANVAS = "CLOSE_BUILDIN_UPGRADE_CANVAS";    //关闭建筑升级界面
    /// <summary>
    /// The value is "TASK_UPDATA_DATA", without the ITEM in the identifier, so a literal built from
    /// the identifier would not match.
    /// </summary>
    public const string TASK_UPDATA_ITEM_DATA = "TASK_UPDATA_DATA";                       // 任务数据发生变更
    /// <summary>
    /// GET_UI_PANEL has no doc comment; its value equals its identifier.
    /// </summary>
    public const string GET_UI_PANEL = "GET_UI_PANEL";
    public const string CLOSE_SMITHY_PANEL = "CLOSE_SMITHY_PANEL";
    /// <summary>
    /// CLOSE_PANEL_HANDLER is a general close key, separate from CLOSE_SMITHY_PANEL and the other
    /// panel-specific close keys.
    /// </summary>
    public const string CLOSE_PANEL_HANDLER = "CLOSE_PANEL_HANDLER";
    /// <summary>
    /// The value keeps HROE from the identifier exactly.
    /// </summary>
    public const string REFRESH_HROE_BIG_TEXTURE = "REFRESH_HROE_BIG_TEXTURE";
    /// <summary>
    /// REFRESH_PVE_CUR_ACT is separate from REFRESH_ACT_POINT.
    /// </summary>
    public const string REFRESH_PVE_CUR_ACT = "REFRESH_PVE_CUR_ACT";

    //引导绑定
    public const string OPEN_BIND_ACCOUNT_GET_PANEL = "OPEN_BIND_ACCOUNT_GET_PANEL";


    #endregion

    /***************以下是统一消息部分*********************/
    #region 通知
    // 检查下个任务是否已初始化引导
    public const string CHECK_NEXT_TASK_GUIDE_STEP = "CHECK_NEXT_TASK_GUIDE_STEP";
    // 销毁任务引导
    public const string DISPOSE_TASK_GUIDE = "DISPOSE_TASK_GUIDE";
    // 收起功能窗口
    public const string UNFOLD_FUNCTION_PANEL = "UNFOLD_FUNCTION_PANEL";

    // 英雄选择
    public const string SQUAD_CHOOSE_HERO = "SQUAD_CHOOSE_HERO";
    /// <summary>
    /// Each SQUAD_CHOOSE_ key has a matching _SURE key with its own value, for example
    /// SQUAD_CHOOSE_HERO and SQUAD_CHOOSE_HERO_SURE.
    /// </summary>
    public const string SQUAD_CHOOSE_TREASURE = "SQUAD_CHOOSE_TREASURE";
    public const string SQUAD_CANVAS_PANEL_CONTROL = "SQUAD_CANVAS_PANEL_CONTROL";               //队伍编制Canvas的开关 
    /// <summary>
    /// SQUAD_CHOOSE_CAPTAIN pairs with SQUAD_CHOOSE_COMMANDER_SURE, which says COMMANDER rather
    /// than CAPTAIN; no SQUAD_CHOOSE_CAPTAIN_SURE key exists here.
    /// </summary>
    public const string SQUAD_CHOOSE_CAPTAIN = "SQUAD_CHOOSE_CAPTAIN";
    /// <summary>
    /// The _SURE values extend their base values, so a prefix test on "SQUAD_CHOOSE_HERO" matches
    /// both members of the pair.
    /// </summary>
    public const string SQUAD_CHOOSE_HERO_SURE = "SQUAD_CHOOSE_HERO_SURE";
    public const string SQUAD_CHOOSE_TREASURE_SURE = "SQUAD_CHOOSE_TREASURE_SURE";
    public const string SQUAD_CHOOSE_COMMANDER_SURE = "SQUAD_CHOOSE_COMMANDER_SURE";

    //复活
    public const string SQUAD_OPEN_RESURRECTION_COMMAND_PANL = "SQUAD_OPEN_RESURRECTION_COMMAND_PANL";
    // 弹窗关闭
    public const string ALERT_PANEL_CLOSE = "ALERT_PANEL_CLOSE";

    // 展开快速入口
    public const string SHOW_QUICK_ENTRANCE = "SHOW_QUICK_ENTRANCE_HANDLER";

    //关闭英雄选择窗口
    public const string CLOSE_HERO_CHOOSE_PANEL = "CLOSE_HERO_CHOOSE_PANEL";

    //特殊将谱的特殊点击事件
    public const string SHOW_TE_JIANGPU_LIST = "SHOW_TE_JIANGPU_LIST";

    // 商店跳跳转 类型
    public const string SET_SHOP_CUR_PARTITION = "SET_SHOP_CUR_PARTITION";
    /// <summary>
    /// SET_SHOP_CUR_GOODS sits beside SET_SHOP_CUR_PARTITION as a separate key.
    /// </summary>
    public const string SET_SHOP_CUR_GOODS = "SET_SHOP_CUR_GOODS";

    // 图鉴
    public const string CLICK_HAND_BOOK_ITEM = "CLICK_HAND_BOOK_ITEM";
    /// <summary>
    /// LEGEND_BUTTON_CLICK is separate from LEGEND_CONDITION_CLICK.
    /// </summary>
    public const string LEGEND_BUTTON_CLICK = "LEGEND_BUTTON_CLICK";
    // 主城签到时，在签到窗口查看英雄详情
    public const string HERO_DETAIL_BTN_CLICK_FROM_HAND_BOOK = "HERO_DETAIL_BTN_CLICK_FROM_HAND_BOOK";
    /// <summary>
    /// REFRESH_HAND_BOOK_RED_POINT_IN_MAIN is not part of the RED_POINT_ group below; its value
    /// does not start with RED_POINT.
    /// </summary>
    public const string REFRESH_HAND_BOOK_RED_POINT_IN_MAIN = "REFRESH_HAND_BOOK_RED_POINT_IN_MAIN";

    //Legend条件显示
    public const string LEGEND_CONDITION_CLICK = "LEGEND_CONDITION_CLICK";


    // 英雄培养
    #region 英雄相关
    public const string HERO_UPGRADE_CHOOSE_CARD = "HERO_UPGRADE_CHOOSE_CARD";
    /// <summary>
    /// The suffix here is "_ForSure" in mixed case, unlike the "_FOR_SURE" suffix used elsewhere;
    /// comparisons are case-sensitive, so the exact casing must be kept.
    /// </summary>
    public const string HERO_UPGRADE_CHOOSE_CARD_ForSure = "HERO_UPGRADE_CHOOSE_CARD_ForSure";


    /// <summary>
    /// HERO_UPLEVEL_GO_LEFT_OR_RIGHT is a single key for both directions; the direction is not part
    /// of the key.
    /// </summary>
    public const string HERO_UPLEVEL_GO_LEFT_OR_RIGHT = "HERO_UPLEVEL_GO_LEFT_OR_RIGHT";
    public const string HERO_ON_HERO_LIST_ITEM_CLICK = "HERO_ON_HERO_LIST_ITEM_CLICK";
    /// <summary>
    /// HERO_UPLEVEL_DONE and NOTIFY_HERO_UPLEVEL_DONE are separate keys.
    /// </summary>
    public const string HERO_UPLEVEL_DONE = "HERO_UPLEVEL_DONE";

    /// <summary>
    /// HERO_SKILLUP_STONE_SELECT and HERO_SKILLUP_DONE are separate from the NOTIFY_HERO_UPSKILL_
    /// keys, which put UP before SKILL.
    /// </summary>
    public const string HERO_SKILLUP_STONE_SELECT = "HERO_SKILLUP_STONE_SELECT";
    public const string HERO_SKILLUP_DONE = "HERO_SKILLUP_DONE";

    /// <summary>
    /// HERO_REPATRIATE_DONE and HERO_UPGRADE_DONE are upper case, while the select keys after them
    /// mix cases; each value equals its identifier.
    /// </summary>
    public const string HERO_REPATRIATE_DONE = "HERO_REPATRIATE_DONE";
    public const string HERO_UPGRADE_DONE = "HERO_UPGRADE_DONE";
    public const string HERO_Base_Select = "HERO_Base_Select";
    /// <summary>
    /// The value keeps "Seclet" exactly as written.
    /// </summary>
    public const string HERO_Base_Seclet_For_Sure = "HERO_Base_Seclet_For_Sure";
    /// <summary>
    /// HERO_Repatriate_Select pairs by name with HERO_Base_Repatriate_For_Sure on the next line,
    /// which adds "Base"; there is no HERO_Repatriate_For_Sure key.
    /// </summary>
    public const string HERO_Repatriate_Select = "HERO_Repatriate_Select";
    public const string HERO_Base_Repatriate_For_Sure = "HERO_Base_Repatriate_For_Sure";
    /// <summary>
    /// The HeroUpSkillListItem keys and their "left" variants are four separate strings; "left" is
    /// lower case inside the value.
    /// </summary>
    public const string HERO_HeroUpSkillListItem_Select = "HERO_HeroUpSkillListItem_Select";
    public const string HERO_HeroUpSkillListItem_For_Sure = "HERO_HeroUpSkillListItem_For_Sure";
    public const string HERO_HeroUpSkillListItemleft_Select = "HERO_HeroUpSkillListItemleft_Select";
    public const string HERO_HeroUpSkillListItemleft_For_Sure = "HERO_HeroUpSkillListItemleft_For_Sure";

    /// <summary>
    /// These two values are lower-case words joined by underscores, unlike their PascalCase
    /// identifiers, so a literal must use the lower-case form.
    /// </summary>
    public const string HeroesManOpenPush = "heroes_man_open_push";
    public const string HeroesLoveAttrOpenPush = "heroes_love_attr_open_push";
    // 从其他地方查看英雄详情 用于点击图鉴查看英雄详情
    public const string HERO_DETAIL_BTN_CLICK_FROM_Activity = "HERO_DETAIL_BTN_CLICK_FROM_Activity";
    #endregion

    /// <summary>
    /// RSBUILDING_ITEM_CLICK is the only RSBUILDING_ key not tied to the upgrade timer.
    /// </summary>
    public const string RSBUILDING_ITEM_CLICK = "RSBUILDING_ITEM_CLICK";

    // 建筑升级时间结束
    public const string RSBUILDING_UPLEVEL_COMPETE_DONE = "RSBUILDING_UPLEVEL_COMPETE_DONE";

    // 放回背包
    public const string RSBUILDING_UPLEVEL_TIME_BACK_PACK = "RSBUILDING_UPLEVEL_TIME_BACK_PACK";

    //加速
    public const string RSBUILDING_UPLEVEL_TIME_SPEED_UP = "RSBUILDING_UPLEVEL_TIME_SPEED_UP";

    // 建筑升级倒计时结束
    public const string RSBUILDING_UPLEVEL_TIME_OVER = "RSBUILDING_UPLEVEL_TIME_OVER";

    //英雄界面关闭通知
    public const string OnShowHeroOrCaptainClose = "OnShowHeroOrCaptainClose";
    /// <summary>
    /// PVP_GROUPITEM_CLICK is separate from NOTIFY_OPEN_PVP_GROUP_PANEL and
    /// NOTIFY_OnPvpGroupStartBtnClick.
    /// </summary>
    public const string PVP_GROUPITEM_CLICK = "PVP_GROUPITEM_CLICK";
    #endregion

    /***************以下是普通事件*********************/
    #region 事件
    public const string SHOW_ACTIVITY_PANEL = "SHOW_ACTIVITY_PANEL";
    public const string POWER_VALUE_CHANGE = "POWER_VALUE_CHANGE";              //体力值发生变化,在队伍编制和战斗场景里用
    /// <summary>
    /// REMAIN_PVE_ATTACK_COUNT_CHANGE is separate from POWER_VALUE_CHANGE.
    /// </summary>
    public const string REMAIN_PVE_ATTACK_COUNT_CHANGE = "REMAIN_PVE_ATTACK_COUNT_CHANGE";

    /// <summary>
    /// AWARD_STATE_CHANGE has no doc comment; its value equals its identifier.
    /// </summary>
    public const string AWARD_STATE_CHANGE = "AWARD_STATE_CHANGE";
    //显示技能按钮
    public const string SHOW_SKILLBTNS = "SHOW_SKILLBTNS";
    //军营大门保卫波数
    public const string KINGDEF_NWXT_WAVE = "KINGDEF_NWXT_WAVE";
    /// <summary>
    /// The value keeps SETELEMENT exactly as the identifier has it.
    /// </summary>
    public const string SHOW_KING_SETELEMENT = "SHOW_KING_SETELEMENT";
    //京畿的刷新Token
    public const string KING_RESFRSH_TOKEN = "KING_RESFRSH_TOKEN";
    //玩家Token刷新次数改变
    public const string KING_NUM_CHANGE = "KING_NUM_CHANGE";
    /// <summary>
    /// 镜头焦点被初始化
    /// </summary>
    public const string CAMERA_FOCUS_POS_INITED = "CAMERA_FOCUS_POS_INITED";
    /// <summary>
    /// 主建筑升级成功
    /// </summary>
    public const string MAIN_BUILDING_CREATE = "MAIN_BUILDING_CREATE";
    /// <summary>
    /// 进入某个场景
    /// </summary>
    public const string ENTER_SCENE_DELAY = "ENTER_SCENE";
    /// <summary>
    /// 进入某个场景
    /// </summary>
    public const string ENTER_SCENE = "ENTER_SCENE_NO_DELAY";
    //清除field玩家数据
    public const string CLEAER_SINGLETION = "CLEAER_SINGLETION";

    //退出游戏
    public const string LOGOUT = "LOGOUT";

    //显示第二次技能Icon
    public const string SHOW_SECOND_SKILL_ICON = "SHOW_SECOND_SKILL_ICON";
    //显示第一次技能Icon
    public const string SHOW_FIRST_SKILL_ICON = "SHOW_FIRST_SKILL_ICON";

    //清除物件白名单
    public const string CLEAR_WHITE_LIST = "CLEAR_WHITE_LIST";

    // 小喇叭没次提示都会移除白名单，隐藏小手和小漩涡, 添加这个事件隐藏小手, 是因为不想隐藏小漩涡
    public const string NOTIFY_HIDE_HAND_IMAGE_FOR_COMMANDER_SKILL = "NOTIFY_HIDE_HAND_IMAGE_FOR_COMMANDER_SKILL";

    // 指挥官技能引导， 将指挥官技能显示到Btn上显示
    public const string NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_BTN = "NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_BTN";
    // 指挥官技能引导， 按钮技能放到战场某个Pos上
    public const string NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_ANIMATION = "NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_ANIMATION";
    //军营被摧毁
    public const string NOTIFY_BARRACK_DESTROY = "NOTIFY_BARRACK_DESTROY";
    //小兵选择了
    public const string NOTIFY_ARMY_SELECT = "NOTIFY_ARMY_SELECT";
    //刷新军营进度
    public const string NOTIFY_REFRESH_BARRACK_PROGRESS_TOGGLE = "NOTIFY_REFRESH_BARRACK_PROGRESS_TOGGLE";
    //军营进度闪烁
    public const string NOTIFY_BARRACK_PROGRESS_FLASH = "NOTIFY_BARRACK_PROGRESS_FLASH";
    /// <summary>
    /// 技能按钮开关切换
    /// </summary>
    public const string NOTIFY_SKILLBTN_TOGGLE = "NOTIFY_SKILLBTN_TOGGLE";
    /// <summary>
    /// NOTIFY_HIDE_SKILL_AREA and NOTIFY_SHOW_SKILL_AREA are separate keys, not one key with a
    /// flag.
    /// </summary>
    public const string NOTIFY_HIDE_SKILL_AREA = "NOTIFY_HIDE_SKILL_AREA";
    /// <summary>
    /// The value keeps "AII" exactly as written, so the identical text is needed to match.
    /// </summary>
    public const string NOTIFY_SHOW_AII_SKILL_BUTTON = "NOTIFY_SHOW_AII_SKILL_BUTTON";
    /// <summary>
    /// 指挥官技能按钮开关切换
    /// </summary>
    public const string NOTIFY_COMMANDER_SKILLBTN_TOGGLE = "NOTIFY_COMMANDER_SKILLBTN_TOGGLE";
    /// <summary>
    /// 显示战斗场景的出口按钮
    /// </summary>
    public const string NOTIFY_SHOW_EXIT_BTN = "NOTIFY_SHOW_EXIT_BTN";
    /// <summary>
    /// 显示战斗场景的技能施放区域
    /// </summary>
    public const string NOTIFY_SHOW_SKILL_AREA = "NOTIFY_SHOW_SKILL_AREA";
    /// <summary>
    /// 战斗场景的科学暂停按钮
    /// </summary>
    public const string NOTIFY_PAUSE = "NOTIFY_PAUSE";
    /// <summary>
    /// 战斗开始之前的引导镜头移动结束
    /// </summary>
    public const string NOTIFY_CAMERA_START_MOVE_OVER = "NOTIFY_CAMERA_START_MOVE_OVER";
    /// <summary>
    /// 主城中，显示战斗结束之后的引导镜头移动结束
    /// </summary>
    public const string NOTIFY_CAMERA_AUTO_MOVE_END_GUIDE = "NOTIFY_CAMERA_AUTO_MOVE_END_GUIDE";
    // 引导中，主城UI的显示控制
    public const string NOTIFY_MAIN_UI_CONTROL = "NOTIFY_MAIN_UI_CONTROL";
    /// <summary>
    /// 手指阴影的显示控制
    /// </summary>
    public const string NOTIFY_MAIN_SHADOW_CONTROL = "NOTIFY_MAIN_SHADOW_CONTROL";
    //引导说话事件
    public const string NOTIFY_GUIDE_AGENT = "NOTIFY_GUIDE_AGENT";
    /// <summary>
    /// These two NOTIFY_GUIDE_AGENT_ values start with the whole value of NOTIFY_GUIDE_AGENT, so
    /// only an equality test keeps the three apart.
    /// </summary>
    public const string NOTIFY_GUIDE_AGENT_MOVE_TO_TAR = "NOTIFY_GUIDE_AGENT_MOVE_TO_TAR";
    public const string NOTIFY_GUIDE_AGENT_CONTAINER = "NOTIFY_GUIDE_AGENT_CONTAINER";

    //建筑建造完成
    public const string NOTIFY_CREATE_BUILDING_DONE = "NOTIFY_CREATE_BUILDING_DONE";
    //建筑升级完成
    public const string NOTIFY_UPLEVEL_BUILDING_DONE = "NOTIFY_UPLEVEL_BUILDING_DONE";
    /// <summary>
    /// 引导酒馆界面打开
    /// </summary>
    public const string NOTIFY_OPEN_PUB = "NOTIFY_OPEN_PUB";
    /// <summary>
    /// NOTIFY_ON_GET_PUB_HERO_CLOSE extends this value, so a prefix test would match both.
    /// </summary>
    public const string NOTIFY_ON_GET_PUB_HERO = "NOTIFY_ON_GET_PUB_HERO";
    //点击关闭英雄显示界面
    public const string NOTIFY_ON_GET_PUB_HERO_CLOSE = "NOTIFY_ON_GET_PUB_HERO_CLOSE";
    /// <summary>
    /// NOTIFY_CLOSE_PUB pairs with NOTIFY_OPEN_PUB as a separate key.
    /// </summary>
    public const string NOTIFY_CLOSE_PUB = "NOTIFY_CLOSE_PUB";
    /// <summary>
    /// 引导军团编辑界面打开
    /// </summary>
    public const string NOTIFY_OPEN_SQUAD = "NOTIFY_OPEN_SQUAD";
    /// <summary>
    /// 引导军团编排界面关闭
    /// </summary>
    public const string NOTIFY_CLOSE_SQUAD = "NOTIFY_CLOSE_SQUAD";
    /// <summary>
    /// 引导军编辑界面选择英雄界面打开
    /// </summary>
    public const string NOTIFY_OPEN_SQUAD_SET_HERO_PANEL = "NOTIFY_OPEN_SQUAD_SET_HERO_PANEL";
    /// <summary>
    /// 引导军编辑界面选择英雄界面关闭
    /// </summary>
    public const string NOTIFY_CLOSE_SQUAD_SET_HERO_PANEL = "NOTIFY_CLOSE_SQUAD_SET_HERO_PANEL";
    /// <summary>
    /// 引导军团编排界面选择英雄放入出征位置
    /// </summary>
    public const string NOTIFY_SET_HERO_BATTLE = "NOTIFY_SET_HERO_BATTLE";
    /// <summary>
    /// 引导进入资源点战斗
    /// </summary>
    public const string NOTIFY_OPEN_ENEMY_STRONGHOLDPANEL = "NOTIFY_OPEN_ENEMY_STRONGHOLDPANEL";
    /// <summary>
    /// 引导放置小兵
    /// </summary>
    public const string NOTIFY_PLACE_ARMY = "NOTIFY_PLACE_ARMY";
    /// <summary>
    /// 引导放置技能
    /// </summary>
    public const string NOTIFY_PLACE_SKILL = "NOTIFY_PLACE_SKILL";
    /// <summary>
    /// 引导放置指挥官
    /// </summary>
    public const string NOTIFY_PLACE_COMMANDER = "NOTIFY_PLACE_COMMANDER";

    /// <summary>
    /// 引导出征界面，选择英雄
    /// </summary>
    public const string NOTIFY_FIGHT_HERO_SELECT = "NOTIFY_FIGHT_HERO_SELECT";
    /// <summary>
    /// 引导出征界面，选择队长
    /// </summary>
    public const string NOTIFY_FIGHT_CAPTAIN_SELECT = "NOTIFY_FIGHT_CAPTAIN_SELECT";
    /// <summary>
    /// 引导出征界面，选择技能
    /// </summary>
    public const string NOTIFY_FIGHT_SKILL_SELECT = "NOTIFY_FIGHT_SKILL_SELECT";
    /// <summary>
    /// 战斗引导： 指挥官技能开始
    /// </summary>
    public const string NOTIFY_CANMDER_SKILL_START = "NOTIFY_CANMDER_SKILL_START";
    /// <summary>
    /// 战斗引导：战斗显示结束
    /// </summary>
    public const string NOTIFY_FIGHT_RESULT_SHOW = "NOTIFY_FIGHT_RESULT_SHOW";
    //战斗引导：出战引导获取新武将返回地图
    public const string NOTIFY_CLICK_RETURN_MAP_FROM_BATTLE = "NOTIFY_CLICK_RETURN_MAP_FROM_BATTLE";
    //引导中隐藏城建锤子按钮
    public const string NOTIFY_HIDE_BUILDING_AMONG_BTN = "NOTIFY_HIDE_BUILDING_AMONG_BTN";
    //发送城建锤子按钮
    public const string NOTIFY_BUILDING_AMONG_BTN = "NOTIFY_BUILDING_AMONG_BTN";
    //主城锤子按钮打开城建界面
    public const string NOTIFY_BUILDING_UPLEVEL_PANEL_OPEN = "NOTIFY_BUILDING_UPLEVEL_PANEL_OPEN";
    //军营界面打开
    public const string NOTIFY_BARRACKS_PANEL_OPEN = "NOTIFY_BARRACKS_PANEL_OPEN";
    //军营界面设置英雄
    public const string NOTIFY_BARRACKS_SET_HERO = "NOTIFY_BARRACKS_SET_HERO";
    //军营界面关闭
    public const string NOTIFY_BARRACKS_PANEL_CLOSE = "NOTIFY_BARRACKS_PANEL_CLOSE";
    /// <summary>
    /// 引导进入京畿防守战斗
    /// </summary>
    public const string NOTIFY_OPEN_DEFENCE_STRONGHOLDPANEL = "NOTIFY_OPEN_DEFENCE_STRONGHOLDPANEL";
    /// <summary>
    /// 引导资源建筑征收部队数量达到最大，帮助编辑部队
    /// </summary>
    public const string NOTIFY_OPEN_SQUAD_CANVAS_WHEN_CAN_SUPPLY_SOLDIER = "NOTIFY_OPEN_SQUAD_CANVAS_WHEN_CAN_SUPPLY_SOLDIER";
    /// <summary>
    /// 引导征收部队已收集界面，点击关闭按钮完成。
    /// </summary>
    public const string NOTIFY_SQUAD_CANVAS_SUPPLY_SOLDIER_DONE = "NOTIFY_SQUAD_CANVAS_SUPPLY_SOLDIER_DONE";
    /// <summary>
    /// 引导锯木厂界面打开
    /// </summary>
    public const string NOTIFY_RESOURCEBUILDING_CANVAS_OPEN = "NOTIFY_RESOURCEBUILDING_CANVAS_OPEN";
    /// <summary>
    /// 锯木厂建筑升级（时间完结 或者使用加速卡）
    /// </summary>
    public const string NOTIFY_RB_UPLEVEL_DONE = "NOTIFY_RB_UPLEVEL_DONE";
    /// <summary>
    /// 引导资源建筑征收部队界面关闭
    /// </summary>
    public const string NOTIFY_RESOURCEBUILDING_CANVAS_CLOSE = "NOTIFY_RESOURCEBUILDING_CANVAS_CLOSE";
    /// <summary>
    /// 引导英雄界面
    /// </summary>
    public const string NOTIFY_OPEN_HEROLIST_PANEL = "NOTIFY_OPEN_HEROLIST_PANEL";
    /// <summary>
    /// 引导英雄作战升级完成
    /// </summary>
    public const string NOTIFY_HERO_UPLEVEL_DONE = "NOTIFY_HERO_UPLEVEL_DONE";
    /// <summary>
    /// 引导主城建筑物升级镜头移动完毕
    /// </summary>
    public const string NOTIFY_BUILDING_UPLEVEL_CLICK = "NOTIFY_BUILDING_UPLEVEL_CLICK";
    /// <summary>
    /// 队长打开
    /// </summary>
    public const string NOTIFY_OPEN_GET_CAPTAIN = "NOTIFY_OPEN_GET_CAPTAIN";
    /// <summary>
    /// 队长关闭
    /// </summary>
    public const string NOTIFY_CLOSE_GET_CAPTAIN = "NOTIFY_CLOSE_GET_CAPTAIN";
    /// <summary>
    /// 领主界面关闭
    /// </summary>
    public const string NOTIFY_CLOSE_CAPTAIN_CANVAS = "NOTIFY_CLOSE_CAPTAIN_CANVAS";
    /// <summary>
    /// 领主界面打开
    /// </summary>
    public const string NOTIFY_OPEN_CAPTAIN_CANVAS = "NOTIFY_OPEN_CAPTAIN_CANVAS";
    /// <summary>
    /// NOTIFY_LOAD_SCENE is separate from ENTER_SCENE and ENTER_SCENE_DELAY.
    /// </summary>
    public const string NOTIFY_LOAD_SCENE = "NOTIFY_LOAD_SCENE";
    /// <summary>
    /// NOTIFY_CAMERA_TOGGLE_INGUIDE has no doc comment; its value equals its identifier.
    /// </summary>
    public const string NOTIFY_CAMERA_TOGGLE_INGUIDE = "NOTIFY_CAMERA_TOGGLE_INGUIDE";
    /// <summary>
    /// The NOTIFY_HERO_UP_Compose_ keys mix upper case and "Compose" in both identifier and value;
    /// the casing must match exactly.
    /// </summary>
    public const string NOTIFY_HERO_UP_Compose_OPEN = "NOTIFY_HERO_UP_Compose_OPEN";
    public const string NOTIFY_HERO_UP_Compose_Item_Select = "NOTIFY_HERO_UP_Compose_Item_Select";
    /// <summary>
    /// The SUCCESS_OPEN and SUCCESS_CLOSE keys are separate strings.
    /// </summary>
    public const string NOTIFY_HERO_UP_Compose_SUCCESS_OPEN = "NOTIFY_HERO_UP_Compose_SUCCESS_OPEN";
    public const string NOTIFY_HERO_UP_Compose_SUCCESS_CLOSE = "NOTIFY_HERO_UP_Compose_SUCCESS_CLOSE";
    public const string NOTIFY_HERO_UP_Compose_DONE = "NOTIFY_HERO_UP_Compose_DONE";
    /// <summary>
    /// The NOTIFY_SET_CAPTAIN_ keys cover opening, placing into battle and closing, each as its own
    /// value.
    /// </summary>
    public const string NOTIFY_SET_CAPTAIN_OPEN = "NOTIFY_SET_CAPTAIN_OPEN";
    public const string NOTIFY_SET_CAPTAIN_BATTLE = "NOTIFY_SET_CAPTAIN_BATTLE";
    public const string NOTIFY_SET_CAPTAIN_PANEL_CLOSE = "NOTIFY_SET_CAPTAIN_PANEL_CLOSE";
    /// <summary>
    /// The value reads "NOTIFY_CAMERA_DRAWROOM_INGUIDE1" while the identifier has CREATM; code
    /// matching on text must use CAMERA.
    /// </summary>
    public const string NOTIFY_CREATM_DRAWROOM_INGUIDE1 = "NOTIFY_CAMERA_DRAWROOM_INGUIDE1";
    //安政保界面打开
    public const string NOTIFY_OPEN_NEIZHENGDATING = "NOTIFY_OPEN_NEIZHENGDATING";
    //地图界面云雾显示
    public const string NOTIFY_OPEN_CLOUD = "NOTIFY_OPEN_CLOUD";
    //地图界面之云界面
    public const string NOTIFY_CLICK_CLOUD = "NOTIFY_CLICK_CLOUD";
    public const string SHOW_BIG_MAP_EXPLORE_PANEL = "SHOW_BIG_MAP_EXPLORE_PANEL"; //大地图探索成功之后调用此消息打开大地图涂地板

    //英雄培养界面关闭
    public const string NOTIFY_CLOSE_HERO_PANEL = "NOTIFY_CLOSE_HERO_PANEL";
    //聚焦至升级英雄基本信息
    public const string NOTIFY_HERO_INFOTOP_OPEN = "NOTIFY_HERO_INFOTOP_OPEN";
    //英雄技能培养界面
    public const string NOTIFY_HERO_UPSKILL_SURE_OPEN = "NOTIFY_HERO_UPSKILL_SURE_OPEN";
    /// <summary>
    /// These NOTIFY_HERO_UPSKILL_ keys mix casing inside the value, such as "SuCCESS" and "CLose",
    /// so a case-sensitive comparison needs that exact form.
    /// </summary>
    public const string NOTIFY_HERO_UPSKILL_ItemSelect = "NOTIFY_HERO_UPSKILL_ItemSelect";
    /// <summary>
    /// NOTIFY_HERO_UPSKILL_DONE and HERO_SKILLUP_DONE are different keys.
    /// </summary>
    public const string NOTIFY_HERO_UPSKILL_DONE = "NOTIFY_HERO_UPSKILL_DONE";
    public const string NOTIFY_HERO_UPSKILL_SuCCESS_OPEN = "NOTIFY_HERO_UPSKILL_SuCCESS_OPEN";
    public const string NOTIFY_HERO_UPSKILL_SuCCESS_CLose = "NOTIFY_HERO_UPSKILL_SuCCESS_CLose";
    /// <summary>
    /// NOTIFY_HERO_UPSKILL_SURE_CLOSE pairs with NOTIFY_HERO_UPSKILL_SURE_OPEN.
    /// </summary>
    public const string NOTIFY_HERO_UPSKILL_SURE_CLOSE = "NOTIFY_HERO_UPSKILL_SURE_CLOSE";
    //英雄培养->培养界面关闭
    public const string NOTIFY_HERO_INFOTOP_CLOSE = "NOTIFY_HERO_INFOTOP_CLOSE";

    //任务界面打开
    public const string NOTIFY_OPEN_TASKS = "NOTIFY_OPEN_TASKS";


    public const string NOTIFY_QUWST_REWARD = "NOTIFY_QUWST_REWARD"; //让任务领取奖励
    //任务界面关闭
    public const string NOTIFY_CLOSE_TASKS = "NOTIFY_CLOSE_TASKS";
    //隐藏手指
    public const string NOTIFY_HIDE_FINGER = "NOTIFY_HIDE_FINGER";
    //快速入口打开PVE
    public const string NOTIFY_OPEN_PVE_BATTLE_PANEL = "NOTIFY_OPEN_PVE_BATTLE_PANEL";
    //快速入口打开PVP
    public const string NOTIFY_OPEN_PVP_GROUP_PANEL = "NOTIFY_OPEN_PVP_GROUP_PANEL";
    //PVP界面的立即开始战斗按钮点击
    public const string NOTIFY_OnPvpGroupStartBtnClick = "NOTIFY_OnPvpGroupStartBtnClick";
    /// NOTIFY_OnPveStartStartBtnClick
    public const string NOTIFY_OnPveStartStartBtnClick = "NOTIFY_OnPveStartStartBtnClick";

    //设置界面打开
    public const string NOTIFY_OPEN_SET_CANVAS = "NOTIFY_OPEN_SET_CANVAS";

    // 输入角色名称界面
    public const string NOTIFY_OPEN_CHANGE_PHOTO_PANEL = "NOTIFY_OPEN_CHANGE_PHOTO_PANEL";
    /// <summary>
    /// The close key pairs with NOTIFY_OPEN_CHANGE_PHOTO_PANEL and is a separate string.
    /// </summary>
    public const string NOTIFY_CLOSE_CHANGE_PHOTO_PANEL = "NOTIFY_CLOSE_CHANGE_PHOTO_PANEL";
    //设置界面关闭
    public const string NOTIFY_CLOSE_SET_CANVAS = "NOTIFY_CLOSE_SET_CANVAS";
    //编队到战斗
    public const string NOTIFY_FIGHT_CAMERA_MOVE_OVER = "NOTIFY_FIGHT_CAMERA_MOVE_OVER";

    //关闭所有可能打开的与城建无关的面板
    public const string NOTIFY_CLOSE_BASE_NOT_MAIN_PANEL = "NOTIFY_CLOSE_BASE_NOT_MAIN_PANEL";

    //引导：解锁资源点
    public const string NOTIFY_UNlOCK_RESPOINT = "NOTIFY_UNlOCK_CLOUD";

    //接收引导者
    public const string NOTIFY_GUIDE_AGENT_RECEIVE = "NOTIFY_GUIDE_AGENT_RECEIVE";

    //打开绑定Face book
    public const string NOTIFY_OPEN_BIND_FACEBOOK = "NOTIFY_OPEN_BIND_FACEBOOK";
    //先人神树引导：引导作战室联盟状态变更为邮局可升级
    public const string NOTIFY_BUILDING_CREATE = "NOTIFY_BUILDING_CREATE";

    //点击升级武将获得界面
    public const string NOTIFY_OPEN_GENERAL_GET_OBJ = "NOTIFY_OPEN_GENERAL_GET_OBJ";
    //武将获得界面的关闭
    public const string NOTIFY_CLOSE_GENERAL_GET_OBJ = "NOTIFY_CLOSE_GENERAL_GET_OBJ";

    //族务处界面打开
    public const string NOTIFY_OPEN_Family_Canvas = "NOTIFY_OPEN_Family_Canvas";

    //守家图腾界面打开
    public const string NOTIFY_OpenTotemCanvas = "NOTIFY_OpenTotemCanvas";
    //图腾详情界面打开
    public const string NOTIFY_OpenTotemUpLevelPanel = "NOTIFY_OpenTotemUpLevelPanel";
    //升级图腾按钮点击
    public const string NOTIFY_UpLevelTotemBtnClick = "NOTIFY_UpLevelTotemBtnClick";


    #region 宝物相关通知

    //宝物界面打开
    public const string NOTIFY_OpenTreasureCanvas = "NOTIFY_OpenTreasureCanvas";
    //宝物详情界面打开
    public const string NOTIFY_OpenTreasureUpLevelPanel = "NOTIFY_OpenTreasureUpLevelPanel";
    //升级宝物按钮点击
    public const string NOTIFY_UpLevelTreasureBtnClick = "NOTIFY_UpLevelTreasureBtnClick";

    #endregion


    //活动界面打开
    public const string NOTIFY_Activity_Open = "NOTIFY_Activity_Open";

    //引导：引导镜头移动
    public const string NOTIFY_MapGuideStart = "NOTIFY_MapGuideStart";
    // 战斗文字特写动画结束
    public const string GUIDE_FIGHT_WORD_END = "GUIDE_FIGHT_WORD_END";

    /// -----------------------------------Clan军势排行榜---------------------------------------

    //打开 族群军力 UI
    public const string NOTIFY_Open_ClanForcesPanel = "NOTIFY_Open_ClanForcesPanel";

    //打开 族群军力排行 UI
    public const string NOTIFY_Open_ClanForcesRankList = "NOTIFY_Open_ClanForcesRankList";

    // Demo中 收到 准备玩法 的返回 消息
    public const string NOTIFY_OnLobbyResponse = "NOTIFY_OnLobbyResponse";

    //关闭 Lobby成功界面
    public const string NOTIFY_Close_LobbySuccessPanel = "NOTIFY_Close_ClanForcesRankList";
    //关闭 族群军力 UI
    public const string NOTIFY_Close_ClanForcesPanel = "NOTIFY_Close_ClanForcesPanel";

    /// -----------------------------------商店刷新---------------------------------------


    //商店UI打开 以后需要添加其他事件一起 引导
    public const string NOTIFY_Shop_Open = "NOTIFY_Shop_Open";

    #endregion

    #region 红点
    /// <summary>
    /// The RED_POINT_ keys in this region each cover a single area; RED_POINT_FRD_REQ_CHANGE,
    /// RED_POINT_HERO_CHANGE and RED_POINT_WORLD_CHAT_CHANGE below share the prefix but sit outside
    /// the region, which changes nothing at runtime.
    /// </summary>
    public const string RED_POINT_SQUAD_CHANGE = "RED_POINT_SQUAD_CHANGE";
    public const string RED_POINT_MAP_CHANGE = "RED_POINT_MAP_CHANGE";
    public const string RED_POINT_BUILD_CHANGE = "RED_POINT_BUILD_CHANGE";
    public const string RED_POINT_BAG_CHANGE = "RED_POINT_BAG_CHANGE";
    public const string RED_POINT_SIGN_CHANGE = "RED_POINT_SIGN_CHANGE";
    /// <summary>
    /// RED_POINT_MAIL_CHANGE is separate from the MAIL_LIST_ITEM_SELECT keys.
    /// </summary>
    public const string RED_POINT_MAIL_CHANGE = "RED_POINT_MAIL_CHANGE";
    #endregion
    /// <summary>
    /// The SDK_ keys sit after the red-point region closes; region boundaries do not affect them.
    /// </summary>
    public const string SDK_LOGIN_RESULT = "SDK_LOGIN_RESULT";
    public const string SDK_PLAY_VIDEO_COMPLETE = "SDK_PLAY_VIDEO_COMPLETE";
    /// <summary>
    /// SDK_MANLING_LOGIN_PATCH is separate from SDK_LOGIN_RESULT.
    /// </summary>
    public const string SDK_MANLING_LOGIN_PATCH = "SDK_MANLING_LOGIN_PATCH";
    // 好友
    public const string RED_POINT_FRD_REQ_CHANGE = "RED_POINT_FRD_REQ_CHANGE";
    /// <summary>
    /// RED_POINT_HERO_CHANGE is outside the red-point region but follows its prefix.
    /// </summary>
    public const string RED_POINT_HERO_CHANGE = "RED_POINT_HERO_CHANGE";

    // 七日活动
    public const string RED_SEVENT_DAYS_CHANGE = "RED_SEVENT_DAYS_CHANGE";


    // 战报
    public const string RED_LOG_CHANGE = "RED_LOG_CHANGE";

    // 家族
    public const string RED_CLAN = "RED_CLAN";

    // 世界聊天
    public const string RED_POINT_WORLD_CHAT_CHANGE = "RED_POINT_WORLD_CHAT_CHANGE";

    // 聊天 发送
    public const string FRIEND_SEND_CHAT_RESULT = "FRIEND_SEND_CHAT_RESULT";
    // 聊天 重新发送
    public const string FRIEND_RESEND_CHAT = "FRIEND_RESEND_CHAT";
    // 聊天 对方新消息 推送
    public const string FRIEND_SEND_CHAT_PUSH_COME = "FRIEND_SEND_CHAT_PUSH_COME";

    // 体力 收到体力推送
    public const string FRIEND_SEND_POWER_PUSH_COME = "FRIEND_SEND_POWER_PUSH_COME";
    // 体力 我发送给对方体力成功
    public const string FRIEND_I_SEND_OTHER_POWER = "FRIEND_I_SEND_OTHER_POWER";

    // 请求添加 推送
    public const string FRIEND_REQ_ADD_PUSH_COME = "FRIEND_REQ_ADD_PUSH_COME";
    // 对方 删除我 推送
    public const string FRIEND_DELETE_ME_PUSH_COME = "FRIEND_DELETE_ME_PUSH_COME";
    // 我 删除 对方
    public const string FRIEND_I_DELETE_OTHER = "FRIEND_I_DELETE_OTHER";
    // 我搜索 加入对方
    public const string FRIEND_I_ADD_OTHER_BY_SEARCH = "FRIEND_I_ADD_OTHER_BY_SEARCH";
    // 我Knoe 加入对方
    public const string FRIEND_I_ADD_OTHER_BY_MAYKNOW = "FRIEND_I_ADD_OTHER_BY_MAYKNOW";
    // 我 同意 对方
    public const string FRIEND_I_AGREE_OTHER = "FRIEND_I_AGREE_OTHER";
    // 我 拒绝 对方
    public const string FRIEND_I_DISAGREE_OTHER = "FRIEND_I_DISAGREE_OTHER";

    /// <summary>
    /// FRIEND_DEAL_REQ_PUSH_COME is separate from FRIEND_REQ_ADD_PUSH_COME; both contain REQ but
    /// are different strings.
    /// </summary>
    public const string FRIEND_DEAL_REQ_PUSH_COME = "FRIEND_DEAL_REQ_PUSH_COME";

    // 我 关闭 聊天窗口
    public const string FRIEND_I_CLOSE_CHATPANEL = "FRIEND_I_CLOSE_CHATPANEL";

    // 玩家 信息 改变 推送
    public const string FRIEND_FRD_DATA_CHANGE_PUSH = "FRIEND_FRD_DATA_CHANGE_PUSH";

    //族群军力Pve积分改变
    public const string FAMILY_PVE_POINT_CHANGE = "FAMILY_PVE_POINT_CHANGE";

    //家族领地战Pve积分改变
    public const string FAMILY_PVE_SCORE_CHANGE = "FAMILY_PVE_SCORE_CHANGE";

    //家族领地战Pve积分奖励
    public const string FAMILY_PVE_SCORE_REWARD = "FAMILY_PVE_SCORE_REWARD";

    //家族领地战生产资源或者消灭野猪兽生成暴击信息点
    public const string FAMILY_PVE_CRITICAL_POINT_CREATED = "FAMILY_PVE_CRITICAL_POINT_CREATED";

    //领地战显示其他玩家的信息
    public const string FAMILY_DOMAIN_SHOW_PLAYERS = "FAMILY_DOMAIN_SHOW_PLAYERS";

    //家族领地战修改防守
    public const string FAMILY_DOMAIN_DEFENSE_CHANGE = "FAMILY_DOMAIN_DEFENSE_CHANGE";

    //领地战进入了主建筑点击状态
    public const string FAMILY_DOMAIN_BUILDING_SELECTED = "FAMILY_DOMAIN_BUILDING_SELECTED";

    //领地战取消选中某个选中的建筑物
    public const string FAMILY_UNSELECT_CUR_SELECTED_DOMAIN_BUILDING = "FAMILY_UNSELECT_CUR_SELECTED_DOMAIN_BUILDING";

    //领地战领地被点击
    public const string FAMILY_DOMAIN_LAND_CLICK = "FAMILY_DOMAIN_LAND_CLICK";

    //领地战点击未占领建筑的守卫按钮
    public const string FAMILY_DOMAIN_BUILDING_DEFENSE_BTN_CLICK = "FAMILY_DOMAIN_BUILDING_DEFENSE_BTN_CLICK";

    //领地战点击未占领建筑的守卫按钮显示出选人面板
    public const string FAMILY_DOMAIN_OPEN_PLAYER_SELECT_PANEL = "FAMILY_DOMAIN_OPEN_PLAYER_SELECT_PANEL";

    //族群PVP：scene加载完成，拉去战况数据请求已回包
    public const string FAMILY_PVP_INFO_LOAD_RESPONSE = "FAMILY_PVP_INFO_LOAD_RESPONSE";

    //族群PVP：战况界面的item被点击
    public const string FAMILY_PVP_WAR_SITUATION_ITEM_CLICK = "FAMILY_PVP_WAR_SITUATION_ITEM_CLICK";

    //族群PVP：积分变化消除
    public const string FAMILY_PVP_POINT_PUSH = "FAMILY_PVP_POINT_PUSH";

    //战斗领取 当前战斗目标
    public const string FAMILY_PVP_WAR_SITUATION_ITEM_SELECTED = "FAMILY_PVP_WAR_SITUATION_ITEM_SELECTED";

    /// <summary>
    /// SIGNIN_RESULT is separate from SDK_LOGIN_RESULT.
    /// </summary>
    public const string SIGNIN_RESULT = "SIGNIN_RESULT";

    /// <summary>
    /// The value uses PascalCase, as the identifier does.
    /// </summary>
    public const string ChangeWorldChatScrollDirection = "ChangeWorldChatScrollDirection";

    /// <summary>
    /// NOTIFY_BindFaceBookBtnClick mixes cases, so it differs from an upper-case spelling of the
    /// same words.
    /// </summary>
    public const string NOTIFY_BindFaceBookBtnClick = "NOTIFY_BindFaceBookBtnClick";

    /// <summary>
    /// The two FlYING_ keys have a lower-case l in both identifier and value; a case-sensitive
    /// match needs that exact spelling.
    /// </summary>
    public const string FlYING_EXP_POINT_CREATE = "FlYING_EXP_POINT_CREATE";//世界地图加速收取点被创建
    public const string FlYING_EXP_POINT_DESTROY = "FlYING_EXP_POINT_DESTROY";//世界地图加速收取点被消除

    /***************以下是Item用到的事件*********************/
    #region 邮件
    // 邮件 切换
    public const string MAIL_LIST_ITEM_SELECT = "MAIL_LIST_ITEM_SELECT";
    // 邮件 确定切换
    public const string MAIL_LIST_ITEM_SELECT_FOR_SURE = "MAIL_LIST_ITEM_SELECT_FOR_SURE";
    #endregion
    /**** 飞行任务 Cat Mission Item 发送消息***/
    public const string Save_Dragon_Change = "Save_Dragon_Change";
    /// <summary>
    /// ShowTipChange and FlyingPoint use PascalCase values and are separate from the FlYING_ keys
    /// above.
    /// </summary>
    public const string ShowTipChange = "ShowTipChange";
    public const string FlyingPoint = "FlyingPoint";


    /**充值界面**/
    public const string PAY_HANDLER = "PAY_HANDLER";
    /// <summary>
    /// PAY_CALLBACK_HANDLER extends the start of PAY_HANDLER's value only in part; both are whole
    /// strings to be matched exactly.
    /// </summary>
    public const string PAY_CALLBACK_HANDLER = "PAY_CALLBACK_HANDLER";
    /// <summary>
    /// REFRESH_RECHARGE_VIEW is separate from the PAY_ keys.
    /// </summary>
    public const string REFRESH_RECHARGE_VIEW = "REFRESH_RECHARGE_VIEW";//充值界面刷新

    /**月卡**/
    public const string REMAIN_MON_CARD_DAY_CAHNGE = "REMAIN_MON_CARD_DAY_CAHNGE";

    #region 家族旗帜界面
    /// <summary>
    /// ColorChooseItemSelectForSure extends ColorChooseItemSelect, so the two must be compared as
    /// whole strings.
    /// </summary>
    public const string ColorChooseItemSelect = "ColorChooseItemSelect";
    public const string ColorChooseItemSelectForSure = "ColorChooseItemSelectForSure";
    /// <summary>
    /// FamilyFlagChange is a PascalCase value matching its identifier.
    /// </summary>
    public const string FamilyFlagChange = "FamilyFlagChange";
    #endregion

    #region 家族基础信息
    /// <summary>
    /// UpdateFmlBasePanel uses the Fml prefix, while the next two keys spell out Family.
    /// </summary>
    public const string UpdateFmlBasePanel = "UpdateFmlBasePanel";
    public const string FamilyClickMemberItem = "FamilyClickMemberItem";
    /// <summary>
    /// FamilySearchItemClick is separate from FamilyClickMemberItem.
    /// </summary>
    public const string FamilySearchItemClick = "FamilySearchItemClick";
    #endregion

    #region 族务处
    /// <summary>
    /// FmlOpenSonPanel is the only key in this region.
    /// </summary>
    public const string FmlOpenSonPanel = "FmlOpenSonPanel";
    #endregion
    #region 科技信息
    /// <summary>
    /// The FmlTech keys cover click, confirmed click, data change and upgrade done as four separate
    /// values.
    /// </summary>
    public const string FmlTechItemClick = "FmlTechItemClick";
    public const string FmlTechItemClickForSure = "FmlTechItemClickForSure";
    public const string FmlTechItemDataChange = "FmlTechItemDataChange";
    /// <summary>
    /// FmlTechUpDone is distinct from FamilyUpLevelDone.
    /// </summary>
    public const string FmlTechUpDone = "FmlTechUpDone";
    #endregion
    #region 我的心愿
    /// <summary>
    /// FmlMyWishItemClickForSure extends FmlMyWishItemClick, so equality, not a prefix test, tells
    /// them apart.
    /// </summary>
    public const string FmlMyWishItemClick = "FmlMyWishItemClick";
    public const string FmlMyWishItemClickForSure = "FmlMyWishItemClickForSure";
    #endregion
    #region 族务处功能入口
    /// <summary>
    /// FmlSonFuncClick is separate from FmlOpenSonPanel.
    /// </summary>
    public const string FmlSonFuncClick = "FmlSonFuncClick";

    /// <summary>
    /// Family_Open_Pve uses underscores with mixed case, unlike the other Fml keys.
    /// </summary>
    public const string Family_Open_Pve = "Family_Open_Pve";   //打开族群军力 pve 结算界面
    #endregion

    /// <summary>
    /// JoinOrExitFamily is a single key for both joining and leaving; which one happened is not
    /// part of the key.
    /// </summary>
    public const string JoinOrExitFamily = "JoinOrExitFamily";
    /// <summary>
    /// FamilyUpLevelDone is used exactly as written.
    /// </summary>
    public const string FamilyUpLevelDone = "FamilyUpLevelDone";

    //联盟 基础信息推送
    public const string Coc_base_info_push = "Coc_base_info_push";
    //联盟 踢人推送
    public const string Coc_kicked_push = "Coc_kicked_push";
    //联盟 请求者推送
    public const string Coc_reqer_sync_push = "Coc_reqer_sync_push";
    //联盟 成员信息推送
    public const string Coc_member_sync_push = "Coc_member_sync_push";
    //联盟 建筑信息推送
    public const string Coc_ass_build_sync_push = "Coc_ass_build_sync_push";
    //联盟 武将信息推送
    public const string Coc_ass_trea_sync_push = "Coc_ass_trea_sync_push";

    /// <summary>
    /// CHANGE_PEERAGE and CHANGE_CURPEERAGE are separate keys even though one value almost contains
    /// the other's words.
    /// </summary>
    public const string CHANGE_PEERAGE = "CHANGE_PEERAGE";
    public const string CHANGE_CURPEERAGE = "CHANGE_CURPEERAGE";

    /// <summary>
    /// IOS_BUY_COMPLETE is separate from PAY_CALLBACK_HANDLER and EYOU_SDK_LIVE_RESTULT.
    /// </summary>
    public const string IOS_BUY_COMPLETE = "IOS_BUY_COMPLETE";

    /// <summary>
    /// FAMILY_CHAT_INFO_PUSH is separate from RED_POINT_WORLD_CHAT_CHANGE and the FRIEND_ chat
    /// keys.
    /// </summary>
    public const string FAMILY_CHAT_INFO_PUSH = "FAMILY_CHAT_INFO_PUSH";//联盟聊天信息推送
    #region 促销
    /// <summary>
    /// LOAD_PROMOINTION_BASE and LOAD_PROMOINTION_BASE1 are two keys; the second value is the first
    /// plus a trailing 1, so a prefix test on the first would match both.
    /// </summary>
    public const string LOAD_PROMOINTION_BASE = "LOAD_PROMOINTION_BASE";// 加载 促销数据
    public const string LOAD_PROMOINTION_BASE1 = "LOAD_PROMOINTION_BASE1"; // 加载 促销数据
    /// <summary>
    /// CLICK_DAYS has no doc comment; its value equals its identifier.
    /// </summary>
    public const string CLICK_DAYS = "CLICK_DAYS";
    /// <summary>
    /// UPDATA_PROMOINTION_TIP and UPDATA_FRIST_PUNCH are used exactly as spelled.
    /// </summary>
    public const string UPDATA_PROMOINTION_TIP = "UPDATA_PROMOINTION_TIP";// 促销tip
    public const string UPDATA_FRIST_PUNCH = "UPDATA_FRIST_PUNCH";// 更新

    /// <summary>
    /// The value keeps CANVASE exactly as written.
    /// </summary>
    public const string CLOSE_PROMOTION_CANVASE = "CLOSE_PROMOTION_CANVASE";// 关闭 促销面板

    /// <summary>
    /// OnAct_limit_push mixes PascalCase and lower case in one value.
    /// </summary>
    public const string OnAct_limit_push = "OnAct_limit_push";
    #endregion
    /// <summary>
    /// Each Chancel_ select key has a For_Sure partner whose value starts with the whole base
    /// value, so the pairs must be told apart by equality.
    /// </summary>
    public const string Chancel_Select_Hero = "Chancel_Select_Hero";
    public const string Chancel_Select_Hero_For_Sure = "Chancel_Select_Hero_For_Sure";
    public const string Chancel_Select_Chancel = "Chancel_Select_Chancel";
    public const string Chancel_Select_Chancel_For_Sure = "Chancel_Select_Chancel_For_Sure";
    /// <summary>
    /// Chancel_SetShowBagType has no For_Sure partner.
    /// </summary>
    public const string Chancel_SetShowBagType = "Chancel_SetShowBagType";
    /// <summary>
    /// Chancel_Bag_Select_One and Chancel_Bag_Select_Many are separate keys for single and multiple
    /// selection.
    /// </summary>
    public const string Chancel_Bag_Select_One = "Chancel_Bag_Select_One";
    public const string Chancel_Bag_Select_One_For_Sure = "Chancel_Bag_Select_One_For_Sure";
    public const string Chancel_Bag_Select_Many = "Chancel_Bag_Select_Many";
    public const string Chancel_Bag_Select_Many_For_Sure = "Chancel_Bag_Select_Many_For_Sure";

    /// <summary>
    /// The platform click keys keep "CLick" with a capital L in both identifier and value;
    /// case-sensitive matching needs it.
    /// </summary>
    public const string Chancel_Platform_CLick_Refine = "Chancel_Platform_CLick_Refine";
    public const string Chancel_Platform_CLick_Hero = "Chancel_Platform_CLick_Hero";
    public const string Chancel_Platform_CLick_Chancel = "Chancel_Platform_CLick_Chancel";
    /// <summary>
    /// Chancel_Select_Token and its For_Sure partner follow the same pairing as the hero and
    /// chancel keys above.
    /// </summary>
    public const string Chancel_Select_Token = "Chancel_Select_Token";
    public const string Chancel_Select_Token_For_Sure = "Chancel_Select_Token_For_Sure";

    /**Sign Item**/
    public const string ClickTaskShotCut = "ClickTaskShotCut";
    /// <summary>
    /// NEW_SIGN_MAIN_UI_BUTTON is separate from SIGNIN_RESULT and RED_POINT_SIGN_CHANGE.
    /// </summary>
    public const string NEW_SIGN_MAIN_UI_BUTTON = "NEW_SIGN_MAIN_UI_BUTTON";

    /// <summary>
    /// NEW_DAY_UPDATE is separate from SEVEN_DAYS_CHANGE_DAY.
    /// </summary>
    public const string NEW_DAY_UPDATE = "NEW_DAY_UPDATE";

    /// <summary>
    /// The value keeps RESTULT exactly as the identifier has it.
    /// </summary>
    public const string EYOU_SDK_LIVE_RESTULT = "EYOU_SDK_LIVE_RESTULT";  //易游SDK，活动回调（购买成功）

    //购买确认窗口关闭
    public const string CloseChargeOver = "CloseChargeOver";

}
