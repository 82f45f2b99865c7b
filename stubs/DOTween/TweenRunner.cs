// Stand-in for DOTween's update loop: steps every active tween once per frame on EngineLoop.OnUpdate.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenRunner
    {
        static readonly List<Tween> active = new List<Tween>();
        static bool hooked;

        internal static void Add(Tween tween)
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.OnUpdate += Update;
            }
            active.Add(tween);
        }

        internal static bool Remove(Tween tween) { return active.Remove(tween); }

        static void Update()
        {
            foreach (Tween tween in active.ToArray())
            {
                if (!active.Contains(tween)) continue;
                // A tween whose target was destroyed is killed, as DOTween's safe mode does.
                if (tween.target == null)
                {
                    active.Remove(tween);
                    continue;
                }
                try
                {
                    if (!tween.Step(Time.deltaTime)) continue;
                    active.Remove(tween);
                    tween.onComplete?.Invoke();
                }
                catch (System.Exception e)
                {
                    active.Remove(tween);
                    Debug.LogException(e);
                }
            }
        }
    }
}
