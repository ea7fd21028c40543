// Stand-in for the Unity engine: assets (Sprite, TextAsset, AudioClip), AudioSource and AssetBundle.
// The game's art and prefabs are not here: a bundle gives blank sprites and clips, text read from its
// folder, and placeholder prefabs built from the scripts' public fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine {
    public sealed class Sprite : Object {
        internal Rect m_Rect = new Rect(0, 0, 100, 100);

        public Rect rect => m_Rect;
    }

    public class TextAsset : Object {
        readonly string m_Text;

        public TextAsset(string text) {
            m_Text = text ?? "";
        }

        public string text => m_Text;
    }

    public sealed class AudioClip : Object {
    }

    // Plays nothing; the last clip asked for is kept for the tests.
    public sealed class AudioSource : Behaviour {
        internal AudioClip m_LastPlayed;

        public void PlayOneShot(AudioClip clip) {
            m_LastPlayed = clip;
        }
    }

    public sealed class AssetBundle : Object {
        // Assets made once per bundle folder and name, kept across Engine.Reset (they are not in the scene).
        static readonly Dictionary<string, Object> s_Made = new Dictionary<string, Object>();
        string m_Folder;

        // A bundle is its folder; a missing folder still gives a bundle.
        public static AssetBundle LoadFromFile(string path) =>
            new AssetBundle { m_Folder = Path.GetFullPath(path), name = Path.GetFileName(path) };

        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;

        public Object LoadAsset(string name, Type type) {
            if (type == typeof(TextAsset)) {
                var file = Path.Combine(m_Folder, name + ".txt");
                return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = name } : null;
            }
            var key = m_Folder + "|" + type.FullName + "|" + name;
            if (s_Made.TryGetValue(key, out var made)) return made;
            Object asset = null;
            if (type == typeof(Sprite)) asset = new Sprite { name = name };
            else if (type == typeof(AudioClip)) asset = new AudioClip { name = name };
            else if (type == typeof(GameObject)) {
                var script = Placeholders.ScriptTypes().FirstOrDefault(t => t.Name == name && t.Namespace == null);
                if (script != null) asset = Placeholders.Build(script);
            }
            if (asset == null) return null;
            return s_Made[key] = asset;
        }
    }

    // Placeholder prefabs: the script named like the asset; each public
    // field of a Unity object type holds a new blank named after it (a child GameObject with a RectTransform
    // and an Image, or the Text/RawImage/other graphic the field asks for, plus the field's own component
    // type); arrays of them hold nine, other arrays are empty; each script with a public field of the
    // prefab's class sits on its own blank with that field set; scripts on blanks get their fields filled
    // once (no deeper).
    static class Placeholders {
        const int ArrayLength = 9;
        static List<Type> s_ScriptTypes;

        // Non-abstract components of the assemblies built on this engine (the game's scripts).
        internal static List<Type> ScriptTypes() {
            if (s_ScriptTypes != null) return s_ScriptTypes;
            var engine = typeof(Object).Assembly;
            var list = new List<Type>();
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies()) {
                if (asm == engine || asm.IsDynamic || !asm.GetReferencedAssemblies().Any(r => r.Name == engine.GetName().Name)) continue;
                Type[] types;
                try {
                    types = asm.GetTypes();
                } catch (ReflectionTypeLoadException ex) {
                    types = ex.Types.Where(t => t != null).ToArray();
                }
                list.AddRange(types.Where(t => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition));
            }
            // Only kept once the game's scripts are among them.
            if (list.Count > 0) s_ScriptTypes = list;
            return list;
        }

        internal static GameObject Build(Type scriptType) {
            bool building = Engine.s_BuildingPrefab;
            Engine.s_BuildingPrefab = true;
            try {
                var root = new GameObject(scriptType.Name);
                root.AddComponent<RectTransform>();
                var script = root.AddComponent(scriptType);
                Fill(script, root.transform, script, false);
                foreach (var t in ScriptTypes()) {
                    var back = PublicFields(t).Where(f => f.FieldType == scriptType).ToArray();
                    if (back.Length == 0 || root.GetComponentsInChildren<Component>(true).Any(c => c.GetType() == t)) continue;
                    var blank = Blank(t.Name, root.transform, typeof(Image));
                    Fill(blank.GetComponent(t) ?? blank.AddComponent(t), root.transform, script, true);
                }
                return root;
            } finally {
                Engine.s_BuildingPrefab = building;
            }
        }

        static IEnumerable<FieldInfo> PublicFields(Type t) =>
            t.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)));

        static void Fill(Component comp, Transform parent, Component root, bool nested) {
            var required = comp.GetType().GetCustomAttributes(typeof(RequireComponent), true).Cast<RequireComponent>().Select(r => r.m_Type0).ToList();
            foreach (var f in PublicFields(comp.GetType())) {
                var ft = f.FieldType;
                if (typeof(Object).IsAssignableFrom(ft)) {
                    if (f.GetValue(comp) is Object existing && existing) continue;
                    if (ft.IsInstanceOfType(root) && ft.Assembly != typeof(Object).Assembly) f.SetValue(comp, root);
                    else if (required.Contains(ft)) f.SetValue(comp, comp.gameObject.GetComponent(ft));
                    else f.SetValue(comp, Make(ft, f.Name, parent, root, nested));
                } else if (ft.IsArray) {
                    var et = ft.GetElementType();
                    if (typeof(Object).IsAssignableFrom(et)) {
                        var array = Array.CreateInstance(et, ArrayLength);
                        for (int i = 0; i < ArrayLength; i++) array.SetValue(Make(et, f.Name + "[" + i + "]", parent, root, nested), i);
                        f.SetValue(comp, array);
                    } else if (f.GetValue(comp) == null) {
                        f.SetValue(comp, Array.CreateInstance(et, 0));
                    }
                } else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(comp) == null) {
                    f.SetValue(comp, Activator.CreateInstance(ft));
                }
            }
        }

        static Object Make(Type type, string name, Transform parent, Component root, bool nested) {
            if (type == typeof(Sprite)) return new Sprite { name = name };
            if (type == typeof(AudioClip)) return new AudioClip { name = name };
            if (type == typeof(GameObject)) return Blank(name, parent, typeof(Image));
            if (type == typeof(Transform) || type == typeof(RectTransform)) return Blank(name, parent, typeof(Image)).transform;
            if (!typeof(Component).IsAssignableFrom(type)) return null;
            bool graphic = typeof(Graphic).IsAssignableFrom(type);
            if (type.IsAbstract && !graphic) return null;
            var blank = Blank(name, parent, graphic && !type.IsAbstract ? type : typeof(Image));
            var comp = blank.GetComponent(type) ?? blank.AddComponent(type);
            if (!nested && comp.GetType().Assembly != typeof(Object).Assembly) Fill(comp, blank.transform, root, true);
            return comp;
        }

        static GameObject Blank(string name, Transform parent, Type graphic) {
            var go = new GameObject(name);
            go.AddComponent<RectTransform>().SetParent(parent, false);
            go.AddComponent(graphic);
            return go;
        }
    }
}
