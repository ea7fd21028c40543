// Stand-in for the Unity engine: Transform and RectTransform. Positions add up the parents' local
// positions; rotation and scale take no part in the position maths.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    /// <summary>
    /// Reparenting keeps world position and rotation but, unlike Unity, leaves localScale
    /// untouched; a root transform reports sibling index 0 and ignores SetSiblingIndex, where Unity
    /// orders the scene's root objects.
    /// </summary>
    public class Transform : Component {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        public Transform parent => m_Parent;

        public Transform root => m_Parent == null ? this : m_Parent.root;

        // True for the transform itself too, as in Unity.
        public bool IsChildOf(Transform parent) => this == parent || (m_Parent != null && m_Parent.IsChildOf(parent));

        public Vector3 position {
            get => m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition;
            set => m_LocalPosition = m_Parent == null ? value : value - m_Parent.position;
        }

        public Quaternion rotation {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Difference(value, m_Parent.rotation);
        }

        public Vector3 localScale {
            get => m_LocalScale;
            set => m_LocalScale = value;
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays) {
            if (ReferenceEquals(parent, m_Parent)) return;
            var worldPosition = position;
            var worldRotation = rotation;
            m_Parent?.m_Children.Remove(this);
            m_Parent = parent;
            parent?.m_Children.Add(this);
            if (worldPositionStays) {
                position = worldPosition;
                rotation = worldRotation;
            }
            Engine.Refresh(m_GameObject);
        }

        public int GetSiblingIndex() => m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this);

        public void SetSiblingIndex(int index) {
            if (m_Parent == null) return;
            var siblings = m_Parent.m_Children;
            siblings.Remove(this);
            siblings.Insert(Math.Clamp(index, 0, siblings.Count), this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
    }

    public sealed class RectTransform : Transform {
        internal Vector2 m_SizeDelta = new Vector2(100, 100);

        internal RectTransform() { }

        // No anchors or pivots: the anchored position is the local position's x and y.
        public Vector2 anchoredPosition {
            get => new Vector2(m_LocalPosition.x, m_LocalPosition.y);
            set => m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z);
        }

        public Vector2 sizeDelta {
            get => m_SizeDelta;
            set => m_SizeDelta = value;
        }
    }

    public static class RectTransformUtility {
        // The screen point mapped to the world (less the screen centre), less the rect's world position.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
            // Ignores the camera and always returns true; Unity returns false when the point's ray
            // misses the rect's plane.
            localPoint = screenPoint - Engine.ScreenCentre - (Vector2)rect.position;
            return true;
        }
    }
}
