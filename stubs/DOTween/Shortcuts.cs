// Stand-in for DOTween's shortcuts, DOTween.ToAlpha and DOVirtual (DG.Tweening); not DOTween's code.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static float[] F(Vector3 v) { return new[] { v.x, v.y, v.z }; }
        static Vector3 V(float[] a) { return new Vector3(a[0], a[1], a[2]); }
        static float[] F(Color c) { return new[] { c.r, c.g, c.b, c.a }; }
        static Color C(float[] a) { return new Color(a[0], a[1], a[2], a[3]); }

        // Transform: position (world)
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            // The snapping argument is ignored in this stub; in DOTween, snapping rounds the
            // tweened values to whole numbers.
            return new Tweener(t, duration, F(endValue), () => F(t.position), a => t.position = V(a));
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(t, duration, new[] { endValue }, () => new[] { t.position.x },
                a => { var p = t.position; p.x = a[0]; t.position = p; });
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(t, duration, new[] { endValue }, () => new[] { t.position.y },
                a => { var p = t.position; p.y = a[0]; t.position = p; });
        }

        // Transform: localPosition
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(t, duration, F(endValue), () => F(t.localPosition), a => t.localPosition = V(a));
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(t, duration, new[] { endValue }, () => new[] { t.localPosition.x },
                a => { var p = t.localPosition; p.x = a[0]; t.localPosition = p; });
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(t, duration, new[] { endValue }, () => new[] { t.localPosition.y },
                a => { var p = t.localPosition; p.y = a[0]; t.localPosition = p; });
        }

        // Transform: localScale
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return new Tweener(t, duration, F(endValue), () => F(t.localScale), a => t.localScale = V(a));
        }

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            return new Tweener(t, duration, new[] { endValue }, () => new[] { t.localScale.y },
                a => { var s = t.localScale; s.y = a[0]; t.localScale = s; });
        }

        // Transform: rotation. World rotation plays no part in the engine stand-in, so both turn
        // localEulerAngles.
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOLocalRotate(t, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(t, duration, F(endValue), () => F(t.localEulerAngles), a => t.localEulerAngles = V(a))
            {
                angles = true,
                shortest = mode == RotateMode.Fast
            };
        }

        // Shake and punch move localPosition about its start and end on it.
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato,
            float randomness, bool snapping, bool fadeOut)
        {
            float[] s = F(strength);
            // This stub shakes along a fixed sine on each axis and ignores randomness and
            // snapping; DOTween's shake picks random directions.
            return new Tweener(t, duration, F(t.localPosition), () => F(t.localPosition), a => t.localPosition = V(a))
            {
                backToStart = true,
                wobble = (p, i) => s[i] * (float)Math.Sin(p * vibrato * Math.PI * (i + 1)) * (fadeOut ? 1 - p : 1)
            };
        }

        public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            float[] s = F(punch);
            // Elasticity is ignored here; in DOTween it sets how far the punch swings back past
            // the start.
            return new Tweener(t, duration, F(t.localPosition), () => F(t.localPosition), a => t.localPosition = V(a))
            {
                backToStart = true,
                wobble = (p, i) => s[i] * (float)Math.Sin(p * vibrato * Math.PI) * (1 - p)
            };
        }

        // Image
        public static Tweener DOFade(this Image img, float endValue, float duration)
        {
            return new Tweener(img, duration, new[] { endValue }, () => new[] { img.color.a },
                a => { var c = img.color; c.a = a[0]; img.color = c; });
        }

        public static Tweener DOColor(this Image img, Color endValue, float duration)
        {
            return new Tweener(img, duration, F(endValue), () => F(img.color), a => img.color = C(a));
        }

        // CanvasGroup
        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration)
        {
            return new Tweener(g, duration, new[] { endValue }, () => new[] { g.alpha }, a => g.alpha = a[0]);
        }

        // Drops the tweens of this Transform, Image or CanvasGroup; no callback runs.
        public static int DOKill(this Component target)
        {
            return TweenRunner.Kill(target);
        }
    }

    public static class DOTween
    {
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, new[] { endValue }, () => new[] { getter().a },
                a => { var c = getter(); c.a = a[0]; setter(c); });
        }
    }

    public static class DOVirtual
    {
        // Calls back after `delay` seconds of game time.
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            var t = new Tween { delay = delay, onComplete = callback };
            TweenRunner.Add(t);
            return t;
        }
    }
}
