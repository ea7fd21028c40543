// Stand-in replacement for the DOTween tween library, written from the game's calls:
// the enums, the DOTween entry class and the hidden frame-loop runner that ticks every tween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, OutBack, OutBounce, OutElastic, OutExpo }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    public enum ScrambleMode { None, All }

    public static class DOTween
    {
        // Top-level tweens only: a tween put in a sequence leaves this list and is moved by it.
        internal static readonly List<Tween> s_Tweens = new List<Tween>();
        internal static System.Random s_Random = new System.Random(1);
        private static DOTweenComponent s_Runner;

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static int KillAll()
        {
            int count = 0;
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (!t.m_Killed)
                    count++;
                t.KillNow();
            }
            s_Tweens.Clear();
            // Shakes and scrambles draw from their own generator, made again here so runs repeat.
            s_Random = new System.Random(1);
            EnsureRunner();
            return count;
        }

        internal static void Add(Tween t)
        {
            EnsureRunner();
            s_Tweens.Add(t);
        }

        // Made (again, after Engine.Reset) on first use; a runner made during a frame ticks from the next one.
        private static void EnsureRunner()
        {
            if (s_Runner == null)
                s_Runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
        }

        internal static void Tick(float deltaTime)
        {
            // Tweens made by callbacks during this pass start on the next frame.
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (t.m_Killed || t.m_Owner != null)
                    continue;
                if (t.TargetDestroyed)
                    t.KillNow();
                else if (t.m_Playing && !t.m_Complete && deltaTime > 0)
                    t.Update(deltaTime);
            }
            s_Tweens.RemoveAll(t => t.m_Killed || t.m_Owner != null);
        }

        /// <summary>Top-level tweens (kept ones too) whose target is this object, in creation order.</summary>
        internal static List<Tween> ByTarget(UnityEngine.Object target)
        {
            return s_Tweens.FindAll(t => !t.m_Killed && t.m_Owner == null && ReferenceEquals(t.m_Target, target));
        }

        internal static void Call(TweenCallback callback)
        {
            if (callback == null)
                return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0)
                return 0;
            if (t >= 1)
                return 1;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBack:
                    float u = t - 1;
                    return 1 + 2.70158f * u * u * u + 1.70158f * u * u;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f)
                        return 7.5625f * t * t;
                    if (t < 2 / 2.75f)
                        return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
                    if (t < 2.5f / 2.75f)
                        return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
                    return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
                case Ease.OutElastic:
                    return MathF.Pow(2, -10 * t) * MathF.Sin((t * 10 - 0.75f) * (2 * MathF.PI / 3)) + 1;
                case Ease.OutExpo:
                    return 1 - MathF.Pow(2, -10 * t);
                default:
                    return 1 - (1 - t) * (1 - t);
            }
        }
    }

    /// <summary>The hidden runner on the "[DOTween]" object: ticks the tweens after the scripts' Update.</summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private void LateUpdate()
        {
            DOTween.Tick(Time.deltaTime);
        }
    }
}
