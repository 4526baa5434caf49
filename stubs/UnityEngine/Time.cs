// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls.
namespace UnityEngine
{
    // A fixed step a frame, so that runs repeat exactly; the real time since the start is the clock's, as in Unity
    // (the server's clock goes on with it).
    public static class Time
    {
        internal const float Step = 0.05f;
        static double time_;
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => Step * timeScale;
        public static float time => (float)time_;
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
        internal static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            time_ += deltaTime;
        }
    }
}
