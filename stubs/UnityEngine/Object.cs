// Stand-in for Unity's UnityEngine.Object (name, fake null, Destroy, Instantiate, Find), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;      // set when the deferred destroy runs at the end of the frame
        internal bool destroyQueued;

        public virtual string name { get => objectName; set => objectName = value; }

        internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        // As Unity: a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = !Alive(a), bn = !Alive(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Reference identity (so lists and dictionaries of objects behave), and equal to null once destroyed.
        public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && destroyed);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        // Deferred: the object goes at the end of the frame (a GameObject with its subtree; a component
        // alone, off its GameObject).
        public static void Destroy(Object obj) => EngineLoop.QueueDestroy(obj);

        /// <summary>
        /// Does nothing in this stub. In Unity it keeps the root object, and everything under it,
        /// from being destroyed when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, false);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) =>
            Cloner.Clone(original, parent, instantiateInWorldSpace);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false);

        // Live, active objects only, in creation order.
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type)
        {
            foreach (var o in Found(type)) return o;
            return null;
        }

        public static Object[] FindObjectsOfType(Type type) => new List<Object>(Found(type)).ToArray();

        static IEnumerable<Object> Found(Type type)
        {
            foreach (var go in EngineLoop.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal Object CloneShallow() => (Object)MemberwiseClone();
    }

    // Instantiate: a deep copy of the object tree, its components and their fields (public and private,
    // as MemberwiseClone), with references into the tree pointed at the copies; arrays, List<> and
    // Dictionary<,> fields are copied (elements remapped), other reference fields are shared. Another
    // Object (a Material) is copied the same way, without the tree.
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent, bool worldStays)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject g) return CloneTree(g, parent, worldStays, out _);
            if (original is Component c)
            {
                CloneTree(c.gameObject, parent, worldStays, out var map);
                return map[c];
            }
            var copy = original.CloneShallow();
            copy.destroyed = false;
            copy.destroyQueued = false;
            copy.name = original.name + "(Clone)";
            RemapFields(copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, bool worldStays, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            var root = CopyNode(src, map, pairs);
            root.name = src.name + "(Clone)";

            var rt = root.rt;
            if (parent == null || worldStays)
            {
                rt.position = src.transform.position;
                rt.rotation = src.transform.rotation;
            }
            if (parent != null) rt.Attach(parent, worldStays);

            foreach (var p in pairs) RemapFields(p.Value, map);
            EngineLoop.Refresh(root);
            return root;
        }

        static GameObject CopyNode(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var dst = new GameObject(src.name, true);
            dst.tag = src.tag;
            dst.activeSelfFlag = src.activeSelfFlag;
            dst.lenient = src.lenient;
            dst.blankDepth = src.blankDepth;
            dst.rt.CopyLocal(src.rt);
            map[src] = dst;
            map[src.rt] = dst.rt;

            foreach (var c in src.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                // Unity's Instantiate copies only serialized fields, so a private field that is
                // not serialized starts over in the clone. MemberwiseClone here instead carries
                // every field's current value across, including private and [NonSerialized] ones.
                var copy = (Component)c.CloneShallow();
                copy.go = dst;
                copy.awoken = copy.started = copy.enableSent = false;
                copy.destroyed = copy.destroyQueued = false;
                dst.components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
                EngineLoop.Register(copy);
            }

            foreach (var child in src.rt.children.ToArray())
            {
                if (child.destroyed) continue;
                var cd = CopyNode(child.gameObject, map, pairs);
                cd.rt.parentT = dst.rt;
                dst.rt.children.Add(cd.rt);
            }
            return dst;
        }

        static void RemapFields(Object clone, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(clone.GetType()))
            {
                object v = f.GetValue(clone);
                if (v == null) continue;
                if (v is Object o)
                {
                    if (map.TryGetValue(o, out var m)) f.SetValue(clone, m);
                }
                else if (v is Array a)
                {
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
                    f.SetValue(clone, copy);
                }
                else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                {
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in list)
                        copy.Add(item is Object e && map.TryGetValue(e, out var m) ? m : item);
                    f.SetValue(clone, copy);
                }
                else if (v is IDictionary dict && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(Dictionary<,>))
                {
                    var copy = (IDictionary)Activator.CreateInstance(v.GetType());
                    foreach (DictionaryEntry e in dict)
                        copy[e.Key] = e.Value is Object o2 && map.TryGetValue(o2, out var m) ? m : e.Value;
                    f.SetValue(clone, copy);
                }
            }
        }

        // Instance fields declared below the engine bases (MonoBehaviour, Behaviour, Component, Object).
        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
            return fieldCache[type] = list.ToArray();
        }
    }
}
