// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls.
using System;

namespace UnityEngine
{
    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    // The player's log: stderr, so that the host's stdout holds only what the player asked for.
    public static class Debug
    {
        sealed class Logger : ILogger { public bool logEnabled { get; set; } = true; }

        public static ILogger logger { get; } = new Logger();

        static void Write(string level, object message)
        {
            if (logger.logEnabled) Console.Error.WriteLine(level + message);
        }

        public static void Log(object message) => Write("", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Exception: ", exception);
    }
}
