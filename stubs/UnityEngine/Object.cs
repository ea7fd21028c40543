// Stand-in for the Unity engine: Object (null once destroyed, Instantiate, Destroy), Component, Behaviour,
// MonoBehaviour with its coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] internal string m_Name = "";

        public string name {
            get => this is Component c && !ReferenceEquals(c.m_GameObject, null) ? c.m_GameObject.m_Name : m_Name;
            set {
                if (this is Component c && !ReferenceEquals(c.m_GameObject, null)) c.m_GameObject.m_Name = value;
                else m_Name = value;
            }
        }

        // Unity's "fake null": a destroyed object compares equal to null and reads as false.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

        public static implicit operator bool(Object exists) => !IsNull(exists);

        public static bool operator ==(Object x, Object y) {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

        // Copies a GameObject with its children and components (or a component's GameObject), references
        // inside the copy pointing at the copy; the copy is in the scene and gets Awake/OnEnable at once.
        public static T Instantiate<T>(T original) where T : Object {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return (T)(Object)Cloner.Clone(go, null);
            if (original is Component c) {
                var map = new Dictionary<Object, Object>();
                Cloner.Clone(c.gameObject, map);
                return (T)map[c];
            }
            // Any other Object gets a shallow MemberwiseClone here. Reference fields, arrays and
            // lists stay shared with the original, and [NonSerialized] fields are copied too.
            // Unity instead copies only serialized data into a fresh instance.
            var copy = (T)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        // Immediate, unlike Unity's end-of-frame destroy: the object reads as null at once.
        public static void Destroy(Object obj) {
            if (IsNull(obj)) return;
            if (obj is GameObject go) Engine.DestroyGameObject(go);
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component c) Engine.DestroyComponent(c);
            else obj.m_Destroyed = true;
        }
    }

    public class Component : Object {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.m_Transform;

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component {
        internal bool m_Enabled = true;

        public bool enabled {
            get => m_Enabled;
            set {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb) Engine.RefreshBehaviour(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour {
        // Lifecycle state: Awake called, OnEnable state (enabled and live), Start called.
        [NonSerialized] internal bool m_Awoken, m_EnabledState, m_Started, m_Listed;

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);

        public Coroutine StartCoroutine(string methodName) {
            var method = Engine.FindMethod(GetType(), methodName, 0);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType)) {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            return StartCoroutine(routine, methodName);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName) {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!m_GameObject.IsLive) {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = this, m_Name = methodName };
            co.m_Stack.Push(routine);
            Engine.s_Coroutines.Add(co);
            Engine.StepCoroutine(co);
            return co;
        }

        public void StopCoroutine(string methodName) {
            foreach (var co in Engine.s_Coroutines)
                if (co.m_Owner == this && co.m_Name == methodName) co.m_Done = true;
        }

        public void StopAllCoroutines() {
            foreach (var co in Engine.s_Coroutines)
                if (ReferenceEquals(co.m_Owner, this)) co.m_Done = true;
        }
    }

    public class YieldInstruction {
    }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds) {
            m_Seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour m_Owner;
        internal string m_Name;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal float m_WaitUntil = float.NegativeInfinity;
        internal Coroutine m_WaitFor;
        internal bool m_Done;
        internal int m_LastFrame;

        internal Coroutine() { }
    }

    // Deep copy for Instantiate. Engine types copy all their fields but the [NonSerialized] bookkeeping;
    // scripts copy what Unity serializes (public or [SerializeField] fields of serializable types), the
    // rest keeping their initial values, as a fresh instance has them.
    static class Cloner {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static GameObject Clone(GameObject original, Dictionary<Object, Object> map) {
            map = map ?? new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            var root = CopyTree(original, map, pairs);
            root.m_Name = original.m_Name + "(Clone)";
            foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);
            Engine.Refresh(root);
            return root;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs) {
            var dst = new GameObject(src.m_Name, null) { m_ActiveSelf = src.m_ActiveSelf };
            map[src] = dst;
            foreach (var comp in src.m_Components) {
                if (comp.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(comp.GetType(), true);
                copy.m_GameObject = dst;
                if (copy is Transform t) dst.m_Transform = t;
                dst.m_Components.Add(copy);
                map[comp] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(comp, copy));
            }
            foreach (var child in src.m_Transform.m_Children) {
                var childCopy = CopyTree(child.m_GameObject, map, pairs);
                childCopy.m_Transform.m_Parent = dst.m_Transform;
                dst.m_Transform.m_Children.Add(childCopy.m_Transform);
            }
            return dst;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map) {
            foreach (var f in Fields(src.GetType()))
                f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static FieldInfo[] Fields(Type type) {
            if (s_Fields.TryGetValue(type, out var cached)) return cached;
            var list = new List<FieldInfo>();
            var engine = typeof(Object).Assembly;
            for (var t = type; t != null && t != typeof(object); t = t.BaseType) {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
                    if (t.Assembly == engine || ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType)))
                        list.Add(f);
                }
            }
            return s_Fields[type] = list.ToArray();
        }

        static bool Serializable(Type t) {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsInterface;
        }

        static object Remap(object value, Dictionary<Object, Object> map) {
            switch (value) {
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array array: {
                    var copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                    return copy;
                }
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>): {
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(Remap(item, map));
                    return copy;
                }
                // A field holding a [Serializable] class or struct instance comes back as-is. The
                // copy therefore shares a class instance with the original, and Object references
                // inside such values are not remapped. Unity copies these fields by value.
                default:
                    return value;
            }
        }
    }
}
