// Stand-in for DOTween (DG.Tweening): Tween with loops (Yoyo), easing, OnComplete and Kill;
// DOVirtual.Float/DelayedCall and Transform.DOScale. Tweens advance on the engine's frame loop
// (Engine.Step); a tween on a destroyed target is killed quietly and one whose callback throws is
// killed with the exception logged, as DOTween's safe mode does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    // OutQuad is DOTween's default ease.
    public enum Ease { OutQuad, InBack, OutBack }

    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal float duration;
        internal float elapsed;
        internal int loops = 1;
        internal int completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal float overshoot = 1.70158f;
        internal TweenCallback onComplete;
        internal Action<float> apply;
        internal UnityEngine.Object target;
        internal bool active = true;

        // Stops the tween where it is; OnComplete is not called.
        public void Kill()
        {
            active = false;
        }

        internal void Advance(float dt)
        {
            if (!ReferenceEquals(target, null) && target == null) { active = false; return; }
            elapsed += dt;
            while (active && elapsed >= duration)
            {
                elapsed -= duration;
                // A loop count of -1 makes this true on the first pass, so the tween ends after
                // one cycle, unlike DOTween, where -1 loops forever.
                if (completedLoops + 1 >= loops) { Finish(); return; }
                completedLoops++;
            }
            float t = duration > 0 ? elapsed / duration : 1f;
            Apply(loopType == LoopType.Yoyo && completedLoops % 2 == 1 ? 1f - t : t);
        }

        void Finish()
        {
            active = false;
            Apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f);
            onComplete?.Invoke();
        }

        void Apply(float t)
        {
            apply?.Invoke(Eased(t));
        }

        float Eased(float t)
        {
            float s = overshoot;
            switch (ease)
            {
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                default: return -t * (t - 2);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            t.ease = ease;
            t.overshoot = overshoot;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class DOVirtual
    {
        public static Tween Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return DOTween.Add(new Tween { duration = duration, apply = k => onVirtualUpdate(from + (to - from) * k) });
        }

        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            return DOTween.Add(new Tween { duration = delay, onComplete = callback });
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            // The start scale is read when DOScale is called, unlike DOTween, which reads it when
            // the tween first starts.
            Vector3 from = target.localScale;
            Vector3 to = new Vector3(endValue, endValue, endValue);
            return DOTween.Add(new Tween { duration = duration, target = target, apply = k => target.localScale = from + (to - from) * k });
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active) continue;
                try { t.Advance(dt); }
                catch (Exception e) { Debug.LogException(e); t.active = false; }
            }
            tweens.RemoveAll(t => !t.active);
        }

        internal static void Clear() { tweens.Clear(); }
    }
}
