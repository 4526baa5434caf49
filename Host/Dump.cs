// What the screen shows: the active objects under a root, one a line, indented by depth, with what their
// Text, InputField, Toggle, Slider, Scrollbar and Image show.
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Renders a hierarchy as indented text. Tree starts Write at depth 0, and Write recurses through
/// children, so objects come out in depth-first order with each parent before its children.
/// </summary>
public static class Dump
{
    public static string Tree(GameObject root)
    {
        var sb = new StringBuilder();
        Write(sb, root, 0);
        return sb.ToString();
    }

    static void Write(StringBuilder sb, GameObject go, int depth)
    {
        // activeInHierarchy already takes every ancestor into account, so an inactive object ends
        // the descent here. None of its children appear either, even those whose own active flag
        // is set.
        if (go == null || !go.activeInHierarchy) return;
        // Indentation is two spaces per level, so a grandchild of the root starts with four
        // spaces.
        sb.Append(' ', depth * 2).Append(go.name);
        // Labels follow the order of GetComponents. A disabled component of these types adds
        // nothing, and other component types match no case.
        foreach (var c in go.GetComponents<Component>())
        {
            switch (c)
            {
                case Text t when t.enabled: sb.Append(" [text \"").Append(Escape(t.text)).Append("\"]"); break;
                case InputField f when f.enabled: sb.Append(" [input \"").Append(Escape(f.text)).Append("\"]"); break;
                case Toggle g when g.enabled: sb.Append(g.isOn ? " [on]" : " [off]"); break;
                // The invariant culture and at most three decimals give the same text in every
                // locale: 0.5 shows as 0.5, 1.23456 as 1.235 and 2 as 2.
                case Slider s when s.enabled: sb.Append(" [value ").Append(s.value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture)).Append(']'); break;
                case Scrollbar b when b.enabled: sb.Append(" [value ").Append(b.value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture)).Append(']'); break;
                case Image i when i.enabled: sb.Append(" [image ").Append(i.overrideSprite != null ? i.overrideSprite.name : "-").Append(']'); break;
            }
        }
        sb.Append('\n');
        foreach (Transform child in go.transform) Write(sb, child.gameObject, depth + 1);
    }

    /// <summary>
    /// Backslashes are doubled first, so the backslashes added later for line breaks and quotes are
    /// not doubled again. A label with a line break therefore stays on one output line.
    /// </summary>
    static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\"", "\\\"");
}
