// Stand-in replacement for the DOTween tween library, written from the game's calls:
// the settings, callbacks, sequence building and controls; all do nothing on a null tween.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
                t.m_Ease = ease;
            return t;
        }

        /// <summary>loops -1 (or any negative) repeats forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (t != null)
            {
                t.m_Loops = loops < 0 ? -1 : System.Math.Max(1, loops);
                t.m_LoopType = loopType;
            }
            return t;
        }

        /// <summary>The delay is waited once, before the first loop.</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null)
                t.m_Delay = delay;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null)
                t.m_AutoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.m_OnStart = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.onStepComplete = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.m_OnComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null && t != null)
                s.Add(s.m_Duration, t, null);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s != null && t != null)
                s.Add(atPosition, t, null);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null)
                s.m_Duration += interval;
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null && callback != null)
                s.Add(s.m_Duration, null, callback);
            return s;
        }

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            if (s != null && callback != null)
                s.Add(atPosition, null, callback);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null)
                t.m_Playing = false;
            return t;
        }

        /// <summary>Stops the tween for good; with `complete` it first jumps to its end and runs its callbacks.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.m_Killed)
                return;
            if (complete)
                t.DoComplete();
            t.KillNow();
        }

        /// <summary>Jumps to the end, running the callbacks passed on the way (those of a sequence's children too).</summary>
        public static void Complete(this Tween t)
        {
            t?.DoComplete();
        }

        /// <summary>Rewinds to the start values captured when it first played, then plays.</summary>
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            t?.DoRestart(includeDelay);
        }

        /// <summary>Puts the target back at the start values (if it has started) and pauses.</summary>
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            t?.DoRewind(includeDelay);
        }
    }
}
