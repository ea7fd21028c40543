// Stands in for the Unity player: boots the game as its boot scene would (GameManager on a new
// GameObject), runs the engine stand-in's frames and plays typed commands, one a line (README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Everything it reports goes to the one TextWriter it is given: echoed commands, log lines,
/// refusals, windows that open or close, and show dumps.
/// </summary>
public class Player
{
    private readonly TextWriter m_Out;

    public Player(TextWriter output)
    {
        m_Out = output;
    }

    public static void Main(string[] args)
    {
        // The first argument names a command file, otherwise standard input is read; the game
        // boots before the first line and the loop ends at end of input.
        var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        var player = new Player(Console.Out);
        player.Boot();
        string line;
        while ((line = input.ReadLine()) != null)
            player.Run(line);
    }

    public void Boot()
    {
        // Reset must come first because it clears Engine.LogReceived, so a handler added before it
        // would be dropped; KillAll drops tweens left from an earlier run.
        Engine.Reset();
        DOTween.KillAll();
        // Plain logs print as "log: text"; other types print under their LogType name, such as
        // "Error: text".
        Engine.LogReceived += (message, stackTrace, type) =>
            m_Out.WriteLine(type == LogType.Log ? "log: " + message : type + ": " + message);
        var before = OpenWindows();
        new GameObject("GameManager").AddComponent<GameManager>();
        // 0.1 s at FrameTime 1/64 is 6.4 frames, rounded up to 7.
        Engine.Run(0.1f);
        PrintWindowChanges(before);
    }

    /// <summary>
    /// Plays one command line; blank lines and lines starting with # are skipped.
    /// </summary>
    public void Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
            return;
        m_Out.WriteLine("> " + line);
        var before = OpenWindows();
        // Empty entries are dropped, so repeated spaces do not shift arguments; the trimmed line
        // is not empty, so words[0] always exists.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            Play(words);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            m_Out.WriteLine("bad command: " + e.Message);
        }
        // Runs after a failure too, so windows a half-played command opened or closed are still
        // reported.
        PrintWindowChanges(before);
    }

    private void Play(string[] words)
    {
        // Most commands apply their input and then play one Engine.Frame so scripts see it; wait
        // plays several and show none.
        switch (words[0])
        {
            case "tap": Tap(words[1], words.Length > 2 ? Number(words[2]) : (float?)null); break;
            // drag Type 100 0 moves 10 px a step over the default 10 steps; a given step count is
            // truncated to an int.
            case "drag": Drag(words[1], new Vector2(Number(words[2]), Number(words[3])), words.Length > 4 ? (int)Number(words[4]) : 10); break;
            case "press": Engine.Press(new Vector2(Number(words[1]), Number(words[2]))); Engine.Frame(); break;
            case "release": Engine.Release(); Engine.Frame(); break;
            case "touch":
                // Numbers are read as (n - 1) / 2 x y pairs, so a trailing odd one is ignored:
                // touch 1 2 3 gives one touch at (1, 2).
                Engine.SetTouches(Enumerable.Range(0, (words.Length - 1) / 2).Select(i => new Vector2(Number(words[1 + i * 2]), Number(words[2 + i * 2]))).ToArray());
                Engine.Frame();
                break;
            case "untouch": Engine.SetTouches(); Engine.Frame(); break;
            case "tilt": Engine.SetAcceleration(new Vector3(Number(words[1]), Number(words[2]), 0)); Engine.Frame(); break;
            case "op": Operation(words.Skip(1)); break;
            case "wait": Engine.Run(Number(words[1])); break;
            // The rest of the line, with its spaces collapsed to single ones, is the label of the
            // GUI control clicked in the next frame's OnGUI pass.
            case "gui": Engine.ClickGui(string.Join(" ", words.Skip(1))); Engine.Frame(); break;
            case "pause": Engine.Pause(true); Engine.Frame(); break;
            case "resume": Engine.Pause(false); Engine.Frame(); break;
            case "show": Show(); break;
            default: m_Out.WriteLine("unknown command: " + words[0]); break;
        }
    }

    private static float Number(string word)
    {
        // Invariant culture, so 0.5 parses the same under every locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Runs the handler a button would run, on the shown object of that type.
    /// </summary>
    private void Tap(string handler, float? argument)
    {
        // The last dot splits type from method, so a namespaced type keeps its dots; with no dot,
        // Substring(0, -1) throws an ArgumentException that Run reports.
        var dot = handler.LastIndexOf('.');
        var target = Live(handler.Substring(0, dot));
        if (target == null || Refused(target))
            return;
        // Only public methods match, by name and by parameter count: one when a number was given,
        // none otherwise; the parameter's type is not checked.
        var method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == handler.Substring(dot + 1) && m.GetParameters().Length == (argument.HasValue ? 1 : 0));
        if (method == null)
        {
            m_Out.WriteLine("no handler " + handler);
            return;
        }
        // The number goes in truncated to int; DoNotWrapExceptions lets Handle log the handler's
        // own exception rather than a TargetInvocationException.
        Handle(() => method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, argument.HasValue ? new object[] { (int)argument.Value } : null, null));
        Engine.Frame();
    }

    /// <summary>
    /// Begins a drag at the component's place on screen, drags it in equal steps (a frame each)
    /// and ends the drag.
    /// </summary>
    private void Drag(string typeName, Vector2 move, int steps)
    {
        var target = Live(typeName);
        if (target == null || Refused(target))
            return;
        // Positions count from the screen centre, so an object at (0, 0) starts the drag at (320,
        // 568).
        var start = (Vector2)target.transform.position + Engine.ScreenCentre;
        var data = new PointerEventData(EventSystem.current) { position = start, pressPosition = start };
        // A target lacking one of the drag interfaces gets no call for that phase, but the frames
        // still play.
        Handle(() => (target as IBeginDragHandler)?.OnBeginDrag(data));
        for (int i = 0; i < steps; i++)
        {
            // 100 px in 10 steps is 10 px a frame; with 0 steps the loop never runs, so begin and
            // end arrive back to back.
            data.delta = move / steps;
            data.position += data.delta;
            Handle(() => (target as IDragHandler)?.OnDrag(data));
            Engine.Frame();
        }
        Handle(() => (target as IEndDragHandler)?.OnEndDrag(data));
        Engine.Frame();
    }

    // An exception from a handler is logged, as Unity logs it, and the game goes on.
    private static void Handle(Action handler)
    {
        try
        {
            handler();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Builds an OperationGetItem as a level's scene holds one, from name=value lists, and clicks it.
    /// </summary>
    private void Operation(IEnumerable<string> settings)
    {
        var level = MissionManager.Instance.m_MissionNow;
        if (level == null || Refused(level))
            return;
        var go = new GameObject("Operation");
        go.transform.SetParent(level.transform, false);
        var op = go.AddComponent<OperationGetItem>();
        // need=a get=b,c show=Type.m_Img[0] gives one key per setting with comma-split values; a
        // setting without = fails on s[1], a repeated key in ToDictionary, and Run reports both.
        var lists = settings.Select(s => s.Split('=')).ToDictionary(s => s[0], s => s[1].Split(',', StringSplitOptions.RemoveEmptyEntries));
        // Keys not given yield empty arrays; need keeps only its first name, null when absent.
        string[] Names(string key) => lists.TryGetValue(key, out var v) ? v : new string[0];
        Image[] Images(string key) => Names(key).Select(FieldImage).ToArray();
        op.m_NeedItemName = Names("need").FirstOrDefault();
        op.m_GetItemName = Names("get");
        op.m_DeleteItemName = Names("delete");
        op.m_ShowImages = Images("show");
        op.m_HideImages = Images("hide");
        op.m_VisiableImages = Images("visible");
        op.m_InVisiableImages = Images("invisible");
        op.m_RayCastTrueImages = Images("raytrue");
        op.m_RayCastFalseImages = Images("rayfalse");
        op.OnPointerClick(new PointerEventData(EventSystem.current));
        Engine.Frame();
    }

    /// <summary>
    /// "Type.m_Field" or "Type.m_Field[i]": that image (or the image on that rect) of the live object.
    /// </summary>
    private Image FieldImage(string path)
    {
        // The first dot ends the type name here, where Tap uses the last one.
        var dot = path.IndexOf('.');
        var owner = Live(path.Substring(0, dot));
        var name = path.Substring(dot + 1);
        var index = -1;
        if (name.EndsWith("]"))
        {
            // m_Items[2] gives index 2 and field m_Items; without brackets the index stays -1 and
            // the field's value is used as it is.
            index = int.Parse(name.Substring(name.IndexOf('[') + 1).TrimEnd(']'));
            name = name.Substring(0, name.IndexOf('['));
        }
        // Private fields are found as well as public ones; the owner comes from Live, so it must
        // be shown.
        var value = owner.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        if (index >= 0)
            value = ((IList)value)[index];
        // A field holding another component, such as a RectTransform, yields the Image on its
        // GameObject.
        return value as Image ?? ((Component)value).GetComponent<Image>();
    }

    private MonoBehaviour Live(string typeName)
    {
        // Types resolve by full name, and only in the game's own assembly.
        var type = typeof(GameManager).Assembly.GetType(typeName);
        // FindAll lists active objects first, but only an active one is ever chosen; an inactive
        // match counts as absent.
        var found = type == null ? null : Engine.FindAll(type).OfType<MonoBehaviour>().FirstOrDefault(c => c.gameObject.activeInHierarchy);
        if (found == null)
            m_Out.WriteLine("refused: no " + typeName + " is shown");
        return found;
    }

    /// <summary>
    /// The level and what lies in it take no input while the raised input mask covers them.
    /// </summary>
    private bool Refused(Component target)
    {
        var level = MissionManager.Instance.m_MissionNow;
        var mask = UIRoot.Instance.m_InputMask;
        // Input is taken with no level, with the mask disabled or not a raycast target, or for a
        // target outside the level, so windows above it still respond.
        if (level == null || !mask.raycastTarget || !mask.enabled || !target.transform.IsChildOf(level.transform))
            return false;
        m_Out.WriteLine("refused: the input mask covers the level");
        return true;
    }

    private static List<string> OpenWindows()
    {
        return Engine.FindAll(typeof(WindowBase)).OfType<WindowBase>()
            .Where(w => w.gameObject.activeInHierarchy).Select(w => w.m_WindowName.ToString()).ToList();
    }

    private void PrintWindowChanges(List<string> before)
    {
        var after = OpenWindows();
        // Except works as a set difference: a window open before and after prints nothing, and
        // duplicate names print once.
        foreach (var name in after.Except(before))
            m_Out.WriteLine("opened " + name);
        foreach (var name in before.Except(after))
            m_Out.WriteLine("closed " + name);
    }

    private void Show()
    {
        m_Out.WriteLine("windows: " + string.Join(", ", OpenWindows()));
        var level = MissionManager.Instance.m_MissionNow;
        m_Out.WriteLine("level: " + (level == null ? "none" : level.m_MissionName.ToString()));
        // The bag is read even while its window is closed; the item at m_SelectIndex is marked.
        var bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        for (int i = 0; i < bag.m_Items.Count; i++)
            m_Out.WriteLine("bag " + i + ": " + bag.m_Items[i].m_ItemName + (i == bag.m_SelectIndex ? " (selected)" : ""));
        // The level comes first, then every active window; lists print one line per element.
        var shown = new List<MonoBehaviour>();
        if (level != null)
            shown.Add(level);
        shown.AddRange(Engine.FindAll(typeof(WindowBase)).OfType<WindowBase>().Where(w => w.gameObject.activeInHierarchy));
        foreach (var owner in shown)
        {
            foreach (var field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var value = field.GetValue(owner);
                if (value is IList list && !(value is string))
                {
                    for (int i = 0; i < list.Count; i++)
                        ShowField(owner.GetType().Name + "." + field.Name + "[" + i + "]", list[i]);
                }
                else
                    ShowField(owner.GetType().Name + "." + field.Name, value);
            }
        }
        foreach (var entry in Engine.GuiRecord)
            m_Out.WriteLine("gui: " + entry);
    }

    private void ShowField(string name, object value)
    {
        // Fields that are not a Graphic, RectTransform or GameObject print no line at all.
        string state;
        if (value is Graphic graphic)
            state = (graphic.enabled && graphic.gameObject.activeInHierarchy && graphic.color.a > 0 ? "shown" : "hidden")
                + (value is Text text ? " \"" + text.text + "\"" : "") + " at " + Position(graphic.rectTransform);
        else if (value is RectTransform rect)
            state = (rect.gameObject.activeInHierarchy ? "shown" : "hidden") + " at " + Position(rect);
        else if (value is GameObject go)
            state = go.activeInHierarchy ? "shown" : "hidden";
        else
            return;
        m_Out.WriteLine(name + ": " + state);
    }

    private static string Position(RectTransform rect)
    {
        // One optional decimal: (12.34, -5) prints as (12.3, -5).
        return string.Format(CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#})", rect.anchoredPosition.x, rect.anchoredPosition.y);
    }
}
