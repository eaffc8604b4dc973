// Stand-in for Unity's Resources, written for this project. No assets ship, so Load gives blanks:
//   - the last part of the path names a MonoBehaviour class of the game ("Prefabs/Scenes/HomeScene",
//     "Prefabs/Stages/Stage017", "Prefabs/SolutionScene/SolutionPanel017"): a blank prefab holding that
//     component; under "Prefabs/Scenes/" on the one child of the root (SceneMgr destroys the parent of
//     the scene's object), elsewhere on the root;
//   - otherwise a blank object of the kind asked: a GameObject for Load(path) / Load<GameObject>, a
//     blank Sprite, AudioClip, ... for Load<Sprite>(path) etc. (null when the kind can't be made blank).
// Each path gives the same asset every time (cached), so a test may shape a prefab before the game
// instantiates it. Prefabs are templates: not live (no Awake/Start/Update, not found by Find); only
// Instantiate'd copies are live.
//
// Blank placeholders (class Blank) stand for the missing prefab content. Objects of a blank prefab, and
// their copies, are lenient: GetComponent<T>() / GetComponentInChildren<T>() add a blank T when none is
// found (not for abstract types or interfaces), Transform.Find(name) and GetChild(i) add blank children.
// When a component is put on a lenient object, each Inspector reference it has left null (public
// instance fields and [SerializeField] ones, not readonly, [NonSerialized] or [HideInInspector]) is filled:
//   GameObject                  -> a blank GameObject named after the field, below the component's object
//                                  with a blank parent of its own between them, "<field> (parent)": src
//                                  hides the parent of some fields (StageScene.cs:171, 527, 922), and in
//                                  the real prefab that parent was a group, never the screen itself
//   Transform / RectTransform   -> that child's transform
//   another component type      -> that child, holding a blank one of that type (its fields filled in turn)
//   other Object kinds (Sprite, Material, AudioClip, Font) -> a blank one named after the field
//   arrays and List<> of these  -> empty
// Filling nests at most MaxDepth levels of placeholder objects (fields of a component on a placeholder
// at depth 3 stay null), which also stops a field of the component's own type from recursing.
// Placeholders carry no layout (position 0, size 0): tests set what they need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        static Object Load(string path, Type type)
        {
            bool prefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            string key = prefab ? path : path + "|" + type.FullName;
            if (!cache.TryGetValue(key, out var asset))
            {
                asset = prefab ? Blank.Prefab(path) : Blank.Asset(type, LastPart(path));
                cache[key] = asset;
            }
            if (asset is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            return asset;
        }

        // Nothing is loaded, so nothing is unloaded; done at once.
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        internal static string LastPart(string path)
        {
            int i = path.LastIndexOf('/');
            return i < 0 ? path : path.Substring(i + 1);
        }
    }

    internal static class Blank
    {
        public const int MaxDepth = 3;

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static Dictionary<string, Type> scripts;
        static int scannedAssemblies;

        internal static GameObject Prefab(string path)
        {
            string last = Resources.LastPart(path);
            var root = new GameObject(last, false) { lenient = true };
            Type script = ScriptType(last);
            if (script != null)
            {
                var holder = path.StartsWith("Prefabs/Scenes/") ? AddChild(root, last) : root;
                AddComponent(holder, script);
            }
            return root;
        }

        internal static Object Asset(Type type, string name)
        {
            if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        // A blank child (same liveness, lenient), at the parent's origin.
        internal static GameObject AddChild(GameObject parent, string name, int depth = -1)
        {
            var g = new GameObject(name, parent.live) { lenient = true, blankDepth = depth < 0 ? parent.blankDepth : depth };
            g.rt.Attach(parent.rt, false);
            return g;
        }

        // The placeholder for a field, under its own blank parent "<field> (parent)": src hides the
        // parent of some fields (StageScene: BonusRemindGiftGroup.transform.parent...SetActive(false)),
        // which must not be the screen itself.
        static GameObject Placeholder(GameObject owner, string field, int depth) =>
            AddChild(AddChild(owner, field + " (parent)", depth), field, depth);

        // Adds a blank component of the type, fills its Inspector fields, then (when live) Awake/OnEnable.
        internal static Component AddComponent(GameObject g, Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.ContainsGenericParameters)
                return null;
            var c = EngineLoop.CreateComponent(g, type);
            if (c == null) return null;
            Fill(c);
            EngineLoop.Reconcile(c);
            return c;
        }

        static void Fill(Component c)
        {
            int depth = c.go.blankDepth;
            if (depth >= MaxDepth || c is Transform) return;
            foreach (var f in InspectorFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                Type ft = f.FieldType;
                if (ft == typeof(GameObject))
                    f.SetValue(c, Placeholder(c.go, f.Name, depth + 1));
                else if (ft.IsAssignableFrom(typeof(RectTransform)) && typeof(Transform).IsAssignableFrom(ft))
                    f.SetValue(c, Placeholder(c.go, f.Name, depth + 1).rt);
                else if (typeof(Component).IsAssignableFrom(ft))
                {
                    if (ft.IsAbstract || ft.ContainsGenericParameters) continue;
                    f.SetValue(c, AddComponent(Placeholder(c.go, f.Name, depth + 1), ft));
                }
                else if (typeof(Object).IsAssignableFrom(ft))
                    f.SetValue(c, Asset(ft, f.Name));
                else if (ft.IsArray && ft.GetArrayRank() == 1 && typeof(Object).IsAssignableFrom(ft.GetElementType()))
                    f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)
                         && typeof(Object).IsAssignableFrom(ft.GetGenericArguments()[0]))
                    f.SetValue(c, Activator.CreateInstance(ft));
            }
        }

        static FieldInfo[] InspectorFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || HasAttribute(f, "NonSerialized") || HasAttribute(f, "HideInInspector")) continue;
                    if (f.IsPublic || HasAttribute(f, "SerializeField")) list.Add(f);
                }
            return fieldCache[type] = list.ToArray();
        }

        static bool HasAttribute(FieldInfo f, string name)
        {
            foreach (var a in f.GetCustomAttributesData())
            {
                string n = a.AttributeType.Name;
                if (n == name || n == name + "Attribute") return true;
            }
            return false;
        }

        // A non-abstract MonoBehaviour class of that name in any loaded assembly (global namespace first).
        internal static Type ScriptType(string name)
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (scripts == null || (!scripts.ContainsKey(name) && assemblies.Length != scannedAssemblies))
            {
                scripts = new Dictionary<string, Type>();
                scannedAssemblies = assemblies.Length;
                foreach (var asm in assemblies)
                {
                    Type[] types;
                    try { types = asm.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (var t in types)
                    {
                        if (t == null || t.IsAbstract || t.IsGenericTypeDefinition || !typeof(MonoBehaviour).IsAssignableFrom(t)) continue;
                        if (!scripts.TryGetValue(t.Name, out var had) || (had.Namespace != null && t.Namespace == null))
                            scripts[t.Name] = t;
                    }
                }
            }
            return scripts.TryGetValue(name, out var found) ? found : null;
        }
    }
}
