/*
 * Log levels ordered by value, from NONE at 0 up to ALL at 5.
 */
namespace Common.Base
{
    public enum LogLevel
    {
        NONE = 0,
        DEBUG = 1,
        WARNING = 2,
        ERROR = 3,
        EXCEPT = 4,
        ALL = 5,
    }
}
