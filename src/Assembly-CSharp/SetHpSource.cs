/// <summary>
/// Three values with implicit numbers: NONE 0, IMPACT 1, UNIMPACT 2.
/// </summary>
public enum SetHpSource
{
    NONE,
    IMPACT, UNIMPACT
};
