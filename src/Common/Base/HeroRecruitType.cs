namespace Common.Base
{
    /// <summary>The heroes table "recruitclass".</summary>
    public enum HeroRecruitType
    {
        BEST,
    }
}
