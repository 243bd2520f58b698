// Stand-in for UnityEngine.Time: the loop's clock. Every value comes from EngineLoop's fixed step
// (EngineLoop.Step seconds a frame), never from the wall clock; timeScale scales time and deltaTime.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)EngineLoop.ScaledTime; } }
        public static float deltaTime { get { return EngineLoop.DeltaTime; } }
        public static float unscaledDeltaTime { get { return EngineLoop.UnscaledDeltaTime; } }
        public static float realtimeSinceStartup { get { return (float)EngineLoop.UnscaledTime; } }
        public static int frameCount { get { return EngineLoop.FrameCount; } }

        /// <summary>
        /// Takes effect from the next frame.
        /// </summary>
        public static float timeScale
        {
            get { return EngineLoop.TimeScale; }
            set { EngineLoop.TimeScale = value; }
        }
    }
}
