// Stand-in for DOTween's shortcut extensions (DG.Tweening): the DO* methods src calls, and OnComplete.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new ValueTweener<float>(target,
                () => target.localPosition.y,
                y =>
                {
                    Vector3 p = target.localPosition;
                    target.localPosition = new Vector3(p.x, snapping ? Mathf.Round(y) : y, p.z);
                },
                endValue, duration, Mathf.LerpUnclamped);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return new ValueTweener<Color>(target, () => target.color, c => target.color = c, endValue, duration, Color.Lerp);
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            // A null tween throws here and a killed one still takes the callback; DOTween leaves
            // it unset and warns.
            tween.onComplete = action;
            return tween;
        }
    }
}
