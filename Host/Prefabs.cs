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
    };

    public static void Build(Assembly game)
    {
        foreach (var (path, typeName, field, children) in Arrays)
        {
            var asset = Resources.Load<GameObject>(path);
            var owner = Get(asset, game.GetType(typeName));
            var f = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var element = f.FieldType.GetElementType();
            var items = Array.CreateInstance(element, children.Length);
            for (int i = 0; i < children.Length; i++)
            {
                var child = asset.transform.Find(children[i]).gameObject;
                items.SetValue(Get(child, game.GetType(children[i]) ?? element), i);
            }
            f.SetValue(owner, items);
        }
    }

    static Component Get(GameObject go, Type type) => go.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType) ?? go.AddComponent(type);
}
