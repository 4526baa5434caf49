/// <summary>
/// 用于实现 ISkillBaseData ， 实际上就是技能的各项基础属性
/// </summary>
public interface SkillBaseData {

    ///启用
    bool Enable { get; set; }
    /// <summary>
    /// 冷却
    /// </summary>
    int CD { get; set; }
    /// <summary>
    /// 技能编号
    /// </summary>
    int Id { get; set; }
    /// <summary>
    /// 技能图片
    /// </summary>
    string Icon { get; set; }
    /// <summary>
    /// 技能名称
    /// </summary>
    string Name { get; set; }
    /// <summary>
    /// 技能描述
    /// </summary>
    string SkillDescribe { get; }
    /// <summary>
    /// 技能的等级
    /// </summary>
    int SkillLevel { get; }
    /// <summary>
    /// 技能的品质
    /// </summary>
    int SkillQuality { get; }
}
