/*
 * Pairs an effect GameObject with the float time held in EffectBeginTime.
 */
using UnityEngine;

public struct FloorEffect
{
    public float EffectBeginTime;
    public GameObject Effect;
}
