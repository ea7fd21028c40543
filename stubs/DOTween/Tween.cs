// Stand-in replacement for the DOTween tween library, written from the game's calls:
// the tween types. A tween lives on one timeline: its delay, then its loops one after another.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public TweenCallback onStepComplete;
        internal TweenCallback m_OnStart;
        internal TweenCallback m_OnComplete;
        internal UnityEngine.Object m_Target;
        internal Sequence m_Owner;
        internal float m_Delay;
        internal float m_Duration;
        internal int m_Loops = 1;
        internal LoopType m_LoopType;
        internal Ease m_Ease;
        internal bool m_AutoKill = true;
        internal bool m_Playing = true;
        internal bool m_Started;
        internal bool m_Complete;
        internal bool m_Killed;
        internal double m_Time;

        internal double FullTime => m_Loops < 0 ? double.PositiveInfinity : m_Delay + (double)m_Duration * m_Loops;

        internal bool TargetDestroyed => !ReferenceEquals(m_Target, null) && m_Target == null;

        /// <summary>Captures the start values (once, when the tween first plays after its delay).</summary>
        internal abstract void Startup();

        /// <summary>Puts the target where loop `step` is at `pos` seconds into it.</summary>
        internal abstract void Apply(int step, float pos);

        internal virtual void KillNow()
        {
            m_Killed = true;
        }

        /// <summary>Kills the tween when its target has been destroyed.</summary>
        protected bool Killed()
        {
            if (TargetDestroyed)
                KillNow();
            return m_Killed;
        }

        /// <summary>How far loop `step` is at `pos` seconds into it, 0 to 1; a yoyo's odd loops run back.</summary>
        protected float Fraction(int step, float pos)
        {
            float f = m_Duration > 0 ? pos / m_Duration : 1;
            return m_LoopType == LoopType.Yoyo && step % 2 == 1 ? 1 - f : f;
        }

        private int StepAt(double time, out float pos)
        {
            double local = time - m_Delay;
            pos = 0;
            if (local <= 0 || m_Duration <= 0 && m_Loops < 0)
                return 0;
            if (time >= FullTime)
            {
                pos = m_Duration;
                return m_Loops - 1;
            }
            int step = (int)Math.Floor(local / m_Duration);
            pos = (float)(local - step * (double)m_Duration);
            return step;
        }

        /// <summary>Moves to a time of the timeline; moving forward with `fire` runs the callbacks passed.</summary>
        internal void Goto(double time, bool fire)
        {
            if (m_Killed)
                return;
            double full = FullTime;
            time = Math.Max(0, Math.Min(time, full));
            double prev = m_Time;
            m_Time = time;
            m_Complete = time >= full;
            if (!m_Started)
            {
                if (time <= m_Delay && time < full)
                    return;
                m_Started = true;
                Startup();
                if (fire)
                    DOTween.Call(m_OnStart);
                if (m_Killed)
                    return;
            }
            int step = StepAt(time, out float pos);
            if (fire && time > prev)
            {
                for (int s = StepAt(prev, out _); s < step; s++)
                {
                    Apply(s, m_Duration);
                    if (m_Killed)
                        return;
                    DOTween.Call(onStepComplete);
                    if (m_Killed || m_Time != time)
                        return;
                }
            }
            Apply(step, pos);
            if (m_Killed || !fire || !m_Complete || prev >= full)
                return;
            DOTween.Call(onStepComplete);
            if (!m_Killed && m_Time == time)
                DOTween.Call(m_OnComplete);
        }

        internal void Update(float deltaTime)
        {
            Goto(m_Time + deltaTime, true);
            if (m_Complete && m_AutoKill)
                KillNow();
        }

        internal void DoComplete()
        {
            if (m_Killed || m_Owner != null)
                return;
            if (m_Loops < 0)
            {
                // An endless loop has no end: only its current loop is shown finished.
                if (!m_Started)
                {
                    m_Started = true;
                    Startup();
                }
                Apply(StepAt(m_Time, out _), m_Duration);
                return;
            }
            Goto(FullTime, true);
            if (m_Complete && m_AutoKill)
                KillNow();
        }

        internal void DoRewind(bool includeDelay)
        {
            if (m_Killed || m_Owner != null)
                return;
            Goto(includeDelay ? 0 : m_Delay, false);
            m_Complete = false;
            m_Playing = false;
        }

        internal void DoRestart(bool includeDelay)
        {
            if (m_Killed || m_Owner != null)
                return;
            DoRewind(includeDelay);
            m_Playing = true;
        }
    }

    /// <summary>A tween of one value: `capture` reads the start, `set` writes the value at an eased fraction.</summary>
    public class Tweener : Tween
    {
        private readonly Action m_Capture;
        private readonly Action<float> m_Set;

        internal Tweener(UnityEngine.Object target, float duration, Action capture, Action<float> set)
        {
            m_Target = target;
            m_Duration = duration;
            m_Ease = Ease.OutQuad;
            m_Capture = capture;
            m_Set = set;
            DOTween.Add(this);
        }

        internal override void Startup()
        {
            m_Capture();
        }

        internal override void Apply(int step, float pos)
        {
            if (Killed())
                return;
            m_Set(DOTween.Evaluate(m_Ease, Fraction(step, pos)));
        }
    }

    /// <summary>Tweens and callbacks placed at times; it moves its children itself.</summary>
    public class Sequence : Tween
    {
        private class Item
        {
            public float m_At;
            public Tween m_Tween;
            public TweenCallback m_Callback;
        }

        private readonly List<Item> m_Items = new List<Item>();
        private float m_Position;
        private int m_Step;

        internal Sequence()
        {
            m_Ease = Ease.Linear;
            DOTween.Add(this);
        }

        internal void Add(float at, Tween tween, TweenCallback callback)
        {
            float end = at;
            if (tween != null)
            {
                tween.m_Owner = this;
                DOTween.s_Tweens.Remove(tween);
                end += tween.m_Loops < 0 ? tween.m_Delay + tween.m_Duration : (float)tween.FullTime;
            }
            m_Duration = Math.Max(m_Duration, end);
            // Kept in time order; items at the same time keep the order they were added in.
            int i = m_Items.Count;
            while (i > 0 && m_Items[i - 1].m_At > at)
                i--;
            m_Items.Insert(i, new Item { m_At = at, m_Tween = tween, m_Callback = callback });
        }

        internal override void Startup()
        {
        }

        internal override void KillNow()
        {
            base.KillNow();
            foreach (Item item in m_Items)
                item.m_Tween?.KillNow();
        }

        internal override void Apply(int step, float pos)
        {
            if (Killed())
                return;
            float position = Math.Max(0, Math.Min(m_Duration, DOTween.Evaluate(m_Ease, Fraction(step, pos)) * m_Duration));
            if (step != m_Step)
            {
                // A new Restart loop first puts every child back at its start.
                if (m_LoopType == LoopType.Restart)
                    MoveTo(0);
                m_Step = step;
            }
            MoveTo(position);
        }

        /// <summary>
        /// Moves the children to a position of one loop. Forward, the callbacks passed run (those at
        /// 0 when leaving 0); backward (yoyo, rewind) nothing runs and the children go back in reverse order.
        /// </summary>
        private void MoveTo(float position)
        {
            float prev = m_Position;
            m_Position = position;
            if (position >= prev)
            {
                for (int i = 0; i < m_Items.Count && !m_Killed; i++)
                {
                    Item item = m_Items[i];
                    if (item.m_Tween != null)
                        MoveChild(item, position, true);
                    else if (item.m_At <= position && (item.m_At > prev || item.m_At == 0 && prev == 0 && position > 0))
                        DOTween.Call(item.m_Callback);
                }
            }
            else
            {
                for (int i = m_Items.Count - 1; i >= 0; i--)
                {
                    if (m_Items[i].m_Tween != null)
                        MoveChild(m_Items[i], position, false);
                }
            }
        }

        private static void MoveChild(Item item, float position, bool fire)
        {
            Tween tween = item.m_Tween;
            double time = Math.Min(Math.Max(0, position - item.m_At), tween.m_Loops < 0 ? tween.m_Delay + tween.m_Duration : tween.FullTime);
            // Only a child whose own time changes is moved, so children sharing a value do not fight.
            if (!tween.m_Killed && time != tween.m_Time)
                tween.Goto(time, fire);
        }
    }
}
