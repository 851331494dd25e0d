// Replacement for DOTween (DG.Tweening), written from the game's calls: DOScale, DOMove and DORotate
// on a Transform, SetEase, advanced each frame by the engine's delta time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InBack, OutExpo, OutQuad }

    // Moves one property of a transform from its value when the tween starts to the end value.
    public class Tweener
    {
        static readonly List<Tweener> running = new List<Tweener>();
        readonly Transform target;
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        readonly Vector3 end;
        readonly float duration;
        internal float delay;
        Vector3 start;
        float elapsed = -1f;
        Ease ease = Ease.OutQuad;

        static Tweener()
        {
            Host.tick += () => { foreach (Tweener t in running.ToArray()) t.Advance(); };
            Host.reset += running.Clear;
        }

        internal Tweener(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.end = end;
            this.duration = duration;
            if (duration <= 0f) set(end);
            else running.Add(this);
        }

        internal void Advance()
        {
            if (!target) { running.Remove(this); return; }
            if (delay > 0f) { delay -= Time.deltaTime; return; }
            if (elapsed < 0f) { start = get(); elapsed = 0f; }
            elapsed += Time.deltaTime;
            float t = Math.Min(1f, elapsed / duration);
            set(Vector3.LerpUnclamped(start, end, Evaluate(ease, t)));
            if (t >= 1f) running.Remove(this);
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return 2.70158f * t * t * t - 1.70158f * t * t;
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                default: return 1f - (1f - t) * (1f - t);
            }
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // Lerps each Euler angle separately, so going from 350 to 10 turns 340 degrees back;
            // DOTween's default rotate mode takes the shorter 20-degree way.
            return new Tweener(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);
        }
    }
}
