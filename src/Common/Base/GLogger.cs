/*
 * Static logging over Unity's Debug class. Log and leveled information print only while
 * EnableDebug is true, while error-level messages and LogError always print as errors. A format
 * string is applied only when arguments are given.
 */
using System;
using UnityEngine;

namespace Common.Base
{
    /// <summary>The game's log: information only while EnableDebug is on, errors always; each line tagged.</summary>
    public static class GLogger
    {
        public static bool EnableDebug;

        public static void StartGLogger()
        {
            Log("GLogger start {0}", DateTime.Now);
        }

        public static void Log(string format, params object[] args)
        {
            if (EnableDebug)
            {
                // Without arguments the format is printed as it is, so braces in a plain message
                // need no escaping.
                Debug.Log(args.Length > 0 ? string.Format(format, args) : format);
            }
        }

        public static void LogInformation(LogLevel level, string tag, string msg)
        {
            LogInformation((int)level, tag, msg);
        }

        public static void LogInformation(int level, string tag, string msg)
        {
            // Levels from ERROR upward go to the error log, except ALL, which is treated as plain
            // information.
            if (level >= (int)LogLevel.ERROR && level != (int)LogLevel.ALL)
            {
                LogErrInfo(tag, msg);
            }
            else if (EnableDebug)
            {
                Debug.Log("[" + tag + "] " + msg);
            }
        }

        public static void LogError(string format, params object[] args)
        {
            Debug.LogError(args.Length > 0 ? string.Format(format, args) : format);
        }

        public static void LogErrInfo(string tag, object msg)
        {
            Debug.LogError("[" + tag + "] " + msg);
        }
    }
}
