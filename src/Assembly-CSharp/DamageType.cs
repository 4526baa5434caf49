public enum DamageType
{
	/// <summary>
    /// 物理伤害
    /// </summary>
    Physical = 1,
	/// <summary>
    /// 魔法伤害
    /// </summary>
    Magic = 2,
    /// <summary>
    /// Upper-case aliases equal Physical 1 or Magic 2; the default 0 matches neither.
    /// </summary>
    PHYSICAL = Physical, PHYSIC_DAMAGE = Physical, MAGICAL = Magic, MAGIC_DAMAGE = Magic
}
