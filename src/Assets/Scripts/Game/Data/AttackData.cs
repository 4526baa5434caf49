/*
 * Serializable attack settings for a unit, with bullet settings kept in BulletInfo. String fields
 * default to empty and MinAttackInterval defaults to -1.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class BulletInfo
{
	public int bulletSpeed;
	public string bulletModel = string.Empty;
	public string hitAudio = string.Empty;
}

[Serializable]
public class AttackData
{
    public int arange;
    public int ainterval;
    public bool bIsRemote;
    public bool bIsAir;
    public bool bCanAttackAir;
	public int AttackPriorRange;  //单位优先攻击范围
    public int MinAttackInterval = -1;
	public string attackAudio = string.Empty;
	public BulletInfo bulletInfo = new BulletInfo();
	public List<int> AttackPriors = new List<int>();  //引导攻击优先级
}
