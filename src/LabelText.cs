using UnityEngine.UI;

/// <summary>A label of the game's screens (a Text).</summary>
public class LabelText : Text
{
}
