// Stand-in for DOTween's tween engine (DG.Tweening); not DOTween's code.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    // Advanced by UnityEngine.Player once per frame; cleared by Player.Reset.
    internal static class TweenRunner
    {
        const float Eps = 1e-4f;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t) { tweens.Add(t); }

        internal static void Clear() { foreach (var t in tweens) t.killed = true; tweens.Clear(); }

        // Drops the tweens of that object without callbacks (DOKill).
        internal static int Kill(UnityEngine.Object target)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
                if (ReferenceEquals(t.target, target)) { Remove(t); n++; }
            return n;
        }

        static void Remove(Tween t) { t.killed = true; tweens.Remove(t); }

        // Tweens made during this tick (by callbacks) start at the next one.
        internal static void Tick(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed) continue;
                if (!ReferenceEquals(t.target, null) && t.target == null) { Remove(t); continue; }  // destroyed
                try { Step(t, dt); }
                catch (Exception e) { Remove(t); UnityEngine.Player.Report(e); }
            }
        }

        static void Step(Tween t, float dt)
        {
            if (t.loops == 0) { Remove(t); Call(t.onComplete); return; }
            if (!t.started)
            {
                t.delay -= dt;
                if (t.delay > Eps) return;
                dt = Math.Max(0, -t.delay);
                t.started = true;
                t.Begin();
            }
            t.elapsed += dt;
            while (t.elapsed >= t.duration - Eps)
            {
                t.elapsed = Math.Max(0, t.elapsed - t.duration);
                t.Apply(1);
                t.loopsDone++;
                bool last = t.loops > 0 && t.loopsDone >= t.loops;
                if (last) Remove(t);
                Call(t.onStepComplete);
                if (last) { Call(t.onComplete); return; }
                if (t.killed || t.duration <= 0) return;
            }
            t.Apply(t.elapsed / t.duration);
        }

        static void Call(TweenCallback c)
        {
            if (c == null) return;
            try { c(); }
            catch (Exception e) { UnityEngine.Player.Report(e); }
        }
    }
}
