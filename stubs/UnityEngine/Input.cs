// Stand-in for the Unity engine: Input (set by the driver through Engine), Touch, Screen and Camera.
namespace UnityEngine {
    public static class Input {
        internal static bool s_Held, s_Down, s_Up;
        internal static Vector3 s_MousePosition;
        internal static Touch[] s_Touches = new Touch[0];
        internal static Vector3 s_Acceleration;

        public static bool GetMouseButton(int button) => button == 0 && s_Held;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_Down;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_Up;
        public static Vector3 mousePosition => s_MousePosition;
        public static Touch[] touches => (Touch[])s_Touches.Clone();
        public static Vector3 acceleration => s_Acceleration;

        internal static void EndFrame() {
            s_Down = s_Up = false;
        }

        internal static void Reset() {
            s_Held = s_Down = s_Up = false;
            s_MousePosition = Vector3.zero;
            s_Touches = new Touch[0];
            s_Acceleration = Vector3.zero;
        }
    }

    public struct Touch {
        public Vector2 position { get; set; }
    }

    public static class Screen {
        public static int width => 640;
        public static int height => 1136;
    }

    public sealed class Camera : Behaviour {
        static Camera s_Main;

        // The one camera, made on first use (and again after Engine.Reset).
        public static Camera main {
            get {
                if (s_Main == null) s_Main = Engine.NewSceneComponent<Camera>("Main Camera");
                return s_Main;
            }
        }

        // World point = screen point less the screen centre.
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            new Vector3(position.x - Engine.ScreenCentre.x, position.y - Engine.ScreenCentre.y, position.z);
    }
}
