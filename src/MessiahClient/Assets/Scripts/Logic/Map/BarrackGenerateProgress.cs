/*
 * Reads the barrack's percentage as a fraction: 0.456 goes to the slider as is and to the text as
 * 45%, since the int cast truncates.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 兵营头顶的出兵进度条
/// </summary>
public class BarrackGenerateProgress : MonoBehaviour
{
    public Slider ProgressSlider;
    public Text ProgressText;

    public void SetPanelInfo(BarrackController barrack)
    {
        SetProgress(barrack.GetCurrentGeneratePercentage(), ((int)(100 * barrack.GetCurrentGeneratePercentage())).ToString() + "%");
    }

    public void SetProgress(float progress, string text)
    {
        ProgressSlider.value = progress;
        ProgressText.text = text;
    }
}
