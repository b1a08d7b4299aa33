// Stand-in for DOTween: scale tweens with their ease, run by the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutExpo, OutBack }

    public class Tweener
    {
        internal static readonly List<Tweener> running = new();
        private readonly Transform target;
        private readonly Vector3 from, to;
        private readonly float duration;
        private float time;
        /// <summary>
        /// A tween with no ease set uses OutExpo in this stub, whereas DOTween's default ease is
        /// OutQuad.
        /// </summary>
        private Ease ease = Ease.OutExpo;

        internal Tweener(Transform target, Vector3 to, float duration)
        {
            (this.target, from, this.to, this.duration) = (target, target.localScale, to, duration);
            // Starting a tween here drops any tween already running on the same transform; DOTween
            // lets both run unless one is killed.
            running.RemoveAll(t => t.target == target);
            running.Add(this);
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        internal static void Step()
        {
            foreach (Tweener t in running.ToArray())
            {
                t.time += Time.deltaTime;
                float k = Math.Min(t.time / t.duration, 1);
                float e = t.ease switch
                {
                    Ease.Linear => k,
                    Ease.OutExpo => 1 - MathF.Pow(2, -10 * k),
                    _ => 1 + 2.70158f * MathF.Pow(k - 1, 3) + 1.70158f * MathF.Pow(k - 1, 2)
                };
                t.target.localScale = k < 1 ? new Vector3(t.from.x + (t.to.x - t.from.x) * e, t.from.y + (t.to.y - t.from.y) * e, t.from.z + (t.to.z - t.from.z) * e) : t.to;
                if (k >= 1) running.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) => new(target, endValue, duration);
        public static Tweener DOScale(this Transform target, float endValue, float duration) => new(target, new Vector3(endValue, endValue, endValue), duration);
    }
}
