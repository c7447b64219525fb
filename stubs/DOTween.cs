// Stand-in for DOTween (DG.Tweening): tweens that run over the engine's frame time and call
// OnComplete when they end.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        internal static readonly List<Tweener> running = new List<Tweener>();
        readonly float duration;
        readonly Action<float> apply;
        float elapsed;
        TweenCallback onComplete;

        internal Tweener(float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
            running.Add(this);
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal static void UpdateAll(float deltaTime)
        {
            foreach (var tween in running.ToList())
            {
                tween.elapsed += deltaTime;
                // Progress here is linear, whereas DOTween eases with OutQuad by default, so
                // in-between values differ though end values match.
                float t = Math.Min(1, tween.elapsed / tween.duration);
                tween.apply(t);
                if (t < 1) continue;
                running.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localPosition;
            return new Tweener(duration, t => target.localPosition = Vector3.Lerp(start, endValue, t));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float start = target.color.a;
            return new Tweener(duration, t => target.color.a = start + (endValue - start) * t);
        }
    }
}
