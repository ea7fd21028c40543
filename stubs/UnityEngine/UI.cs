// Stand-in for the Unity engine: the uGUI components (Graphic, Image, Text, RawImage, Button,
// GraphicRaycaster) and Canvas.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine {
    /// <summary>
    /// Gives the canvas and the raycaster Camera.main as their camera: Unity's Canvas.worldCamera
    /// is a settable property that is null until assigned, and here it has no setter.
    /// </summary>
    public sealed class Canvas : Behaviour {
        public Camera worldCamera => Camera.main;
    }
}

namespace UnityEngine.UI {
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour {
        internal Color m_Color = Color.white;
        internal bool m_RaycastTarget = true;

        public virtual Color color {
            get => m_Color;
            set => m_Color = value;
        }

        public virtual bool raycastTarget {
            get => m_RaycastTarget;
            set => m_RaycastTarget = value;
        }

        public RectTransform rectTransform => transform as RectTransform;

        // Unity's ICanvasRaycastFilter hook: a hit inside the rect counts only if this agrees.
        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) => true;
    }

    public abstract class MaskableGraphic : Graphic {
    }

    public class Image : MaskableGraphic {
        internal Sprite m_Sprite, m_OverrideSprite;
        internal float m_FillAmount = 1f;

        public Sprite sprite {
            get => m_Sprite;
            set => m_Sprite = value;
        }

        public Sprite overrideSprite {
            get => m_OverrideSprite != null ? m_OverrideSprite : m_Sprite;
            set => m_OverrideSprite = value;
        }

        public float fillAmount {
            get => m_FillAmount;
            set => m_FillAmount = Mathf.Clamp01(value);
        }

        // The rect takes the shown sprite's size.
        public void SetNativeSize() {
            var shown = overrideSprite;
            if (shown != null) rectTransform.sizeDelta = shown.rect.size;
        }
    }

    public class Text : MaskableGraphic {
        internal string m_Text = "";

        public virtual string text {
            get => m_Text;
            set => m_Text = value ?? "";
        }
    }

    public class RawImage : MaskableGraphic {
    }

    public class Selectable : UIBehaviour {
        internal bool m_Interactable = true;

        public bool interactable {
            get => m_Interactable;
            set => m_Interactable = value;
        }
    }

    public class Button : Selectable {
    }

    public class GraphicRaycaster : BaseRaycaster {
        public Camera eventCamera => Camera.main;

        // Hits the active, enabled, raycast-target graphics under this raycaster's root whose rect
        // (world position ± sizeDelta/2) holds the point and whose IsRaycastLocationValid agrees,
        // topmost (later in hierarchy order) first.
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) {
            var screen = eventData.position;
            var world = screen - Engine.ScreenCentre;
            var graphics = new List<Graphic>();
            // Unity's raycaster tests only the graphics on its own canvas; this walk starts at the
            // transform's root, so it also takes graphics that sit beside the canvas under that
            // root.
            Collect(transform.root, graphics);
            for (int i = graphics.Count - 1; i >= 0; i--) {
                var g = graphics[i];
                if (!g.enabled || !g.raycastTarget) continue;
                var rt = g.rectTransform;
                var centre = (Vector2)rt.position;
                var half = rt.sizeDelta / 2;
                // The rect is as large as its scale and its parents' scales make it.
                for (Transform t = rt; t != null; t = t.parent) half = new Vector2(half.x * t.localScale.x, half.y * t.localScale.y);
                if (half.x == 0 || half.y == 0) continue;
                if (Math.Abs(world.x - centre.x) > Math.Abs(half.x) || Math.Abs(world.y - centre.y) > Math.Abs(half.y)) continue;
                if (!g.IsRaycastLocationValid(screen, eventCamera)) continue;
                resultAppendList.Add(new RaycastResult { gameObject = g.gameObject, module = this, index = resultAppendList.Count });
            }
        }

        static void Collect(Transform t, List<Graphic> graphics) {
            if (t.m_Destroyed || !t.m_GameObject.m_ActiveSelf) return;
            foreach (var c in t.m_GameObject.m_Components)
                if (c is Graphic g && !g.m_Destroyed) graphics.Add(g);
            foreach (var child in t.m_Children) Collect(child, graphics);
        }
    }
}
