/*
 * Holds one impact row from the impacts table together with the level it applies at. InitById must
 * run first. It fills the public type, frequency and end type, and the private parameter,
 * coefficient, duration and asset names that the getters return.
 */
using Common.Base;

/// <summary>
/// 持续影响数据（impacts 表）：属性加减、特效、换动画、换材质、暂停等
/// 数值 = parameter1 + valuecoffi * 等级；持续时间 time(毫秒)；frequency(毫秒) 大于0时周期生效
/// </summary>
public class ImpactData
{
    public int id;
    public int level;
    public ImpactType type;
    public int frequency;
    public EndType endType;
    public bool IsPassiveImpact;      // 天赋等被动影响，整场战斗有效

    private float mParameter;
    private float mValueCoefficient;
    private int mDuration;
    private string mEffectName;
    private string mAnimationName;
    private string mMaterialName;

    public void InitById(int impactId, int impactLevel)
    {
        TableInfo table = Singleton<TableDataManager>.GetInstance().impactsTable;
        id = impactId;
        level = impactLevel;
        // statelogic is cast straight to ImpactType, so the table numbers must match that enum.
        type = (ImpactType)table.GetInt(impactId, "statelogic");
        mParameter = table.GetFloat(impactId, "parameter1");
        mValueCoefficient = table.GetFloat(impactId, "valuecoffi");
        mDuration = table.GetInt(impactId, "time");
        frequency = table.GetInt(impactId, "frequency");
        endType = (EndType)table.GetInt(impactId, "endtype");
        mEffectName = table.GetString(impactId, "effect");
        mAnimationName = table.GetString(impactId, "animation");
        mMaterialName = table.GetString(impactId, "material");
    }

    public float GetOpValue()
    {
        // The value grows linearly with level: parameter1 10, valuecoffi 2 and level 3 give 16.
        return mParameter + mValueCoefficient * level;
    }

    /// <summary>
    /// 持续时间（毫秒）；被动影响和表中为负的不会结束
    /// </summary>
    public int GetDuration()
    {
        // int.MaxValue marks an impact that never ends; a duration of 0 stays 0.
        return IsPassiveImpact || mDuration < 0 ? int.MaxValue : mDuration;
    }

    public string GetAddEffectName()
    {
        return mEffectName;
    }

    public string GetChangeAnimationName()
    {
        return mAnimationName;
    }

    public string GetChangeMaterialName()
    {
        return mMaterialName;
    }
}
