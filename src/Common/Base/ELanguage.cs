/*
 * Languages. NONE is 0, so an unset value means no language.
 */
namespace Common.Base
{
    public enum ELanguage
    {
        NONE,
        CHINESE,
        CHINESE_TW,
        ENGLISH,
    }
}
