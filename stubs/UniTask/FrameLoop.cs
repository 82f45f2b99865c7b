// Stand-in for UniTask's PlayerLoop hook (Cysharp.Threading.Tasks): steps pending work once per frame
// on EngineLoop.OnUpdate, so delays count frame time and continuations run on the frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    internal static class FrameLoop
    {
        static readonly List<Func<bool>> steps = new List<Func<bool>>();
        static bool hooked;

        /// <summary>Adds a step run each frame until it returns true.</summary>
        internal static void Add(Func<bool> step)
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.OnUpdate += Run;
            }
            steps.Add(step);
        }

        static void Run()
        {
            Func<bool>[] current = steps.ToArray();
            steps.Clear();
            foreach (Func<bool> step in current)
            {
                bool finished;
                try { finished = step(); }
                catch (Exception e) { Debug.LogException(e); finished = true; }
                if (!finished) steps.Add(step);
            }
        }
    }
}
