/*
 * Serializable description of one army: its id, side, start position, patrol path, a hero, a
 * soldier array, and an enable flag read through isEnalbe and changed by SetEnable.
 */
using System;
using UnityEngine;

[Serializable]
public class ArmyData
{
	public int id;
	public Vector3 startPos;
	public Vector3[] patrolPath;
	public bool isHavePlaced;
	public bool isCommander;
	public ArmySide mSide;

    public SoldierData[] soldiers = new SoldierData[0];
    public HeroData hero = new HeroData();
	
	public float cd = 10000f;
	bool enable = true;

	public bool isEnalbe()
	{
		return enable;
	}

	internal void SetEnable(bool p)
	{
		enable = p;
	}
}
