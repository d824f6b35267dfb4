// Stand-in for the DOTween plug-in (DG.Tweening, DG.Tweening.Core): the shortcuts the game calls,
// DOTween.To and the chain methods. Tweens interpolate for real over the player's frames (start value
// taken when the tween starts, after its delay), set the end value and call back at the end; loops
// restart or yoyo; the tween of a destroyed object is dropped.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, InBack, OutBack, InOutBack }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public class Tween
    {
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete, onUpdate;
        internal UnityEngine.Object target;
        internal Action startup;
        internal Action<float> apply;
        private bool started, killed;

        internal Tween(float duration, UnityEngine.Object target, Action startup, Action<float> apply)
        {
            this.duration = duration;
            this.target = target;
            this.startup = startup;
            this.apply = apply;
            Engine.EveryFrame(Tick);
        }

        public void Kill() => killed = true;

        private bool Tick()
        {
            if (killed) return false;
            if (!ReferenceEquals(target, null) && target == null)
            {
                killed = true;
                return false;
            }
            elapsed += Time.deltaTime;
            if (elapsed < delay) return true;
            if (!started)
            {
                started = true;
                startup?.Invoke();
            }
            float local = elapsed - delay;
            bool done = loops >= 0 && local >= duration * Math.Max(loops, 1);
            int cycle;
            float frac;
            if (duration <= 0 || done)
            {
                cycle = Math.Max(loops, 1) - 1;
                frac = 1;
            }
            else
            {
                cycle = (int)(local / duration);
                frac = (local - cycle * duration) / duration;
            }
            // LoopType.Incremental gets no case of its own and plays as Restart here, whereas
            // DOTween adds each finished loop's change onto the next.
            bool back = loopType == LoopType.Yoyo && cycle % 2 == 1;
            apply(Eased(back ? 1 - frac : frac));
            onUpdate?.Invoke();
            if (!done) return true;
            killed = true;
            onComplete?.Invoke();
            return false;
        }

        private float Eased(float t)
        {
            const float s = 1.70158f, s2 = s * 1.525f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack:
                    float u = t - 1;
                    return u * u * ((s + 1) * u + s) + 1;
                case Ease.InOutBack:
                    float v = t * 2;
                    if (v < 1) return 0.5f * (v * v * ((s2 + 1) * v - s2));
                    v -= 2;
                    return 0.5f * (v * v * ((s2 + 1) * v + s2) + 2);
                // Ease.InQuad and InOutQuad land here and play as OutQuad, whereas DOTween gives
                // them their own curves.
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(float duration, UnityEngine.Object target, Action startup, Action<float> apply)
            : base(duration, target, startup, apply) { }
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(duration, null, () => from = getter(), t => setter(from + (endValue - from) * t));
        }

        internal static Tweener Make<T>(UnityEngine.Object target, float duration, Func<T> get, Action<T> set, Func<T, float, T> lerp)
        {
            T from = default;
            return new Tweener(duration, target, () => from = get(), t => set(lerp(from, t)));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        /// <summary>Time scale is never changed here, so independent update changes nothing.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween => t;

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Make(target, duration, () => target.localScale, v => target.localScale = v, (a, t) => Vector3.Lerp(a, endValue, t));

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Make(target, duration, () => target.position, v => target.position = v, (a, t) => Vector3.Lerp(a, endValue, t));

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            DOTween.Make(target, duration, () => target.localPosition.y,
                y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), (a, t) => a + (endValue - a) * t);

        /// <summary>
        /// The mode argument is ignored: the Euler angles are always lerped straight to endValue.
        /// So Fast does not take the shortest way as it does in DOTween, and WorldAxisAdd and
        /// LocalAxisAdd do not add to the current rotation.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.Make(target, duration, () => target.eulerAngles, v => target.eulerAngles = v, (a, t) => Vector3.Lerp(a, endValue, t));

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) =>
            DOTween.Make(target, duration, () => target.anchoredPosition, v => target.anchoredPosition = v, (a, t) => Vector2.Lerp(a, endValue, t));

        public static Tweener DOVector(this Material target, Vector4 endValue, string property, float duration) =>
            DOTween.Make(target, duration, () => target.GetVector(property), v => target.SetVector(property, v), (a, t) => Vector4.Lerp(a, endValue, t));

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            DOTween.Make(target, duration, () => target.color, c => target.color = c, (a, t) => Color.Lerp(a, endValue, t));

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            DOTween.Make(target, duration, () => target.color.a,
                a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), (a, t) => a + (endValue - a) * t);

        public static Tweener DOFillAmount(this Image target, float endValue, float duration) =>
            DOTween.Make(target, duration, () => target.fillAmount, f => target.fillAmount = f, (a, t) => a + (endValue - a) * t);
    }
}
