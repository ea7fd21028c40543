// Stand-in for the Unity engine: GameObject (components, activation) and the RequireComponent attribute.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class GameObject : Object {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        // Part of a loaded prefab asset: outside the scene, so no Awake/Update.
        [NonSerialized] internal bool m_Prefab;
        [NonSerialized] internal bool m_Destroying;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Transform()) { }

        internal GameObject(string name, Transform transform) {
            m_Name = name;
            m_Prefab = Engine.s_BuildingPrefab;
            if (transform != null) {
                transform.m_GameObject = this;
                m_Transform = transform;
                m_Components.Add(transform);
            }
            if (!m_Prefab) Engine.s_Objects.Add(this);
        }

        public Transform transform => m_Transform;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);

        // In the scene, active and not being destroyed: its behaviours run.
        internal bool IsLive => !m_Destroyed && !m_Destroying && !m_Prefab && activeInHierarchy;

        public void SetActive(bool value) {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type) {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list) {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.m_Components)
                if (!c.m_Destroyed && c is T t) list.Add(t);
            foreach (var child in go.m_Transform.m_Children) Collect(child.m_GameObject, includeInactive, list);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType) {
            if (componentType == typeof(Transform)) return m_Transform;
            if (componentType == typeof(RectTransform))
                return m_Transform as RectTransform ?? ReplaceTransform();
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb) Engine.RefreshBehaviour(mb);
            return c;
        }

        // As in Unity, adding a RectTransform turns the plain Transform into one, keeping its place.
        RectTransform ReplaceTransform() {
            var old = m_Transform;
            var rt = new RectTransform {
                m_GameObject = this,
                m_LocalPosition = old.m_LocalPosition,
                m_LocalRotation = old.m_LocalRotation,
                m_LocalScale = old.m_LocalScale,
                m_Parent = old.m_Parent,
            };
            rt.m_Children.AddRange(old.m_Children);
            foreach (var child in rt.m_Children) child.m_Parent = rt;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            m_Components[m_Components.IndexOf(old)] = rt;
            m_Transform = rt;
            old.m_Destroyed = true;
            return rt;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute {
        public Type m_Type0;

        /// <summary>
        /// Only the one-type form exists in this stub. Unity's RequireComponent also takes two or
        /// three types, in m_Type1 and m_Type2.
        /// </summary>
        public RequireComponent(Type requiredComponent) {
            m_Type0 = requiredComponent;
        }
    }
}
