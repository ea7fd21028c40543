/*
 * An on-screen debug console drawn with IMGUI. Awake registers a callback that adds every log
 * message to a list, and OnGUI draws that list in a window at the top quarter of the screen, with
 * Clear, Close and Collapse controls. Close only hides the window: logging goes on, and a later
 * error or exception shows the window again. OnDestroy unregisters the callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class LogToScreen : MonoBehaviour {
    /// <summary>
    /// There is one colour for each of the five LogType values, so the lookup while drawing always
    /// finds an entry.
    /// </summary>
    Dictionary<LogType, Color> logTypeColors = new Dictionary<LogType, Color>(){ {LogType.Assert, Color.white},
                                                                                 {LogType.Error, Color.red},
                                                                                     {LogType.Exception, Color.red},
                                                                                 {LogType.Log, Color.white},
                                                                                 {LogType.Warning, Color.yellow},};
    struct Log {
        public string message;
        public string stackTrace;
        public LogType type;
    }
    /// <summary>
    /// Awake sets this again from the current screen: full width and a quarter of the height. For
    /// example, a 1080x1920 screen gives a 1080x480 window.
    /// </summary>
    static Rect windowRect = new Rect(0, 0, Screen.width, Screen.height / 4);
    static readonly GUIContent clearLabel = new GUIContent("Clear", "Clear the contents of the console.");
    static readonly GUIContent collapseLabel = new GUIContent("Collapse", "Hide repeated messages.");
    static readonly GUIContent closeLabel = new GUIContent("Close", "Hide Consolo.");
    List<Log> logs = new List<Log>();
    Vector2 scrollPosition;
    bool collapse=false;
    public  bool m_DrawWindow = true;
    void Awake () {

        // Every log goes through HandleLog from here on, even while the window is hidden, until
        // the console is destroyed.
        Application.RegisterLogCallback(HandleLog);
        windowRect = new Rect(0, 0, Screen.width, Screen.height / 4);
    }
    void OnDestroy () {
        Application.RegisterLogCallback(null);
    }
    void OnGUI () {
        // These font and scrollbar sizes are written into the shared GUI.skin on every OnGUI call,
        // before the window is drawn.
        GUI.skin.label.fontSize=30;
        GUI.skin.toggle.fontSize =GUI.skin.button.fontSize =40 ;
        GUI.skin.verticalScrollbar.fixedWidth = GUI.skin.verticalScrollbarThumb.fixedWidth = GUI.skin.horizontalScrollbar.fixedHeight = GUI.skin.horizontalScrollbarThumb.fixedHeight= 50;
        GUI.skin.toggle.fixedWidth = 200;
        if (m_DrawWindow) {
            // GUILayout.Window returns the rectangle after any dragging by the user, so storing it
            // keeps the window where it was moved.
            windowRect = GUILayout.Window(1, windowRect, DrawConsoleWindow, "Console");
        }
    }
    void DrawConsoleWindow (int windowID) {
        DrawLogsList();
        DrawToolbar();
    }

    void DrawLogsList () {
        scrollPosition = GUILayout.BeginScrollView(scrollPosition);

        for (int i = 0; i < logs.Count; i++) {
            var log = logs[ i ];
            // Collapse hides a message only when it equals the one just before it. For example, A,
            // A, B, A is shown as A, B, A.
            if (collapse && i > 0) {
                string message = logs[ i - 1 ].message;
                if (log.message == message) {
                    continue;
                }
            }

            GUI.skin.label.normal.textColor = logTypeColors[ log.type ];

            // Only Error entries show their stack trace; Exception, Assert, Warning and Log
            // entries show the message alone.
            if (log.type == LogType.Error) {
                GUILayout.Label(log.message + "\n" + log.stackTrace);

            } else {

                GUILayout.Label(log.message);
            }

        }
        GUILayout.EndScrollView();
    }
    void DrawToolbar () {
        GUILayout.BeginHorizontal();
        if (GUILayout.Button(clearLabel)) {
            // Entries otherwise grow without limit; Clear is the only thing that empties the list.
            logs.Clear();
        }
        if (GUILayout.Button(closeLabel)) {
            m_DrawWindow = false;
        }
        collapse = GUILayout.Toggle(collapse, collapseLabel);



        GUILayout.EndHorizontal();
    }

    void HandleLog (string message, string stackTrace, LogType type) {
        if (!m_DrawWindow) {
            // A hidden console opens again only for an Error or Exception. Once visible, it stays
            // visible until Close is pressed.
            m_DrawWindow = type == LogType.Exception || type == LogType.Error;
        }
        logs.Add(new Log() { message = message, stackTrace = stackTrace, type = type });

    }
}
