/*
 * Serializable health, hit-area, scale and death-sound settings for a unit that can be attacked.
 */
using UnityEngine;
using System;

[Serializable]
public class AttackableData
{
    public int hp;
    public float attackableRange;
    public float heightOffset;
	public int HealthHeight = 0;
	public int hitYOffset;
	public float scale = 1f;
	public string deathAudio = string.Empty;
}
