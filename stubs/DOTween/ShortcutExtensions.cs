// Stand-in replacement for the DOTween tween library, written from the game's calls:
// the DO* shortcuts on the engine's components, and the controls by target.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static float Lerp(float a, float b, float e)
        {
            return a * (1 - e) + b * e;
        }

        private static float Snap(float v, bool snapping)
        {
            return snapping ? MathF.Round(v) : v;
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 from = default;
            return new Tweener(target, duration, () => from = target.anchoredPosition,
                e => target.anchoredPosition = new Vector2(Snap(Lerp(from.x, endValue.x, e), snapping), Snap(Lerp(from.y, endValue.y, e), snapping)));
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.anchoredPosition.x,
                e => target.anchoredPosition = new Vector2(Snap(Lerp(from, endValue, e), snapping), target.anchoredPosition.y));
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.anchoredPosition.y,
                e => target.anchoredPosition = new Vector2(target.anchoredPosition.x, Snap(Lerp(from, endValue, e), snapping)));
        }

        /// <summary>A sequence (target: the rect) moving straight to the end while hopping up by jumpPower numJumps times.</summary>
        public static Sequence DOJumpAnchorPos(this RectTransform target, Vector2 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector2 from = default;
            int jumps = Math.Max(1, numJumps);
            Tweener move = new Tweener(target, duration, () => from = target.anchoredPosition, e =>
            {
                float hop = e * jumps;
                hop -= MathF.Floor(hop);
                // Each hop is a parabola: up by jumpPower at its middle, down at its end.
                float height = 4 * jumpPower * hop * (1 - hop);
                target.anchoredPosition = new Vector2(Snap(Lerp(from.x, endValue.x, e), snapping), Snap(Lerp(from.y, endValue.y, e) + height, snapping));
            });
            move.m_Ease = Ease.Linear;
            Sequence sequence = DOTween.Sequence();
            sequence.m_Target = target;
            sequence.Add(0, move, null);
            return sequence;
        }

        /// <summary>Shakes around the start through random points (opposite sides in turn) and ends at the start.</summary>
        public static Tweener DOShakeAnchorPos(this RectTransform target, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            int count = ShakeCount(duration, vibrato);
            Vector2[] points = new Vector2[count + 1];
            double angle = DOTween.s_Random.NextDouble() * 360;
            for (int i = 1; i < count; i++)
            {
                float size = strength * (fadeOut ? 1 - (float)i / count : 1);
                points[i] = new Vector2(size * (float)Math.Cos(angle * Math.PI / 180), size * (float)Math.Sin(angle * Math.PI / 180));
                angle += 180 + (DOTween.s_Random.NextDouble() * 2 - 1) * randomness;
            }
            Vector2 from = default;
            Tweener tweener = new Tweener(target, duration, () => from = target.anchoredPosition, e =>
            {
                Vector2 p = from + Along(points, e);
                target.anchoredPosition = new Vector2(Snap(p.x, snapping), Snap(p.y, snapping));
            });
            tweener.m_Ease = Ease.Linear;
            return tweener;
        }

        /// <summary>Turns each axis by up to its strength, to one side then the other, and ends at the start.</summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            int count = ShakeCount(duration, vibrato);
            Vector3[] points = new Vector3[count + 1];
            float spread = Math.Clamp(randomness / 180, 0, 1);
            for (int i = 1; i < count; i++)
            {
                float size = (i % 2 == 1 ? 1 : -1) * (fadeOut ? 1 - (float)i / count : 1);
                points[i] = new Vector3(strength.x * size * Jitter(spread), strength.y * size * Jitter(spread), strength.z * size * Jitter(spread));
            }
            Vector3 from = default;
            Tweener tweener = new Tweener(target, duration, () => from = target.rotation.eulerAngles,
                e => target.rotation = Quaternion.Euler(from + Along(points, e)));
            tweener.m_Ease = Ease.Linear;
            return tweener;
        }

        private static int ShakeCount(float duration, int vibrato)
        {
            return Math.Max(2, (int)Math.Round(vibrato * duration));
        }

        private static float Jitter(float spread)
        {
            return 1 - spread * (float)DOTween.s_Random.NextDouble();
        }

        private static Vector3 Along(Vector3[] points, float e)
        {
            float at = Math.Clamp(e, 0, 1) * (points.Length - 1);
            int i = Math.Min((int)at, points.Length - 2);
            return Vector3.LerpUnclamped(points[i], points[i + 1], at - i);
        }

        private static Vector2 Along(Vector2[] points, float e)
        {
            float at = Math.Clamp(e, 0, 1) * (points.Length - 1);
            int i = Math.Min((int)at, points.Length - 2);
            return Vector2.LerpUnclamped(points[i], points[i + 1], at - i);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return new Tweener(target, duration, () => from = target.position,
                e => target.position = new Vector3(Lerp(from.x, endValue.x, e), Lerp(from.y, endValue.y, e), Lerp(from.z, endValue.z, e)));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return new Tweener(target, duration, () => from = target.localScale,
                e => target.localScale = new Vector3(Lerp(from.x, endValue.x, e), Lerp(from.y, endValue.y, e), Lerp(from.z, endValue.z, e)));
        }

        /// <summary>
        /// Fast: the shortest turn to the end angles; FastBeyond360: the whole difference from the start
        /// angles to the end ones (-360 is a full turn); LocalAxisAdd: turns by the given angles.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = default;
            Vector3 turn = default;
            return new Tweener(target, duration, () =>
            {
                from = target.rotation.eulerAngles;
                if (mode == RotateMode.LocalAxisAdd)
                    turn = endValue;
                else if (mode == RotateMode.FastBeyond360)
                    turn = endValue - from;
                else
                    turn = new Vector3(Shortest(from.x, endValue.x), Shortest(from.y, endValue.y), Shortest(from.z, endValue.z));
            }, e => target.rotation = Quaternion.Euler(from + turn * e));
        }

        private static float Shortest(float from, float to)
        {
            float d = (to - from) % 360;
            if (d > 180)
                d -= 360;
            else if (d <= -180)
                d += 360;
            return d;
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.color.a, e =>
            {
                Color c = target.color;
                c.a = Lerp(from, endValue, e);
                target.color = c;
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color from = default;
            return new Tweener(target, duration, () => from = target.color,
                e => target.color = new Color(Lerp(from.r, endValue.r, e), Lerp(from.g, endValue.g, e), Lerp(from.b, endValue.b, e), Lerp(from.a, endValue.a, e)));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.fillAmount, e => target.fillAmount = Lerp(from, endValue, e));
        }

        /// <summary>
        /// Types endValue over the duration (the old text is shown only at the very start); with
        /// ScrambleMode.All random characters stand in front of the typed part for the letters still to come.
        /// Rich-text tags are not treated apart.
        /// </summary>
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None)
        {
            // richTextEnabled is never read here, and any ScrambleMode other than All types with
            // no scramble; DOTween scrambles for its other modes too, each with its own character
            // set.
            string from = null;
            string end = endValue ?? "";
            return new Tweener(target, duration, () => from = target.text, e =>
            {
                if (e <= 0)
                {
                    target.text = from;
                    return;
                }
                int typed = Math.Min(end.Length, (int)(end.Length * e));
                string text = end.Substring(0, typed);
                if (scrambleMode == ScrambleMode.All)
                {
                    const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
                    for (int i = typed; i < end.Length; i++)
                        text += chars[DOTween.s_Random.Next(chars.Length)];
                }
                target.text = text;
            });
        }

        // Controls by target: they act on the top-level tweens (kept ones too) made on this component.

        public static int DOKill(this Component target, bool complete = false)
        {
            var tweens = DOTween.ByTarget(target);
            foreach (Tween t in tweens)
                t.Kill(complete);
            return tweens.Count;
        }

        public static int DOComplete(this Component target)
        {
            var tweens = DOTween.ByTarget(target);
            foreach (Tween t in tweens)
                t.Complete();
            return tweens.Count;
        }

        public static int DORestart(this Component target, bool includeDelay = true)
        {
            var tweens = DOTween.ByTarget(target);
            foreach (Tween t in tweens)
                t.Restart(includeDelay);
            return tweens.Count;
        }

        public static int DORewind(this Component target, bool includeDelay = true)
        {
            var tweens = DOTween.ByTarget(target);
            foreach (Tween t in tweens)
                t.Rewind(includeDelay);
            return tweens.Count;
        }
    }
}
