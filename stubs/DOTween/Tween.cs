// Stand-in for DOTween (DG.Tweening); not DOTween's code.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { InExpo }

    public enum RotateMode { Fast, FastBeyond360 }

    // A tween the player advances every frame (TweenRunner.Tick): it waits its delay once, then
    // runs its loops; each loop lasts `duration` and ends on the end value exactly.
    public class Tween
    {
        internal UnityEngine.Object target;   // null for tweens without an object (DOVirtual, DOTween.ToAlpha)
        internal float delay, duration, elapsed;
        internal int loops = 1, loopsDone;
        internal bool started, killed;
        internal TweenCallback onComplete, onStepComplete;

        internal Tween() { }

        internal virtual void Begin() { }           // the delay is over: read the start value
        internal virtual void Apply(float p) { }    // p from 0 to 1 within a loop; 1 sets the end value
    }

    // A tween of a few float components read and written through get/set.
    public class Tweener : Tween
    {
        readonly Func<float[]> get;
        readonly Action<float[]> set;
        float[] start, end;
        internal bool angles;          // rotation: start read in [0, 360)
        internal bool shortest;        // rotation by the shortest way (RotateMode.Fast)
        internal bool backToStart;     // shake / punch: ends where it began
        internal Func<float, int, float> wobble;   // offset of component i at p (0 at p = 1)

        internal Tweener(UnityEngine.Object target, float duration, float[] end, Func<float[]> get, Action<float[]> set)
        {
            this.target = target;
            this.duration = duration;
            this.end = end;
            this.get = get;
            this.set = set;
            TweenRunner.Add(this);
        }

        // From(): the target jumps to the given value now and the tween returns to the value it had.
        internal void Flip()
        {
            float[] had = get();
            set((float[])end.Clone());
            end = had;
        }

        internal override void Begin()
        {
            start = get();
            if (angles)
                for (int i = 0; i < start.Length; i++) start[i] = ((start[i] % 360) + 360) % 360;
            if (backToStart) end = (float[])start.Clone();
        }

        internal override void Apply(float p)
        {
            var v = new float[start.Length];
            for (int i = 0; i < v.Length; i++)
            {
                if (p >= 1) { v[i] = end[i]; continue; }
                float d = end[i] - start[i];
                if (shortest) d = ((d % 360) + 540) % 360 - 180;
                v[i] = start[i] + d * p;
                if (wobble != null) v[i] += wobble(p, i);
            }
            set(v);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        // n loops; 0 completes at the next frame with OnComplete only.
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }   // motion stays linear

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }

        public static T From<T>(this T t) where T : Tweener { t.Flip(); return t; }
    }
}
