/*
 * Serializable pair of movement and rotation speeds for a unit.
 */
using UnityEngine;
using System;

[Serializable]
public class MoveAIData
{
    public float MoveSpeed;
    public float RotateSpeed;
}
