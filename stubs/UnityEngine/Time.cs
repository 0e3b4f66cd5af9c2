// Part of the stand-in for the Unity engine: simulated time, advanced by EngineLoop by a fixed step per frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        internal static double s_UnscaledTime;
        internal static double s_FixedTime;
        internal static int s_FrameCount;
        internal static bool s_InFixedUpdate;
        static float s_TimeScale = 1f;
        static float s_FixedDeltaTime = 0.02f;

        // Inside FixedUpdate it is fixedDeltaTime, as in Unity.
        public static float deltaTime
        {
            get { return s_InFixedUpdate ? s_FixedDeltaTime : EngineLoop.FrameTime * s_TimeScale; }
        }

        public static float time { get { return s_InFixedUpdate ? (float)s_FixedTime : (float)s_Time; } }
        public static int frameCount { get { return s_FrameCount; } }

        // 0 pauses: deltaTime is 0 and WaitForSeconds, Invoke and FixedUpdate wait.
        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value; }
        }

        internal static void Reset()
        {
            s_Time = 0;
            s_UnscaledTime = 0;
            s_FixedTime = 0;
            s_FrameCount = 0;
            s_InFixedUpdate = false;
            s_TimeScale = 1f;
            s_FixedDeltaTime = 0.02f;
        }
    }
}
