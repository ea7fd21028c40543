// Stand-in for the Unity engine: the player loop (Awake/OnEnable/Start/FixedUpdate/Update/coroutines/
// LateUpdate/OnGUI), Time, and the driver API that the player program and the tests share.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        /// <summary>
        /// Every frame lasts exactly this much unscaled time (1/64 = 0.015625 s), where Unity
        /// measures each frame's real time.
        /// </summary>
        public const float FrameTime = 1f / 64f;
        public static readonly Vector2 ScreenCentre = new Vector2(320, 568);

        // Every log line (message, stack trace, type), whatever Application.RegisterLogCallback holds.
        public static event Action<string, string, LogType> LogReceived;

        public static IReadOnlyList<GuiEntry> GuiRecord => GUI.s_Record;

        internal static bool s_BuildingPrefab;
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Enabled = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static int s_FrameCount;
        static double s_FixedAccumulator;
        static bool s_Logging;
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        // ---- driver API ----

        public static void Reset() {
            // Scene objects go silently: no OnDisable/OnDestroy, so no script runs on a torn-down scene.
            foreach (var go in s_Objects) {
                go.m_Destroyed = true;
                foreach (var c in go.m_Components) c.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_Enabled.Clear();
            s_Coroutines.Clear();
            s_FrameCount = 0;
            s_FixedAccumulator = 0;
            Time.Reset();
            Input.Reset();
            Application.s_LogCallback = null;
            LogReceived = null;
            GUI.Reset();
        }

        public static void Frame() {
            s_FrameCount++;
            Time.s_DeltaTime = FrameTime * Time.timeScale;
            Time.s_Time += Time.s_DeltaTime;

            RunStarts();
            s_FixedAccumulator += Time.s_DeltaTime;
            // With the 0.02 fixed step and 0.015625 s a frame at timeScale 1, FixedUpdate runs on
            // 25 of every 32 frames; nothing caps the steps a large timeScale brings, as Unity's
            // Time.maximumDeltaTime does.
            while (s_FixedAccumulator >= Time.fixedDeltaTime - 1e-7) {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.s_InFixedUpdate = true;
                CallAll("FixedUpdate");
                Time.s_InFixedUpdate = false;
            }
            CallAll("Update");
            ResumeCoroutines();
            CallAll("LateUpdate");
            // As in Unity, a click has an OnGUI pass of its own, and the repaint after it draws its result.
            for (int pass = GUI.s_PendingClicks.Count > 0 ? 2 : 1; pass > 0; pass--) {
                GUI.BeginPass();
                CallAll("OnGUI");
                GUI.EndPass();
            }
            Input.EndFrame();
        }

        // Frames for that much unscaled time: seconds / FrameTime, rounded up, at least one.
        public static void Run(float seconds) {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4));
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Press(Vector2 screen) {
            Input.s_Held = true;
            Input.s_Down = true;
            Input.s_MousePosition = screen;
        }

        public static void Release() {
            Input.s_Held = false;
            Input.s_Up = true;
        }

        public static void SetTouches(params Vector2[] screen) {
            Input.s_Touches = Array.ConvertAll(screen ?? new Vector2[0], p => new Touch { position = p });
        }

        public static void SetAcceleration(Vector3 a) {
            Input.s_Acceleration = a;
        }

        public static void Pause(bool paused) {
            foreach (var mb in LiveComponents(typeof(MonoBehaviour)))
                if (((MonoBehaviour)mb).m_Awoken && mb.m_GameObject.IsLive)
                    Call((MonoBehaviour)mb, "OnApplicationPause", paused);
        }

        public static void ClickGui(string label) {
            GUI.s_PendingClicks.Add(label);
        }

        // Live components of a type in the scene, in hierarchy order, those active in hierarchy first.
        public static List<Component> FindAll(Type t) {
            var all = LiveComponents(t);
            var result = all.FindAll(c => c.m_GameObject.activeInHierarchy);
            result.AddRange(all.FindAll(c => !c.m_GameObject.activeInHierarchy));
            return result;
        }

        // ---- the engine's own plumbing ----

        // A scene object with that component, even when asked for while a prefab is being built.
        internal static T NewSceneComponent<T>(string name) where T : Component {
            bool building = s_BuildingPrefab;
            s_BuildingPrefab = false;
            try {
                return new GameObject(name).AddComponent<T>();
            } finally {
                s_BuildingPrefab = building;
            }
        }

        static List<Component> LiveComponents(Type t) {
            s_Objects.RemoveAll(go => go.m_Destroyed);
            var list = new List<Component>();
            foreach (var go in s_Objects)
                if (go.m_Transform.m_Parent == null) Collect(go, t, list);
            return list;
        }

        static void Collect(GameObject go, Type t, List<Component> list) {
            foreach (var c in go.m_Components)
                if (!c.m_Destroyed && t.IsInstanceOfType(c)) list.Add(c);
            foreach (var child in go.m_Transform.m_Children) Collect(child.m_GameObject, t, list);
        }

        internal static void Log(string message, string stackTrace, LogType type) {
            if (s_Logging) return; // a log from inside a log handler is dropped, not looped
            s_Logging = true;
            try {
                try { Application.s_LogCallback?.Invoke(message, stackTrace, type); } catch (Exception) { }
                try { LogReceived?.Invoke(message, stackTrace, type); } catch (Exception) { }
            } finally {
                s_Logging = false;
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters) {
            var key = (type, name, parameters);
            if (s_Methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition) {
                        found = m;
                        break;
                    }
            return s_Methods[key] = found;
        }

        // Calls a Unity message on a script; its exception is logged, as Unity does, and goes no further.
        internal static object Call(MonoBehaviour mb, string message, params object[] args) {
            var method = FindMethod(mb.GetType(), message, args.Length);
            if (method == null) return null;
            try {
                return method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
            } catch (Exception ex) {
                Debug.LogException(ex);
                return null;
            }
        }

        static MonoBehaviour[] EnabledSnapshot() {
            s_Enabled.RemoveAll(mb => {
                if (mb.m_EnabledState && !mb.m_Destroyed) return false;
                mb.m_Listed = false;
                return true;
            });
            return s_Enabled.ToArray();
        }

        static void RunStarts() {
            // Objects made by a Start get theirs in the same frame, before any Update.
            for (bool again = true; again;) {
                again = false;
                foreach (var mb in EnabledSnapshot()) {
                    if (mb.m_Started || !mb.m_EnabledState || mb.m_Destroyed) continue;
                    mb.m_Started = again = true;
                    if (Call(mb, "Start") is IEnumerator routine && mb.m_GameObject.IsLive) mb.StartCoroutine(routine);
                }
            }
        }

        static void CallAll(string message) {
            foreach (var mb in EnabledSnapshot())
                if (mb.m_EnabledState && mb.m_Started && !mb.m_Destroyed && FindMethod(mb.GetType(), message, 0) != null)
                    Call(mb, message);
        }

        // Brings a subtree's scripts in line with their state: Awake once live, OnEnable/OnDisable as
        // they become enabled-and-live or stop being so; coroutines stop when not live.
        internal static void Refresh(GameObject go) {
            if (go.m_Destroyed || go.m_Prefab) return;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb) RefreshBehaviour(mb);
            foreach (var child in go.m_Transform.m_Children.ToArray()) Refresh(child.m_GameObject);
        }

        internal static void RefreshBehaviour(MonoBehaviour mb) {
            if (mb.m_Destroyed) return;
            var go = mb.m_GameObject;
            if (!mb.m_Awoken && go.IsLive) {
                mb.m_Awoken = true;
                Call(mb, "Awake");
                if (mb.m_Destroyed) return;
            }
            bool live = go.IsLive;
            if (live && mb.m_Enabled && !mb.m_EnabledState) {
                mb.m_EnabledState = true;
                if (!mb.m_Listed) {
                    mb.m_Listed = true;
                    s_Enabled.Add(mb);
                }
                Call(mb, "OnEnable");
            } else if (!(live && mb.m_Enabled) && mb.m_EnabledState) {
                mb.m_EnabledState = false;
                Call(mb, "OnDisable");
            }
            if (!live) mb.StopAllCoroutines();
        }

        internal static void DestroyGameObject(GameObject go) {
            if (go.m_Prefab && !s_BuildingPrefab) {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            var all = new List<GameObject>();
            Subtree(go, all);
            foreach (var g in all) g.m_Destroying = true;
            foreach (var g in all)
                foreach (var c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb) RefreshBehaviour(mb);
            foreach (var g in all)
                foreach (var c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy");
            go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
            go.m_Transform.m_Parent = null;
            foreach (var g in all) {
                g.m_Destroyed = true;
                foreach (var c in g.m_Components) c.m_Destroyed = true;
            }
        }

        static void Subtree(GameObject go, List<GameObject> all) {
            if (go.m_Destroyed || go.m_Destroying) return;
            all.Add(go);
            foreach (var child in go.m_Transform.m_Children) Subtree(child.m_GameObject, all);
        }

        internal static void DestroyComponent(Component c) {
            if (c is MonoBehaviour mb) {
                if (mb.m_EnabledState) {
                    mb.m_EnabledState = false;
                    Call(mb, "OnDisable");
                }
                if (mb.m_Awoken) Call(mb, "OnDestroy");
                mb.StopAllCoroutines();
            }
            c.m_Destroyed = true;
            c.m_GameObject.m_Components.Remove(c);
        }

        // Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds scaled time, an
        // IEnumerator runs nested at once, a Coroutine is waited for.
        internal static void StepCoroutine(Coroutine co) {
            co.m_LastFrame = s_FrameCount;
            while (!co.m_Done) {
                if (co.m_Stack.Count == 0) {
                    co.m_Done = true;
                    return;
                }
                var routine = co.m_Stack.Peek();
                bool moved;
                try {
                    moved = routine.MoveNext();
                } catch (Exception ex) {
                    co.m_Done = true;
                    Debug.LogException(ex);
                    return;
                }
                if (!moved) {
                    co.m_Stack.Pop();
                    continue;
                }
                switch (routine.Current) {
                    case WaitForSeconds wait:
                        co.m_WaitUntil = Time.s_Time + wait.m_Seconds;
                        return;
                    case IEnumerator nested:
                        co.m_Stack.Push(nested);
                        continue;
                    case Coroutine other:
                        co.m_WaitFor = other;
                        return;
                    // Any other yielded value waits one frame here; in Unity WaitForEndOfFrame
                    // resumes at the end of the same frame and WaitForFixedUpdate after the next
                    // fixed step.
                    default:
                        return;
                }
            }
        }

        static void ResumeCoroutines() {
            foreach (var co in s_Coroutines.ToArray()) {
                if (co.m_Done) continue;
                if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.IsLive) {
                    co.m_Done = true;
                    continue;
                }
                if (co.m_LastFrame == s_FrameCount || Time.s_Time < co.m_WaitUntil) continue;
                if (co.m_WaitFor != null && !co.m_WaitFor.m_Done) continue;
                co.m_WaitUntil = float.NegativeInfinity;
                co.m_WaitFor = null;
                StepCoroutine(co);
            }
            s_Coroutines.RemoveAll(co => co.m_Done);
        }
    }

    public sealed class GuiEntry {
        public string Kind { get; internal set; }
        public string Text { get; internal set; }
        public Color Color { get; internal set; }
        public bool Value { get; internal set; }

        public override string ToString() => Kind + " \"" + Text + "\" " + Color + (Kind == "toggle" ? " " + Value : "");
    }

    public static class Time {
        internal static float s_Time, s_DeltaTime;
        internal static bool s_InFixedUpdate;
        static float s_TimeScale = 1f;

        public static float time => s_Time;
        // Inside FixedUpdate, as in Unity, deltaTime is the fixed step.
        public static float deltaTime => s_InFixedUpdate ? fixedDeltaTime : s_DeltaTime;
        /// <summary>
        /// Fixed at 0.02 with no setter; in Unity 0.02 is only the default and the property can be
        /// set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;

        public static float timeScale {
            get => s_TimeScale;
            set => s_TimeScale = Math.Max(0f, value);
        }

        internal static void Reset() {
            s_Time = s_DeltaTime = 0;
            s_InFixedUpdate = false;
            s_TimeScale = 1f;
        }
    }
}
