// Stand-in for DOTween: tweens on scaled time with the eases the game names, loops, OnComplete, Kill, IsActive and
// sequences (Append, Join, AppendInterval). A tween whose target is destroyed is killed.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, InOutQuad, OutQuad, OutBack, InBack }
    public enum LoopType { Restart }
    public delegate void TweenCallback();

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Action capture;
        internal Action<float> apply;
        internal double start;
        internal bool started, killed, complete;

        internal float FullDuration => duration * loops;
        internal bool TargetGone => target is object && target == null;

        /// <summary>Moves the tween to elapsed seconds since its start; true once it has completed.</summary>
        internal virtual bool Advance(double elapsed)
        {
            if (!started) { started = true; capture?.Invoke(); }
            bool end = elapsed >= FullDuration - 1e-4;
            double local = end || duration <= 0f ? duration : elapsed % duration;
            apply?.Invoke(Evaluate(duration <= 0f ? 1f : (float)(local / duration)));
            return end;
        }

        private float Evaluate(float t)
        {
            const float c1 = 1.70158f, c3 = c1 + 1f;
            switch (ease)
            {
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - (-2f * t + 2f) * (-2f * t + 2f) / 2f;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.OutBack: return 1f + c3 * (t - 1f) * (t - 1f) * (t - 1f) + c1 * (t - 1f) * (t - 1f);
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                default: return t;
            }
        }

        internal void Finish()
        {
            complete = true;
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween { }

    public sealed class Sequence : Tween
    {
        internal readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        internal float lastStart;

        /// <summary>
        /// SetEase and SetLoops on a Sequence have no effect in this stub, where only the nested
        /// tweens are eased and looped, whereas DOTween applies both to the whole sequence.
        /// </summary>
        internal override bool Advance(double elapsed)
        {
            foreach (var (at, tween) in items.ToList())
            {
                if (tween.complete || tween.killed || elapsed < at) continue;
                if (tween.TargetGone) { tween.killed = true; continue; }
                if (tween.Advance(elapsed - at)) tween.Finish();
            }
            return elapsed >= duration - 1e-4;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> running = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T tween) where T : Tween
        {
            tween.start = Time.time;
            running.Add(tween);
            return tween;
        }

        internal static Tweener To(UnityEngine.Object target, float duration, Action capture, Action<float> apply) =>
            Add(new Tweener { target = target, duration = duration, capture = capture, apply = apply });

        internal static void Update()
        {
            foreach (Tween tween in running.ToList())
            {
                if (tween.killed || tween.complete) continue;
                if (tween.TargetGone) { tween.killed = true; continue; }
                if (tween.Advance(Time.time - tween.start)) tween.Finish();
            }
            running.RemoveAll(t => t.killed || t.complete);
        }

        internal static void Clear() => running.Clear();

        internal static void Remove(Tween tween) => running.Remove(tween);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        /// <summary>
        /// loopType is ignored and every loop restarts; loops of -1, which DOTween plays forever,
        /// makes FullDuration negative here, so the tween completes on its first update.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        /// <summary>Starts the tween with the last item added (a tween or an interval).</summary>
        public static Sequence Join(this Sequence s, Tween t)
        {
            DOTween.Remove(t);
            s.items.Add((s.lastStart, t));
            s.duration = Math.Max(s.duration, s.lastStart + t.FullDuration);
            return s;
        }

        /// <summary>Starts the tween after everything added so far.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.lastStart = s.duration;
            return s.Join(t);
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.lastStart = s.duration;
            s.duration += interval;
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t) => t.killed = true;

        public static bool IsActive(this Tween t) => t != null && !t.killed && !t.complete;
    }

    public static class ShortcutExtensions
    {
        private static Tweener Vector(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end)
        {
            Vector3 from = default, to = default;
            return DOTween.To(target, duration, () => { from = get(); to = end(from); }, k => set(Vector3.Lerp(from, to, k)));
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            Vector(t, duration, () => t.localScale, v => t.localScale = v, _ => endValue);

        public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(Vector3.one * endValue, duration);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            Vector(t, duration, () => t.localPosition, v => t.localPosition = v, _ => endValue);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            Vector(t, duration, () => t.position, v => t.position = v, from => new Vector3(from.x, endValue, from.z));

        /// <summary>
        /// This stub tweens localPosition.y, and DOAnchorPos3DY below does the same, whereas
        /// DOTween tweens the RectTransform's anchoredPosition.y and anchoredPosition3D.y.
        /// </summary>
        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration) =>
            Vector(t, duration, () => t.localPosition, v => t.localPosition = v, from => new Vector3(from.x, endValue, from.z));

        public static Tweener DOAnchorPos3DY(this RectTransform t, float endValue, float duration) => t.DOAnchorPosY(endValue, duration);

        /// <summary>Moves straight to endValue while hopping numJumps arcs of jumpPower height.</summary>
        public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 from = default;
            return DOTween.To(t, duration, () => from = t.position, k =>
            {
                Vector3 p = Vector3.Lerp(from, endValue, k);
                // The hop height follows the absolute sine of progress, and the result is one
                // Tweener, whereas DOTween's DOJump returns a Sequence.
                p.y += jumpPower * (float)Math.Abs(Math.Sin(Math.PI * numJumps * k));
                t.position = p;
            });
        }

        public static Tweener DOFloat(this Material m, float endValue, string property, float duration)
        {
            float from = 0f;
            return DOTween.To(m, duration, () => from = m.GetFloat(property), k => m.SetFloat(property, from + (endValue - from) * k));
        }

        private static Tweener Colour(UnityEngine.Object target, float duration, Func<Color> get, Action<Color> set, Func<Color, Color> end)
        {
            Color from = default, to = default;
            return DOTween.To(target, duration, () => { from = get(); to = end(from); }, k => set(Color.Lerp(from, to, k)));
        }

        private static Color Faded(Color c, float alpha) => new Color(c.r, c.g, c.b, alpha);

        public static Tweener DOColor(this TextMeshProUGUI text, Color endValue, float duration) =>
            Colour(text, duration, () => text.color, c => text.color = c, _ => endValue);

        public static Tweener DOFade(this TextMeshProUGUI text, float endValue, float duration) =>
            Colour(text, duration, () => text.color, c => text.color = c, c => Faded(c, endValue));

        public static Tweener DOFade(this Image image, float endValue, float duration) =>
            Colour(image, duration, () => image.color, c => image.color = c, c => Faded(c, endValue));

        public static Tweener DOFade(this SpriteRenderer renderer, float endValue, float duration) =>
            Colour(renderer, duration, () => renderer.color, c => renderer.color = c, c => Faded(c, endValue));
    }
}
