using UnityEngine.UI;

/// <summary>The scrolling background of the resource-dig list: its buttons scroll it to their own height.</summary>
public class BackgroundScrollRect : ScrollRect
{
    public void SetScrollbarValue(float value)
    {
        verticalScrollbar.value = value;
    }
}
