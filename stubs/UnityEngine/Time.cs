// Stand-in for the Unity engine: every frame is one step of FrameStep seconds (the host may set it), times timeScale; 0 pauses.
namespace UnityEngine
{
    public static class Time
    {
        public static float FrameStep = 0.02f;
        public static float timeScale = 1;

        /// <summary>
        /// Fixed here; Unity measures the real frame time.
        /// </summary>
        public static float deltaTime
        {
            get { return FrameStep * timeScale; }
        }
    }
}
