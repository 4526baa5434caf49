// The host's part of Unity: what the game's prefabs hold beyond what the stand-in makes up on its own (blank children
// for a component's fields): the arrays of a prefab's sub-panels, one child each, of the game's own classes.
// A sub-panel whose class is not in the game's code is a plain UIPanel.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Prefabs
{
    // prefab path, component type, array field, the children (name = the game's class) in the array's order
    static readonly (string path, string type, string field, string[] children)[] Arrays =
    {
        ("Prefab/Canvas/FamilyCanvas", "FamilyCanvas", "sonUiPanels", new[] { "FamilyInfoPartPanel", "FamilyMemberPartPanel",
            "FamilyScienceResearchPartPanel", "FamilySearchPartPanel", "FamilySearchResultPartPanel", "FamilyCreateFamilyPartPanel",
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
        ("Prefab/Control/PromotionItem", "PromotionItem", "mFreams", N("Reward", 5, "")),
        ("Prefab/Control/PromotionItem", "PromotionItem", "mIcons", N("Reward", 5, "/Icon")),
        ("Prefab/Control/PromotionItem", "PromotionItem", "mNums", N("Reward", 5, "/Num")),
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
    };

    // UI children that are RectTransforms in the prefab (the game casts their transform): prefab path, child
    static readonly (string path, string child)[] Rects = { ("Prefab/Canvas/TasksCanvas", "tasksLiveness") };

    // prefabs whose root holds a game class the code loads them by a base class of: prefab path, class
    static readonly (string path, string type)[] Roots = { ("Prefab/Control/PromotionView_1", "PromotionView_1"), ("Prefab/Control/PromotionView_9", "PromotionView_9"),
        ("Prefab/Control/PromotionView_2", "PromotionView_2") };

    // children a prefab holds inactive (sub-views its code shows when asked): prefab path, children
    static readonly (string path, string[] children)[] Hidden =
    {
        ("Prefab/Canvas/ActivityCanvas", new[] { "expeditionView", "kingdefenceView", "adventureView", "combatOverView", "activityHelpView" }),
        ("Prefab/Canvas/WarehouseCanvas", new[] { "mDebrisComposePanel", "mUISailingItemsPanel", "MWareHouseUseItemPanel" }),
    };

    static string[] N(string name, int n, string below) => Enumerable.Range(0, n).Select(i => name + "_" + i + below).ToArray();

    public static void Build(Assembly game)
    {
        foreach (var (path, type) in Roots)
            Get(Resources.Load<GameObject>(path), game.GetType(type));
        foreach (var (path, typeName, field, children) in Arrays)
        {
            var asset = Resources.Load<GameObject>(path);
            var at = typeName.Split('/');   // "child/Type": the array's owner is a child of the prefab
            var owner = Get(at.Length > 1 ? asset.transform.Find(string.Join("/", at[..^1])).gameObject : asset, game.GetType(at[^1]));
            var f = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var element = f.FieldType.GetElementType();
            var items = Array.CreateInstance(element, children.Length);
            for (int i = 0; i < children.Length; i++)
            {
                var child = asset.transform.Find(children[i]).gameObject;
                items.SetValue(element == typeof(GameObject) ? child : Get(child, game.GetType(children[i]) ?? element), i);
            }
            f.SetValue(owner, items);
        }
        foreach (var (path, child) in Rects)
            Resources.Load<GameObject>(path).transform.Find(child).gameObject.AddComponent<RectTransform>();
        foreach (var (path, children) in Hidden)
        {
            var canvas = Resources.Load<GameObject>(path);
            Get(canvas, game.GetType(path.Substring(path.LastIndexOf('/') + 1)));
            foreach (var child in children) canvas.transform.Find(child).gameObject.SetActive(false);
        }
    }

    static Component Get(GameObject go, Type type) => go.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType) ?? go.AddComponent(type);
}
