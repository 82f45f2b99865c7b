// Stand-in for DOTween's Tween (DG.Tweening): a running tween driven by the engine's frame loop.
// It interpolates its target each frame, reaches its end value after its duration, then runs OnComplete.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal Object target;
        internal float duration;
        internal float elapsed;
        internal TweenCallback onComplete;

        /// <summary>Jumps to the end value and runs OnComplete.</summary>
        public void Complete()
        {
            if (!TweenRunner.Remove(this)) return;
            Apply(1f);
            onComplete?.Invoke();
        }

        /// <summary>Advances by dt; true when finished.</summary>
        internal bool Step(float dt)
        {
            elapsed += dt;
            float t = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
            Apply(t);
            return t >= 1f;
        }

        /// <summary>Sets the target to the value at normalized time t (0..1).</summary>
        internal abstract void Apply(float t);
    }

    public abstract class Tweener : Tween { }

    /// <summary>A tween of one value read and written through a getter and a setter.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly T endValue;
        T startValue;
        bool started;

        internal ValueTweener(Object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            TweenRunner.Add(this);
        }

        internal override void Apply(float t)
        {
            if (!started)
            {
                // The start value is read when the tween first runs, as DOTween does.
                startValue = getter();
                started = true;
            }
            // Default ease: OutQuad.
            setter(t >= 1f ? endValue : lerp(startValue, endValue, t * (2f - t)));
        }
    }
}
