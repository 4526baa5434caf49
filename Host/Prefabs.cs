// The host's part of Unity: what the game's prefabs hold beyond what the stand-in makes up on its own (blank children
// for a component's fields): the arrays of a prefab's sub-panels, one child each, of the game's own classes.
// A sub-panel whose class is not in the game's code is a plain UIPanel.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Build takes the game's assembly and edits the loaded prefab assets in a fixed sequence of
/// passes, one per table above. Each pass loads its prefab by path with Resources.Load, finds or
/// adds the game's class through Get, and then fills fields, moves, hides or adds children. Later
/// passes rely on earlier ones: Names renames a child before HiddenOf hides it by that name, and
/// Inside moves children before HiddenOf and Scrollbars look them up under their new parents.
/// </summary>
public static class Prefabs
{
    // prefab path, component type, array field, the children (name = the game's class) in the array's order
    static readonly (string path, string type, string field, string[] children)[] Arrays =
    {
        ("Prefab/Canvas/FamilyCanvas", "FamilyCanvas", "sonUiPanels", new[] { "FamilyInfoPartPanel", "FamilyMemberPartPanel",
            "FamilyScienceResearchPartPanel", "FamilySearchPartPanel", "FamilySearchResultPartPanel", "FamilyEditFamilyPartPanel",
            "FamilyJoinPanel", "FamilyDonatePartPanel" }),
        ("Prefab/Canvas/TasksCanvas", "TasksCanvas", "goRedPoints", new[] { "BtnAchievement/RedPoint", "BtnTask/RedPoint" }),
        ("Prefab/Canvas/TasksCanvas", "TasksCanvas", "txtPointNums", new[] { "BtnAchievement/RedPoint/txtNum", "BtnTask/RedPoint/txtNum" }),
        ("Prefab/Canvas/TasksCanvas", "tasksLiveness/TasksLiveness", "itemSlot", N("tasksLiveness/Box", 2, "")),
        ("Prefab/Canvas/TasksCanvas", "tasksLiveness/TasksLiveness", "mEffects", N("tasksLiveness/Box", 2, "/Effect")),
        ("Prefab/Canvas/SaveDragonCanvas", "SaveDragonCanvas", "ImageItemKuangs", N("ImageItemKuang", 7, "")),
        ("Prefab/Canvas/SaveDragonCanvas", "SaveDragonCanvas", "ImageItemIcon", N("ImageItemKuang", 7, "/ImageItemIcon")),
        ("Prefab/Canvas/SaveDragonCanvas", "SaveDragonCanvas", "TextItemNeedPerCount", N("ImageItemKuang", 7, "/TextItemNeedPerCount")),
        ("Prefab/Control/SevenDaysItem", "SevenDaysItem", "mFream", N("Reward", 4, "")),
        ("Prefab/Control/SevenDaysItem", "SevenDaysItem", "mIcon", N("Reward", 4, "/Icon")),
        ("Prefab/Control/SevenDaysItem", "SevenDaysItem", "mNum", N("Reward", 4, "/Num")),
        ("Prefab/Control/CompletionDegreeItem", "CompletionDegreeItem", "mFream", N("Reward", 4, "")),
        ("Prefab/Control/CompletionDegreeItem", "CompletionDegreeItem", "mIcon", N("Reward", 4, "/Icon")),
        ("Prefab/Control/CompletionDegreeItem", "CompletionDegreeItem", "mNum", N("Reward", 4, "/Num")),
        ("Prefab/Canvas/KingDefensePanel", "KingDefensePanel", "mDefenseBtn", N("mDefenseBtn", 3, "")),
        ("Prefab/Control/ActivityItem", "ActivityItem", "mStars", N("Star", 3, "")),
        ("Prefab/Control/PromotionItem", "PromotionItem", "mFreams", N("Reward", 5, "")),
        ("Prefab/Control/PromotionItem", "PromotionItem", "mIcons", N("Reward", 5, "/Icon")),
        ("Prefab/Control/PromotionItem", "PromotionItem", "mNums", N("Reward", 5, "/Num")),
        ("Prefab/Canvas/FirstPunchPanel", "FirstPunchPanel", "mFreams", N("Reward", 5, "")),
        ("Prefab/Canvas/FirstPunchPanel", "FirstPunchPanel", "mItemIcons", N("Reward", 5, "/Icon")),
        ("Prefab/Canvas/FirstPunchPanel", "FirstPunchPanel", "mNums", N("Reward", 5, "/Num")),
        ("Prefab/Canvas/FirstPunchPanel", "FirstPunchPanel", "mLevels", N("Reward", 5, "/Level")),
        ("Prefab/Canvas/FirstPunchPanel", "FirstPunchPanel", "MStarsItems", N("Reward", 5, "/Stars")),
        ("Prefab/Control/GroupRewarItem", "GroupRewarItem", "ResFream", N("Res", 4, "")),
        ("Prefab/Control/GroupRewarItem", "GroupRewarItem", "ResIcon", N("Res", 4, "/Icon")),
        ("Prefab/Control/GroupRewarItem", "GroupRewarItem", "ResNum", N("Res", 4, "/Num")),
        ("Prefab/Control/DefenseRewardItem", "DefenseRewardItem", "mFreams", N("Reward", 8, "")),
        ("Prefab/Control/DefenseRewardItem", "DefenseRewardItem", "mIcons", N("Reward", 8, "/Icon")),
        ("Prefab/Control/DefenseRewardItem", "DefenseRewardItem", "mNum", N("Reward", 8, "/Num")),
        ("Prefab/Control/RechargeCanvas", "RechargeCanvas", "togs", new[] { "togZS", "togLB" }),
        ("Prefab/Control/RechargeCanvas", "RechargeCanvas", "togBgs", new[] { "togZS/bg", "togLB/bg" }),
        ("Prefab/Control/RechargeCanvas", "RechargeCanvas", "togMarks", new[] { "togZS/mark", "togLB/mark" }),
        ("Prefab/Control/RechargeCanvas", "RechargeCanvas", "togTexts", new[] { "togZS/text", "togLB/text" }),
        ("Prefab/Canvas/PubCanvas", "pubHomePage/PubHomePage", "pubSummons", N("pubHomePage/pubSummons", 2, "")),
        ("Prefab/Canvas/PubCanvas", "pubShowGetHeroView/PubShowGetHeroView", "MTfTargets", N("pubShowGetHeroView/MTfTargets", 10, "")),
        ("Prefab/Canvas/TreasureCanvas", "TreasureCanvas", "SonPanels", new[] { "mTreasureListPanel" }),
        ("Prefab/Canvas/ChancelCanvas", "MChancelPlatformPanel/MChancelGetPanel/ChancelGetPanel", "MChangelGetSonItems", N("MChancelPlatformPanel/MChancelGetPanel/MChangelGetSonItems", 2, "")),
        ("Prefab/Canvas/CaptainCanvas", "CaptianSkillPanel/CaptianSkillPanel", "ImageSkillIcons", N("CaptianSkillPanel/ImageSkillIcons", 4, "")),
        ("Prefab/Canvas/CaptainCanvas", "CaptianSkillPanel/CaptianSkillPanel", "mNewSkillEffect", N("CaptianSkillPanel/mNewSkillEffect", 4, "")),
        ("Prefab/Canvas/HeroHandBookCanvas", "HeroHandBookCanvas", "Btns", N("Btn", 7, "")),
        ("Prefab/Canvas/ChancelCanvas", "MChancelPlatformPanel/MChancelRefinePanel/ChancelRefinePanel", "TextAtributes", N("MChancelPlatformPanel/MChancelRefinePanel/Add", 2, "")),
        ("Prefab/Canvas/ChancelCanvas", "MChancelPlatformPanel/MChancelRefinePanel/ChancelRefinePanel", "ImageDetailAttributeBg", N("MChancelPlatformPanel/MChancelRefinePanel/Attr", 4, "")),
        ("Prefab/Canvas/ChancelCanvas", "MChancelPlatformPanel/MChancelRefinePanel/ChancelRefinePanel", "TextDetailAtributes", N("MChancelPlatformPanel/MChancelRefinePanel/Attr", 4, "/Text")),
        ("Prefab/Canvas/ChancelCanvas", "MChancelPlatformPanel/MChancelRefinePanel/ChancelRefinePanel", "TextDetailAtributesRange", N("MChancelPlatformPanel/MChancelRefinePanel/Attr", 4, "/Range")),
        ("Prefab/Canvas/ChancelCanvas", "MChancelPlatformPanel/MChancelRefinePanel/ChancelRefinePanel", "ImageLocks", N("MChancelPlatformPanel/MChancelRefinePanel/Attr", 4, "/Lock")),
        ("Prefab/Canvas/ChancelCanvas", "MChancelBagPanel/ChancelBagPanel", "TextAtributes", N("MChancelBagPanel/Attr", 2, "")),
        ("Prefab/Canvas/ChancelCanvas", "MChancelPlatformPanel/MChancelRefinePanel/MChancelXiLianPanel/ChancelXiLianPanel", "ImageCostResIcons", N("MChancelPlatformPanel/MChancelRefinePanel/MChancelXiLianPanel/Cost", 2, "")),
        ("Prefab/Canvas/ChancelCanvas", "MChancelPlatformPanel/MChancelRefinePanel/MChancelXiLianPanel/ChancelXiLianPanel", "TextCostResValues", N("MChancelPlatformPanel/MChancelRefinePanel/MChancelXiLianPanel/Cost", 2, "/Num")),
        ("Prefab/Canvas/ChancelCanvas", "MChancelPlatformPanel/MChancelRefinePanel/MChancelXiLianPanel/ChancelXiLianPanel", "TextResNames", N("MChancelPlatformPanel/MChancelRefinePanel/MChancelXiLianPanel/Cost", 2, "/Name")),
        ("Prefab/Canvas/HeroHandBookCanvas", "HeroHandBookCanvas", "RedPonits", N("Btn", 7, "/RedPoint")),
        ("Prefab/Canvas/HeroHandBookCanvas", "HeroHandBookCanvas", "RedPointNums", N("Btn", 7, "/RedPoint/Num")),
        ("Prefab/Canvas/RankCanvas", "RankCanvas", "togs", new[] { "togSingle", "togFamily", "togPeerage" }),
        ("Prefab/Canvas/TechupgradeCanvas", "mStrengthenPanel/mUplevelPanel/UplevelPanel", "mConsumeObj", N("mStrengthenPanel/mUplevelPanel/Cost", 3, "")),
        ("Prefab/Canvas/TechupgradeCanvas", "mStrengthenPanel/mUplevelPanel/UplevelPanel", "mConsumeText", N("mStrengthenPanel/mUplevelPanel/Cost", 3, "/Num")),
        ("Prefab/Canvas/TechupgradeCanvas", "mStrengthenPanel/mUplevelPanel/UplevelPanel", "mConsumeImg", N("mStrengthenPanel/mUplevelPanel/Cost", 3, "/Icon")),
        ("Prefab/Canvas/TechupgradeCanvas", "mStrengthenPanel/mUplevelPanel/UplevelPanel", "TextCostNames", N("mStrengthenPanel/mUplevelPanel/Cost", 3, "/Name")),
        ("Prefab/Control/FamilyWarSituation", "FamilyWarSituation", "Player", N("Player", 3, "")),
        ("Prefab/Control/BuildingPanel", "BuildingPanel", "NeedResource", N("NeedResource", 2, "")),
        ("Prefab/Canvas/FamilyCanvas", "FamilyScienceResearchPartPanel/FamilyScienceResearchPartPanel", "ImageCostPmtBgs", N("FamilyScienceResearchPartPanel/ImageUpLevelCostPmtBg/Cost", 2, "")),
        ("Prefab/Canvas/FamilyCanvas", "FamilyScienceResearchPartPanel/FamilyScienceResearchPartPanel", "TextCostValues", N("FamilyScienceResearchPartPanel/ImageUpLevelCostPmtBg/Cost", 2, "/Num")),
        ("Prefab/Canvas/FamilyCanvas", "FamilyScienceResearchPartPanel/FamilyScienceResearchPartPanel", "ImageCostIcons", N("FamilyScienceResearchPartPanel/ImageUpLevelCostPmtBg/Cost", 2, "/Icon")),
        ("Prefab/Canvas/BuildingUpgradesCanvas", "BuildingNamePanel/BuildingNamePanel", "Attributes", N("BuildingNamePanel/Attr", 6, "")),
        ("Prefab/Canvas/BuildingUpgradesCanvas", "BuildingNamePanel/BuildingNamePanel", "AttributeNames", N("BuildingNamePanel/Attr", 6, "/Name")),
        ("Prefab/Canvas/BuildingUpgradesCanvas", "BuildingNamePanel/BuildingNamePanel", "AttributeValues", N("BuildingNamePanel/Attr", 6, "/Value")),
        ("Prefab/Canvas/BuildingUpgradesCanvas", "BuildingNamePanel/BuildingNamePanel", "AttributeIcons", N("BuildingNamePanel/Attr", 6, "/Icon")),
    };

    // UI children that are RectTransforms in the prefab (the game casts their transform): prefab path, child
    static readonly (string path, string child)[] Rects = { ("Prefab/Canvas/TasksCanvas", "tasksLiveness") };
    /// <summary>
    /// Each path here gets a RectTransform added on its root late in Build, after the Values pass
    /// and before the vertical scrollbars are set.
    /// </summary>
    static readonly string[] RectRoots = { "Prefab/Control/KingdefenceViewInfoItem" };   // prefabs whose root is a RectTransform

    // UI children that are RectTransforms before the prefab's class takes them in a Transform field: prefab path, child
    static readonly (string path, string child)[] RectFields = { ("Prefab/Canvas/RankCanvas", "tfGrid") };

    // ScrollRects whose prefab gives them a vertical Scrollbar (a child "Scrollbar"): prefab path, prefab class, ScrollRect child
    static readonly (string path, string type, string child)[] VScrollbars = { ("Prefab/Canvas/RankCanvas", "RankCanvas", "scrollRect") };

    // prefabs whose root holds a game class the code loads them by a base class of: prefab path, class
    static readonly (string path, string type)[] Roots = { ("Prefab/Control/PromotionView_1", "PromotionView_1"), ("Prefab/Control/PromotionView_9", "PromotionView_9"),
        ("Prefab/Control/PromotionView_2", "PromotionView_2"), ("Prefab/Control/PromotionView_6", "PromotionView_6"),
        ("Prefab/UIFight/CaptainSkillImage", "CommanderSkillPanelController"), ("Prefab/UIFight/CaptainSkillImage", "FightSkillPanel") };

    // children a prefab holds inactive (sub-views its code shows when asked): prefab path, children
    static readonly (string path, string[] children)[] Hidden =
    {
        ("Prefab/Canvas/ActivityCanvas", new[] { "goMainView", "expeditionView", "kingdefenceView", "adventureView", "combatOverView", "activityHelpView", "kingdefenceView/kingdefenceBuyTimes" }),
        ("Prefab/Canvas/ChancelCanvas", new[] { "MChancelPlatformPanel/MChancelRefinePanel/MChancelXiLianPanel", "MChancelPlatformPanel/MChancelGetPanel",
            "MChancelPlatformPanel/MChancelGetPanel/MChancelExchangePanel", "MChancelPlatformPanel/MChancelGetPanel/MChanceShowGetlView", "MChancelPlatformPanel/MChancelRefinePanel",
            "MChancelPlatformPanel/MChancelPlatformChooseHeroPanel", "MChancelPlatformPanel/MChancelChoosePanel", "MChancelPlatformPanel/MChancelChoosePanel/MChancelGetPanel" }),
        ("Prefab/Canvas/WarehouseCanvas", new[] { "mDebrisComposePanel", "mUISailingItemsPanel", "MWareHouseUseItemPanel" }),
        ("Prefab/Canvas/FriendCanvas", new[] { "mFriendChatsPanel" }),
        ("Prefab/Control/FamilyMemberItem", new[] { "ImageArrow" }),
        ("Prefab/Canvas/FamilyCanvas", new[] { "FamilyInfoPartPanel/MFamilyEditFamilyPartPanel/MChangeFlagColorPanel", "FamilyEditFamilyPartPanel/MChangeFlagColorPanel",
            "FamilyInfoPartPanel/MFamilyEditFamilyPartPanel", "FamilyInfoPartPanel/MFamilyContributePanel", "MFamilyShopPanel", "MFamilyShopPanel/mBuyPanel" }),
        ("Prefab/Canvas/ShopCanvas", new[] { "mBuyPanel" }),
        ("Prefab/Control/PromotionView_6", new[] { "mBuyPanel" }),
        ("Prefab/Canvas/SetCanvas", new[] { "MGiftBagForPanel", "MChangNamePanel", "MSetHelpView", "MChangePhotoPanel", "LanguageSelectPanel" }),
        ("Prefab/Canvas/TreasureCanvas", new[] { "mTreasureUpgradePanel", "mTreasureUpgradePanel/mEvolusuccessPanel", "mTreasureUpgradePanel/mwenhaoTopTip" }),
        ("Prefab/Control/RechargeCanvas", new[] { "rechargeDetailsView" }),
        ("Prefab/Control/RechargeCanvasItem", new[] { "goMark", "goBanner" }),
    };

    // children that are UI Buttons in the prefab (the button takes the press, which would reach a panel's backdrop that
    // closes on a press otherwise, and so gets the release): prefab path, child
    static readonly (string path, string child)[] Buttons =
        { ("Prefab/Canvas/WarehouseCanvas", "MWareHouseUseItemPanel/ButtonPlus"), ("Prefab/Canvas/WarehouseCanvas", "MWareHouseUseItemPanel/ButtonReduce"),
          ("Prefab/Canvas/WarehouseCanvas", "mUISailingItemsPanel/ButtonPlus"), ("Prefab/Canvas/WarehouseCanvas", "mUISailingItemsPanel/ButtonReduce"),
          ("Prefab/Canvas/WarehouseCanvas", "mDebrisComposePanel/ButtonPlus"), ("Prefab/Canvas/WarehouseCanvas", "mDebrisComposePanel/ButtonReduce") };

    // objects the code gives a click of their own over parts that have theirs (a box's backdrop, a canvas's empty spot, a
    // list item): no Button in the prefab, as one would take the press of each part below it that holds none: prefab
    // path, child ("": its root)
    static readonly (string path, string child)[] NoButtons =
        { ("Prefab/Canvas/ShopCanvas", "mBuyPanel"), ("Prefab/Canvas/FriendCanvas", ""), ("Prefab/Canvas/WorldChatCanvas", ""),
          ("Prefab/Canvas/CaptainCanvas", "CaptianUpLevelPanel"), ("Prefab/Canvas/CaptainCanvas", "CaptianSkillPanel"),
          ("Prefab/Control/ActivityItem", ""), ("Prefab/Control/RechargeCanvasItem", ""), ("Prefab/Canvas/SetCanvas", "MChangePhotoPanel") };

    // ScrollRects whose prefab holds a horizontal scrollbar: prefab path, the ScrollRect's object, the scrollbar child
    static readonly (string path, string owner, string bar)[] Scrollbars = { ("Prefab/Canvas/BuildingUpgradesCanvas", "ListContainerPanel", "ListContainerPanel/Scrollbar") };

    // the WorldObject kind the fight's prefabs are set to: folder, table (its model column names the prefabs), kind
    static readonly (string folder, string table, string kind)[] Kinds = { ("Prefab/Buildings/", "buildings", "Building"),
        ("Prefab/Buildings/", "trigger", "Building"), ("Prefab/Pawn/", "modelid", "Pawn") };

    // the fight controllers a building's prefab doesn't hold (GetComponent answers null, as in Unity): a pawn's, a barrack's
    // (BuildingFactory adds it), a tower's but on a tower (buildings' type 2), a trap's and a totem's but on their own models
    static readonly string[] Lacks = { "AttackController", "MoveController", "SearchEnemyController", "BarrackController", "TowerController", "Pitfall", "Totem" };

    // animation events of a prefab's clips: prefab path, child holding the Animator, state, time (s), function
    static readonly (string path, string child, string state, float time, string function)[] ClipEvents =
        { ("Prefab/Buildings/Model/b201", "Head", "attack", 0.3f, "AnimaAttackHit") };

    // values a prefab's component holds: prefab path, class ("child/class": on a child), field, value (the tower's arrow crosses its
    // reach, 2800, in 0.4 s; the captain skill panel's book icons show the skills' cost item, captainskills' upcostitemtype, and
    // leave a tap to the panel's own tip; the trigger table's model, a trap's or a totem's, holds no building level-up flag)
    static readonly (string path, string type, string field, object value)[] Values = { ("Prefab/Bullets/Effect/arrow", "ArrowBulletController", "MoveSpeed", 7000),
        ("Prefab/Canvas/CaptainCanvas", "CaptianSkillPanel/StrengthenIcon1/ItemSlot", "ItemId", 100201), ("Prefab/Canvas/CaptainCanvas", "CaptianSkillPanel/StrengthenIcon2/ItemSlot", "ItemId", 100201),
        ("Prefab/Canvas/CaptainCanvas", "CaptianSkillPanel/StrengthenIcon1/ItemSlot", "AddMouseEvent", false),
        ("Prefab/Canvas/CaptainCanvas", "CaptianSkillPanel/StrengthenIcon2/ItemSlot", "AddMouseEvent", false),
        ("Prefab/Buildings/Model/trap", "Building", "LevelUpFlag", null), ("Prefab/Buildings/Model/totem", "Building", "LevelUpFlag", null) };

    // the same for prefabs loaded by a class not named as the prefab: prefab path, class, children
    static readonly (string path, string type, string[] children)[] HiddenOf =
    {
        ("Prefab/Canvas/BuildingUpgradesCanvas", "UIBuildingUpgradesList", new[] { "mainBaseBuildingUpgrade", "BuildingNamePanel", "BuildingUpgradesCanvas",
            "BuildingUpgradesPanel", "BuildingUpgradesLimitPanel" }),
        ("Prefab/Canvas/TechupgradeCanvas", "UITechupgradeCanvas", new[] { "mStrengthenPanel/mUplevelPanel", "mStrengthenPanel/mEvolutionPanel" }),
        ("Prefab/Common/MessageBoxResourcesCanvas", "UIGeneralTipsCanvasWithSources", new[] { "goImageSourceIcon" }),
        ("Prefab/Canvas/HeroCanvas", "HerosListBasePanel", new[] { "MHeroRebornPanel", "MComposePanel", "MComposePanel/MComposeSuccessPanel", "MHeroUpSkillPanel",
            "MHeroUpSkillPanel/MHeroUpSkillSuccessPanel", "HeroInformationTopPanel", "MHeroRepatriatePanel", "goUplevelPart", "goRebornPart", "goRepatriatePart", "goComposePart" }),
        ("Prefab/Canvas/CaptainCanvas", "CaptainInformationPanelLive", new[] { "mCaptianUpLevelSuccess", "CaptianSkillPanel/StrengthenTip" }),
        ("Prefab/Control/TriggerListItem", "PitfallTotemBuildingPanel", new[] { "BackGameObject" }),
    };

    // children a prefab names otherwise than the field of its class that holds them: prefab path, class, field, name
    static readonly (string path, string type, string field, string name)[] Names =
        { ("Prefab/Canvas/HeroCanvas", "HerosListBasePanel", "MHeroInformationTopPanel", "HeroInformationTopPanel") };

    // children of a prefab's class that the prefab holds inside another of its children ("": its root): prefab path, class, parent, children
    static readonly (string path, string type, string parent, string[] children)[] Inside =
        { ("Prefab/Canvas/BuildingScienceCanvas", "UIBuildingScience", "UpLevelLineContainer", new[] { "ImageUpLevelLineIconBg", "ImageUpLevelLineIcon",
            "SliderUpLevelLineUpLevel", "TextUpLevelLineLeftTime", "ButtonUpLevelLineSpeedUp" }),
          ("Prefab/Canvas/BuildingUpgradesCanvas", "UIBuildingUpgradesList", "BtRoot", new[] { "DefenseBuildingBtn", "FunctionBuildingBtn", "PitfallBuildingBtn",
            "TotemBuildingBtn", "ImageDefenseRedBg", "ImageFunctionRedBg", "ImagePitfallRedBg", "ImageTotemRedBg", "TextDefenseRedNum", "TextFunctionRedNum",
            "TextPitfallRedNum", "TextTotemRedNum" }),
          ("Prefab/Canvas/BuildingUpgradesCanvas", "UIBuildingUpgradesList", "ListContainerPanel", new[] { "ListContainer", "Scrollbar" }),
          ("Prefab/Canvas/BuildingUpgradesCanvas", "UIBuildingUpgradesList", "TrapTotemContainerPanel", new[] { "TrapTotemContainer", "EmptyImage", "EmptyText",
            "PitfallAndTotemLimitText" }),
          ("Prefab/Canvas/CaptainCanvas", "CaptainInformationPanelLive", "", new[] { "CaptianUpLevelPanel/mCaptianUpLevelSuccess" }),
          ("Prefab/Canvas/FriendCanvas", "FriendCanvas", "MoreContainer", new[] { "ButtonFightFriend", "ImageMoreBg", "ButtonDeleteFriend" }),
          ("Prefab/Canvas/WorldChatCanvas", "WorldChatCanvas", "MoreContainer", new[] { "ButtonCheckBase", "ButtonCheckFamily", "ButtonAddFriend" }),
          ("Prefab/Canvas/HeroCanvas", "HerosListBasePanel", "goHeroPart", new[] { "ImageUpLevelRedPoint", "ButtonUpLevel", "ButtonReborn", "ButtonRepatrite",
            "ButtonCompose", "ButtonGoPub" }),
          ("Prefab/Canvas/HeroCanvas", "HerosListBasePanel", "goUplevelPart", new[] { "ImageUplevelCostBg", "ImageUpLevelCostIcon", "TextUplevelCostNum",
            "ButtonGoBackUpLevel", "ButtonUplevelReduce", "ButtonUplevelAdd", "TextUseCount" }),
          ("Prefab/Canvas/HeroCanvas", "HerosListBasePanel", "goRebornPart", new[] { "ButtonRebornGoBack" }),
          ("Prefab/Canvas/HeroCanvas", "HerosListBasePanel", "goRepatriatePart", new[] { "ButtonSureRepatrite", "ButtonSureCancel", "TextRepatriatePartPmt" }),
          ("Prefab/Canvas/HeroCanvas", "HerosListBasePanel", "goComposePart", new[] { "ButtonComposeGoBack" }),
          ("Prefab/Canvas/ShopCanvas", "ShopCanvas", "mBuyPanel", BuyBox("", "mBuyFrontBg", "HaveResText")),
          ("Prefab/Control/PromotionView_6", "PromotionView_6", "mBuyPanel", BuyBox("")),
          ("Prefab/Canvas/FamilyCanvas", "FamilyCanvas", "MFamilyShopPanel/mBuyPanel", BuyBox("MFamilyShopPanel/")),
          ("Prefab/Canvas/SetCanvas", "SetCanvas", "LanguageSelectPanel", new[] { "SimplifiedChinese", "TraditionalChineseBtn", "EnglishBtn" }),
          ("Prefab/Control/TriggerListItem", "PitfallTotemBuildingPanel", "FrontGameObject", new[] { "GoBack", "BuildingIcon", "LevelNum", "BuildingName" }),
          ("Prefab/Control/TriggerListItem", "PitfallTotemBuildingPanel", "BackGameObject", new[] { "BackBuildingName", "BackBuildingLevel", "Backdescribe",
            "BackGoFront" }),
          ("Prefab/Canvas/CaptainCanvas", "CaptainInformationPanelLive", "CaptianSkillPanel/StrengthenTip", new[] { "CaptianSkillPanel/StrengthenTipText" }),
          ("Prefab/Control/RechargeCanvasItem", "RechargeCanvasItem", "goNomal", new[] { "txtName", "imgIcon", "txtDiamod" }),
          ("Prefab/Control/RechargeCanvasItem", "RechargeCanvasItem", "goMonBg", new[] { "txtMonName", "txtMonCardDesc" }),
          ("Prefab/Control/RechargeCanvasItem", "RechargeCanvasItem", "goMark", new[] { "txtMark" }),
          ("Prefab/Control/RechargeCanvasItem", "RechargeCanvasItem", "goBanner", new[] { "txtBannerDesc" }) };

    // Texts a prefab's child holds (a template's label): prefab path, child
    static readonly (string path, string child)[] Texts = { ("Prefab/Common/MessageBoxResourcesCanvas", "goImageSourceIcon/Num") };

    // the building upgrade panels' rows (attributes, costs): panel, its class, rows, then each array field and its child in a row
    static readonly (string path, string type, string field, string[] children)[] UpgradeRows =
        new[] { ("BuildingUpgradesPanel", "BuildingUpgrade", 6, 2), ("mainBaseBuildingUpgrade", "MainBaseBuildingUpgrade", 3, 2), ("BuildingUpgradesLimitPanel", "BuildingUpgradeLimit", 6, 0) }
        .SelectMany(p => (p.Item2 == "BuildingUpgradeLimit"
                ? new[] { ("Attribute", "Attr", ""), ("ArrtibuteName", "Attr", "/Name"), ("ArrtibuteValue", "Attr", "/Before"), ("AfterArrtibuteNum", "Attr", "/After"), ("ArrtibuteIcon", "Attr", "/Icon") }
                : new[] { ("AttriButeObj", "Attr", ""), ("BeforeAttriButeText", "Attr", "/Before"), ("AfterAttriButeText", "Attr", "/After"), ("AttriButeNameTeXT", "Attr", "/Name"),
                    ("AttriButeIcon", "Attr", "/Icon"), ("NeedResourse", "Res", ""), ("ResourseIcon", "Res", "/Icon"), ("ResourseNames", "Res", "/Name"), ("ResourseNum", "Res", "/Num"),
                    ("AddResourceButtons", "Res", "/Add") })
            .Select(f => ("Prefab/Canvas/BuildingUpgradesCanvas", p.Item1 + "/" + p.Item2, f.Item1, N(p.Item1 + "/" + f.Item2, f.Item2 == "Attr" ? p.Item3 : p.Item4, f.Item3))))
        .ToArray();

    // buttons whose prefab calls a method of the prefab's class on a click (a persistent onClick): prefab path, class, button, method, argument
    static readonly (string path, string type, string button, string method, bool arg)[] Clicks =
        { ("Prefab/Common/MessageBoxSelectAddIconCanvas", "MessageBoxSelectAddIconCanvas", "OkBtn", "OnSubmit", true),
          ("Prefab/Common/MessageBoxSelectAddIconCanvas", "MessageBoxSelectAddIconCanvas", "CancelBtn", "OnSubmit", false),
          ("Prefab/Common/MessageBoxResourcesCanvas", "UIGeneralTipsCanvasWithSources", "OkBtn", "OnSubmit", true),
          ("Prefab/Common/MessageBoxResourcesCanvas", "UIGeneralTipsCanvasWithSources", "CancelBtn", "OnSubmit", false) };

    /// <summary>
    /// Builds n child names by putting the index after an underscore and appending the path below
    /// it, so N("Reward", 4, "/Icon") gives "Reward_0/Icon" through "Reward_3/Icon". An n of 0
    /// gives an empty array, and a negative n makes Enumerable.Range throw.
    /// </summary>
    static string[] N(string name, int n, string below) => Enumerable.Range(0, n).Select(i => name + "_" + i + below).ToArray();

    // the parts of a shop's buy box (under `at`), and the box's own extra parts
    static string[] BuyBox(string at, params string[] more) => new[] { "ItemName", "mTotalText", "mItemBuyNumText", "mItemInfo", "mItemHaveNumText", "mItemImg",
        "mItemFreamImg", "mTotalCostTypeImg", "mBuyBtn", "mAddBtn", "mDelBtn", "mMaxBtn", "mCloseBuyBtn" }.Concat(more).Select(c => at + c).ToArray();

    /// <summary>
    /// The passes run in the order written, and that order matters (see the class comment). Every
    /// path, child and class name must exist. A Find that returns null, or a name the game's
    /// assembly does not hold, makes the pass throw, and no later pass runs.
    /// </summary>
    public static void Build(Assembly game)
    {
        // This pass runs before every other one, so tfGrid already has its RectTransform when
        // RankCanvas is first added to that prefab. That first add happens in the Arrays pass,
        // through the togs entry.
        foreach (var (path, child) in RectFields)
            Resources.Load<GameObject>(path).transform.Find(child).gameObject.AddComponent<RectTransform>();
        // Each listed class is added under its own name first. Because Get matches with
        // IsInstanceOfType, a later request for a base class finds this component instead of
        // adding the base. CaptainSkillImage gets two classes this way, and the second is added
        // only if the first is not an instance of it.
        foreach (var (path, type) in Roots)
            Get(Resources.Load<GameObject>(path), game.GetType(type));
        // UpgradeRows feeds this loop in the same shape as Arrays. For example,
        // ("BuildingUpgradesPanel", "BuildingUpgrade", 6, 2) yields, for field
        // BeforeAttriButeText, owner "BuildingUpgradesPanel/BuildingUpgrade" and children
        // "BuildingUpgradesPanel/Attr_0/Before" through "Attr_5/Before". For ResourseIcon it
        // yields just "Res_0/Icon" and "Res_1/Icon". The limit panel, whose resource count is 0,
        // gets only its five attribute fields.
        foreach (var (path, typeName, field, children) in Arrays.Concat(UpgradeRows))
        {
            var asset = Resources.Load<GameObject>(path);
            // A type name of the form "child/Class", such as "tasksLiveness/TasksLiveness", finds
            // or adds the class on that child rather than on the root.
            var owner = Owner(asset, typeName, game);
            // Both visibility flags are given, so private fields are filled as well as public
            // ones. A field name the class lacks gives null, and the next line throws.
            var f = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A field that is neither an array nor generic has no generic arguments, so indexing
            // them throws.
            var element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];   // an array or a List
            // The array is typed by the element type, so it can be stored straight into an array
            // field or handed to a List constructor.
            var items = Array.CreateInstance(element, children.Length);
            for (int i = 0; i < children.Length; i++)
            {
                // Children are looked up in the table's order, so index i of the field ends up
                // holding the object named by children[i].
                var child = asset.transform.Find(children[i]).gameObject;
                // A GameObject element stores the child itself. Otherwise the child's path is
                // first tried as a game class name. The family sub-panels such as
                // FamilyInfoPartPanel get their own class this way, while a path like
                // "BtnAchievement/RedPoint" names no class and falls back to the field's element
                // type. Get reuses a component already on the child instead of adding another.
                items.SetValue(element == typeof(GameObject) ? child : Get(child, game.GetType(children[i]) ?? element), i);
            }
            // For a List field, Activator picks the List constructor that takes an IEnumerable of
            // the element type, which the typed array satisfies. The List keeps the table's order.
            f.SetValue(owner, f.FieldType.IsArray ? items : Activator.CreateInstance(f.FieldType, items));
        }
        foreach (var (path, child) in Texts) Resources.Load<GameObject>(path).transform.Find(child).gameObject.GetComponent<UnityEngine.UI.Text>();
        // The renamed child must already be held in the class's field once Get returns. The field
        // must also be public, because GetField is called without binding flags. This pass runs
        // before HiddenOf, which then finds HeroCanvas's "HeroInformationTopPanel" under its new
        // name.
        foreach (var (path, type, field, name) in Names)
        {
            // Get here finds the HerosListBasePanel that earlier passes may already have added, or
            // adds it now.
            var owner = Get(Resources.Load<GameObject>(path), game.GetType(type));
            ((Component)owner.GetType().GetField(field).GetValue(owner)).gameObject.name = name;
        }
        // Moves listed children under a parent child, or up to the root when the parent is "".
        // HiddenOf and Scrollbars run afterwards and look up the moved objects at their new paths.
        // For example, "CaptianUpLevelPanel/mCaptianUpLevelSuccess" becomes the root child
        // "mCaptianUpLevelSuccess" that HiddenOf then hides.
        foreach (var (path, type, parent, children) in Inside)
        {
            var go = Resources.Load<GameObject>(path);
            // The class is added before the moves, so the children its fields are given already
            // sit at the root-level names the list uses.
            Get(go, game.GetType(type));
            // Passing false to SetParent keeps each child's local position, rotation and scale,
            // not its world placement. Children are moved one by one in list order, and each is
            // found by its current path before it moves.
            foreach (var child in children) go.transform.Find(child).SetParent(parent == "" ? go.transform : go.transform.Find(parent), false);
        }
        // The class to add comes from the table, not from the prefab's last path segment as in
        // Hidden, because these prefabs are loaded by a class of another name.
        foreach (var (path, type, children) in HiddenOf)
        {
            var canvas = Resources.Load<GameObject>(path);
            Get(canvas, game.GetType(type));
            // Deactivation happens on the prefab asset itself, so every later load or copy of it
            // starts with these children inactive.
            foreach (var child in children) canvas.transform.Find(child).gameObject.SetActive(false);
        }
        // This runs after Inside has moved "Scrollbar" under ListContainerPanel, which is why the
        // bar's path here includes that parent.
        foreach (var (path, owner, bar) in Scrollbars)
        {
            var go = Resources.Load<GameObject>(path);
            At(go, owner).GetComponent<UnityEngine.UI.ScrollRect>().horizontalScrollbar = go.transform.Find(bar).gameObject.GetComponent<UnityEngine.UI.Scrollbar>();
        }
        // For each table, the model column names a prefab under the folder. Each such prefab gets
        // a WorldObject set to the table's kind. Building kinds are also told which fight
        // controllers they do not hold.
        foreach (var (folder, table, kind) in Kinds)
        {
            // Tables are read from the data folder's English set as "<table>.csv.txt". The file
            // must exist, or ReadAllLines throws.
            var lines = System.IO.File.ReadAllLines(System.IO.Path.Combine(PlayerLoop.DataFolder, "Tables", "en", table + ".csv.txt"));
            // The second line of the file holds the column names. Lines are split on plain commas,
            // so a cell cannot hold a comma.
            string[] head = lines[1].Split(',');
            // A table without a "type" column leaves type at -1, which the TowerController test
            // below treats as "not a tower". A missing "model" column also gives -1, and indexing
            // cells with it throws.
            int column = Array.IndexOf(head, "model"), type = Array.IndexOf(head, "type");
            // The first three lines (the column names among them) are skipped, and blank lines are
            // dropped before splitting.
            foreach (var cells in lines.Skip(3).Where(l => l.Length > 0).Select(l => l.Split(',')))
            {
                // A model named by several rows is loaded again each time. Get then returns the
                // WorldObject already on it.
                var wo = Get(Resources.Load<GameObject>(folder + cells[column]), game.GetType("WorldObject"));
                // Enum.Parse matches the kind name exactly against the game's WorldObjectType
                // names. "Building" and "Pawn" must both be members.
                wo.GetType().GetField("WOType").SetValue(wo, Enum.Parse(game.GetType("WorldObjectType"), kind));
                // holds is "" for the buildings and modelid tables, and no entry in Lacks is "",
                // so nothing is dropped on that ground for them.
                string holds = table != "trigger" ? "" : cells[0].StartsWith("1") ? "Pitfall" : "Totem";   // trigger ids: 1… traps, 2… totems
                // As a worked case, a buildings row whose type cell is "2" passes
                // AttackController, MoveController, SearchEnemyController, BarrackController,
                // Pitfall and Totem, leaving TowerController out. A trigger row whose first cell
                // starts with "1" leaves Pitfall out instead. Pawns get no such list.
                if (kind == "Building")
                    PlayerLoop.Lacks(wo.gameObject, Lacks.Where(t => t != holds && (t != "TowerController" || type < 0 || cells[type] != "2")).Select(game.GetType).ToArray());
            }
        }
        // The Animator on the named child is found or added. Its events are then replaced by a new
        // dictionary holding just this one state, so a second entry for the same child would
        // overwrite the first rather than add to it.
        foreach (var (path, child, state, time, function) in ClipEvents)
            ((Animator)Get(Resources.Load<GameObject>(path).transform.Find(child).gameObject, typeof(Animator))).events =
                new System.Collections.Generic.Dictionary<string, (float, string)> { [state] = (time, function) };
        // The class part may name a child, as in "CaptianSkillPanel/StrengthenIcon1/ItemSlot".
        // There the ItemSlot on StrengthenIcon1 gets ItemId and AddMouseEvent set.
        foreach (var (path, type, field, value) in Values)
        {
            var c = Owner(Resources.Load<GameObject>(path), type, game);
            // GetField without binding flags finds only public fields. The boxed value must suit
            // the field's type for SetValue to accept it.
            var f = c.GetType().GetField(field);
            // A null value first destroys whatever object the field holds, then clears the field
            // below. For trap and totem, LevelUpFlag goes from holding an object to null.
            if (value == null) UnityEngine.Object.DestroyImmediate((UnityEngine.Object)f.GetValue(c));   // a part the prefab doesn't hold: nor its blank child
            f.SetValue(c, value);
        }
        // Unlike RectFields, these RectTransforms are added after every pass that adds the
        // prefab's classes.
        foreach (var (path, child) in Rects)
            Resources.Load<GameObject>(path).transform.Find(child).gameObject.AddComponent<RectTransform>();
        foreach (var path in RectRoots) Resources.Load<GameObject>(path).AddComponent<RectTransform>();
        // The ScrollRect sits on the class's child, and its vertical bar must be that ScrollRect's
        // own child named "Scrollbar".
        foreach (var (path, type, child) in VScrollbars)
        {
            // RankCanvas was already added in the Arrays pass, so Get returns that component here.
            var rect = Get(Resources.Load<GameObject>(path), game.GetType(type)).transform.Find(child).GetComponent<UnityEngine.UI.ScrollRect>();
            rect.verticalScrollbar = rect.transform.Find("Scrollbar").GetComponent<UnityEngine.UI.Scrollbar>();
        }
        // Each listed button gets a PersistentClick that, when pressed, calls the named method
        // with the fixed argument. For example, OkBtn calls OnSubmit(true) and CancelBtn calls
        // OnSubmit(false).
        foreach (var (path, type, button, method, arg) in Clicks)
        {
            var go = Resources.Load<GameObject>(path);
            // The class is added to the prefab's root, so PersistentClick's walk up from the
            // button reaches it.
            Get(go, game.GetType(type));
            var call = go.transform.Find(button).gameObject.AddComponent<PersistentClick>();
            (call.type, call.method, call.arg) = (type, method, arg);
        }
        // These prefabs are named after their own class, so the class is the path's last segment.
        // "Prefab/Control/PromotionView_6" gives PromotionView_6, which the Roots pass already
        // added.
        foreach (var (path, children) in Hidden)
        {
            var canvas = Resources.Load<GameObject>(path);
            Get(canvas, game.GetType(path.Substring(path.LastIndexOf('/') + 1)));
            // Children are hidden in list order. In Unity, Transform.Find also finds inactive
            // children, so a parent hidden earlier in a list does not stop a child below it from
            // being found and hidden later.
            foreach (var child in children) canvas.transform.Find(child).gameObject.SetActive(false);
        }
        // AddComponent is used without first checking for an existing Button on the child.
        foreach (var (path, child) in Buttons) Resources.Load<GameObject>(path).transform.Find(child).gameObject.AddComponent<UnityEngine.UI.Button>();
        // This is the last pass, so the listed objects are marked as holding no Button only after
        // every pass that adds components has run.
        foreach (var (path, child) in NoButtons)
            PlayerLoop.Lacks(At(Resources.Load<GameObject>(path), child), new[] { typeof(UnityEngine.UI.Button) });
    }

    /// <summary>
    /// This is used by the Scrollbars and NoButtons passes. A child path that is not found makes it
    /// throw.
    /// </summary>
    static GameObject At(GameObject go, string child) => child == "" ? go : go.transform.Find(child).gameObject;   // "": the root

    // a prefab's component named "Class" (on its root) or "child/Class" (on that child)
    static Component Owner(GameObject asset, string typeName, Assembly game)
    {
        // The last segment is the class and any segments before it are the child path.
        // "CaptianSkillPanel/StrengthenIcon1/ItemSlot" gives child
        // "CaptianSkillPanel/StrengthenIcon1" and class ItemSlot, while "Building" means the root.
        var at = typeName.Split('/');
        // game.GetType needs the class's full name, so each class named here sits in no namespace.
        return Get(at.Length > 1 ? asset.transform.Find(string.Join("/", at[..^1])).gameObject : asset, game.GetType(at[^1]));
    }

    /// <summary>
    /// Returns the first component that is an instance of the type, including any subclass, and
    /// only adds one when none matches. Calling it twice for one type never stacks two. A null
    /// type, from a name the game lacks, makes this throw.
    /// </summary>
    static Component Get(GameObject go, Type type) => go.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType) ?? go.AddComponent(type);
}

// A persistent onClick of a prefab's button: calls the method of the named class on the button or above it.
public class PersistentClick : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
{
    /// <summary>
    /// type is compared against each MonoBehaviour's Type.Name, not its full name. method must name
    /// a public method taking one argument that accepts a bool.
    /// </summary>
    public string type, method;
    /// <summary>
    /// arg is the single value passed to the method on each click.
    /// </summary>
    public bool arg;

    /// <summary>
    /// The walk starts at the button and climbs to the root. On each object it looks for a
    /// MonoBehaviour whose class name equals type, so the nearest match wins. If no match is found,
    /// the click does nothing.
    /// </summary>
    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData e)
    {
        for (var t = transform; t != null; t = t.parent)
            foreach (var c in t.gameObject.GetComponents<MonoBehaviour>().Where(c => c.GetType().Name == type))
            {
                // GetMethod finds only public methods. A name the class lacks returns null, so the
                // Invoke call throws. An overloaded name makes GetMethod throw.
                c.GetType().GetMethod(method).Invoke(c, new object[] { arg });
                // Returning here leaves both loops, so the method runs once per click even if
                // several objects above also hold the class.
                return;
            }
    }
}
