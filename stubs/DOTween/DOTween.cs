// Stand-in for the DOTween tweening library (namespace DG.Tweening), written for this project from
// the calls its scripts make; only those members exist.
// It does: tweens of a Transform's position / local position (whole or one axis), uniform scale and
// rotation (shortest way), punch and shake rotation (a plain decaying oscillation that ends at the
// start angles), and the alpha of a CanvasGroup or a Graphic (Image, Text). Tweens are run by a
// runner object "[DOTween]" (created when needed, kept across scene loads, made anew if it was
// destroyed; the engine stand-in has no hide flags, so it is listed) whose Update advances every
// live tween by Time.deltaTime, or Time.unscaledDeltaTime after SetUpdate(true). Eases are the
// Ease values the scripts use or an AnimationCurve (Evaluate over 0..1); the default is OutQuad.
// SetLoops (Restart, Yoyo, -1 = endless), From(), SetAutoKill and OnComplete (once, after the last
// loop) are honoured; a tween whose target was destroyed is dropped silently.
// It does not: sequences, paths, Kill/Pause/Restart calls, snapping, the shake's randomness, or the
// real library's exact oscillation shapes; a kept (SetAutoKill(false)) tween simply stays idle.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Plugins.Options
{
    // A script imports this namespace but uses nothing from it.
    static class Unused { }
}

namespace DG.Tweening
{
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InQuart, OutQuart, OutQuint, InCirc, OutCirc, InOutSine, OutBack, OutElastic }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }
    public enum UpdateType { Normal }
    public delegate void TweenCallback();

    public abstract class Tweener
    {
        static readonly List<Tweener> live = new List<Tweener>();
        static TweenRunner runner;

        readonly Object target;
        readonly float duration;
        float elapsed;
        int loops = 1;
        LoopType loopType;
        Ease ease = Ease.OutQuad;
        AnimationCurve curve;
        bool unscaled, autoKill = true, complete;
        TweenCallback onComplete;

        protected Tweener(Object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            live.Add(this);
        }

        public Tweener SetEase(Ease ease) { this.ease = ease; curve = null; return this; }
        public Tweener SetEase(AnimationCurve curve) { this.curve = curve; return this; }
        public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
        public Tweener SetUpdate(bool isIndependentUpdate) { unscaled = isIndependentUpdate; return this; }
        public Tweener SetUpdate(UpdateType updateType, bool isIndependentUpdate) { return SetUpdate(isIndependentUpdate); }
        public Tweener SetAutoKill(bool autoKillOnCompletion) { autoKill = autoKillOnCompletion; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        // The given value becomes the start, at once; the target's current value becomes the end.
        public Tweener From() { Swap(); Apply(0); return this; }

        // Sets the target to the value at eased progress e (0 = start, 1 = end).
        protected abstract void Apply(float e);
        protected abstract void Swap();

        internal static void UpdateAll()
        {
            foreach (Tweener t in live.ToArray())
            {
                if (!t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime))
                    live.Remove(t);
            }
        }

        // False once the tween is to leave the list.
        bool Advance(float dt)
        {
            if (target == null) return false;
            if (complete) return true;
            elapsed += dt;
            float d = System.Math.Max(duration, 0.0001f);
            int loop = (int)(elapsed / d);
            float p = elapsed / d - loop;
            if (loops >= 0 && loop >= loops)
            {
                complete = true;
                loop = loops - 1;
                p = 1;
            }
            Apply(Evaluate(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - p : p));
            if (complete && onComplete != null) onComplete();
            return !(complete && autoKill);
        }

        float Evaluate(float t)
        {
            if (curve != null) return curve.Evaluate(t);
            float u = 1 - t;
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1 - u * u;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * u * u;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - u * u * u;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1 - u * u * u * u;
                case Ease.OutQuint: return 1 - u * u * u * u * u;
                case Ease.InCirc: return 1 - System.MathF.Sqrt(1 - t * t);
                case Ease.OutCirc: return System.MathF.Sqrt(1 - u * u);
                case Ease.InOutSine: return (1 - System.MathF.Cos(System.MathF.PI * t)) / 2;
                case Ease.OutBack: return 1 - u * u * (2.70158f * u - 1.70158f);
                case Ease.OutElastic:
                    return t >= 1 ? 1 : 1 - System.MathF.Pow(2, -10 * t) * System.MathF.Cos(t * 20.944f);
                default: return t;
            }
        }
    }

    sealed class ValueTween<T> : Tweener
    {
        T start, end;
        readonly System.Action<T> set;
        readonly System.Func<T, T, float, T> lerp;

        internal ValueTween(Object target, float duration, T start, T end, System.Action<T> set, System.Func<T, T, float, T> lerp)
            : base(target, duration)
        {
            this.start = start;
            this.end = end;
            this.set = set;
            this.lerp = lerp;
        }

        protected override void Apply(float e) { set(lerp(start, end, e)); }
        protected override void Swap() { T s = start; start = end; end = s; }
    }

    sealed class TweenRunner : MonoBehaviour
    {
        void Update() { Tweener.UpdateAll(); }
    }

    public static class ShortcutExtensions
    {
        static Tweener Make<T>(Object target, float duration, T start, T end, System.Action<T> set, System.Func<T, T, float, T> lerp)
        {
            return new ValueTween<T>(target, duration, start, end, set, lerp);
        }

        static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
        static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Make(target, duration, target.position, endValue, v => target.position = v, Lerp);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, target.position.x, endValue, x => { Vector3 p = target.position; p.x = x; target.position = p; }, Lerp);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, target.position.y, endValue, y => { Vector3 p = target.position; p.y = y; target.position = p; }, Lerp);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, target.localPosition.y, endValue, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, Lerp);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, target.localScale, new Vector3(endValue, endValue, endValue), v => target.localScale = v, Lerp);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Make(target, duration, target.rotation, Quaternion.Euler(endValue), q => target.rotation = q, Quaternion.Slerp);
        }

        // Swings towards punch and back, vibrato half-swings shrinking to nothing; elasticity (0..1)
        // scales the swings past the start.
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 start = target.localEulerAngles;
            return Make(target, duration, 0f, 1f, p =>
            {
                float s = System.MathF.Sin(p * vibrato * System.MathF.PI);
                target.localEulerAngles = start + punch * ((s < 0 ? s * elasticity : s) * (1 - p));
            }, Lerp);
        }

        // Swings by up to strength degrees about every axis, vibrato half-swings shrinking to nothing.
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90)
        {
            Vector3 start = target.localEulerAngles;
            return Make(target, duration, 0f, 1f, p =>
                target.localEulerAngles = start + Vector3.one * (strength * System.MathF.Sin(p * vibrato * System.MathF.PI) * (1 - p)), Lerp);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Make(target, duration, target.alpha, endValue, a => target.alpha = a, Lerp);
        }

        // For Image and Text: only the color's alpha changes.
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Make(target, duration, target.color.a, endValue, a => { Color c = target.color; c.a = a; target.color = c; }, Lerp);
        }
    }
}
