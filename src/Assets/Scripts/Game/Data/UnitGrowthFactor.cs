/*
 * Two serializable sets of growth factors with identical fields, one for heroes and one for
 * soldiers, covering attack, defence, life and damage.
 */
using System;

[Serializable]
public class HeroGrowthFactor
{
    public float attackfactor;
    public float defencefactor;
    public float lifefactor;
	public float PhysicalDamageFactor;
	public float MagicDamageFactor;
}

[Serializable]
public class SoldierGrowthFactor
{
    public float attackfactor;
    public float defencefactor;
    public float lifefactor;
	public float PhysicalDamageFactor;
	public float MagicDamageFactor;
}
