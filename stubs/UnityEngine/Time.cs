// Stand-in for the Unity engine's Time: follows the clock of Engine.Step; inside FixedUpdate, time and
// deltaTime are the fixed step's, as in the engine.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)(Engine.inFixedUpdate ? Engine.fixedTime : Engine.time); } }
        public static float deltaTime { get { return Engine.inFixedUpdate ? fixedDeltaTime : Engine.deltaTime; } }
        public static float fixedTime { get { return (float)Engine.fixedTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get { return (float)Engine.time; } }
        public static int frameCount { get { return Engine.frameCount; } }
    }
}
