/*
 * Captain skill data that adds a skill type, move speed, effect duration and animation name to
 * SkillNormalData; InitById fetches the captainSkills table but assigns nothing from it.
 */
using UnityEngine;
using Common.Base;

public class SkillCaptainData :SkillNormalData
{
    public CaptainSkillType SkillType;

    public float MoveSpeedWhenSkill;
    public int SkillEffectDuration;

    public string SkillAnimation = string.Empty;

    #region 指定技能

    /// <summary>
    /// 通过ID指定技能
    /// </summary>
    /// <param name="selectedId">Selected identifier.</param>
    /// <param name="dataId">Data identifier.</param>
    public void InitById(int selectedId, int dataId)
    {
        TableInfo table = TableDataManager.GetInstance().captainSkills;
        if (table != null)
        {
        }
    }
    #endregion
}
