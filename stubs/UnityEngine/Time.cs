// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls.
namespace UnityEngine
{
    // A fixed step a frame, so that runs repeat exactly.
    public static class Time
    {
        internal const float Step = 0.05f;
        static double time_, realTime;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => Step * timeScale;
        public static float time => (float)time_;
        public static float realtimeSinceStartup => (float)realTime;
        internal static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            time_ += deltaTime;
            realTime += Step;
        }
    }
}
