/*
 * Shows only the effect object whose index equals the given state's number and hides the rest;
 * none (-1) hides them all.
 */
using UnityEngine;

/// <summary>
/// 按动画状态显示对应特效：StateEffects 以 AnimationState 数值为下标
/// </summary>
public class AnimationEffectController : MonoBehaviour
{
    public GameObject[] StateEffects = new GameObject[0];

    public void PlayEffect(AnimationState state)
    {
        for (int i = 0; i < StateEffects.Length; i++)
        {
            if (StateEffects[i] != null)
            {
                StateEffects[i].SetActive(false);
                StateEffects[i].SetActive(i == (int)state);
            }
        }
    }
}
