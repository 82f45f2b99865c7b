// Stand-in for Unity's player loop: the one static entry that runs a frame.
using System;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>Runs after the MonoBehaviour Update/LateUpdate of each frame: tweens, UniTask continuations.</summary>
        public static event Action OnUpdate;

        public static int FrameCount;

        public static void RunFrame(float deltaTime)
        {
            Time.Advance(deltaTime);
            FrameCount++;
            Scheduler.RunFrame();
            OnUpdate?.Invoke();
        }
    }
}
