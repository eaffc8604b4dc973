// Stand-in for Unity's GameObject, written for this project. Every GameObject's Transform is a
// RectTransform. Objects of a blank prefab (see Resources.cs) are "lenient": GetComponent<T>() and
// GetComponentInChildren<T>() add a blank T when none is found; objects made with new GameObject() are strict.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly RectTransform rt;
        internal bool activeSelfFlag = true;
        internal bool live;        // in the running world; prefab templates from Resources are not
        internal bool lenient;     // part of a blank prefab (or a copy of one)
        internal int blankDepth;   // placeholder nesting, caps the filling of Inspector fields

        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object", true) { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool live)
        {
            this.name = name;
            this.live = live;
            rt = new RectTransform();
            rt.go = this;
            components.Add(rt);
            if (live) EngineLoop.objects.Add(this);
        }

        public Transform transform => rt;
        public GameObject gameObject => this;

        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => live && !destroyed && ActiveInTree;

        // activeSelf of this object and all its ancestors (ignores whether it is live).
        internal bool ActiveInTree
        {
            get
            {
                for (Transform t = rt; t != null; t = t.parentT)
                    if (!t.go.activeSelfFlag) return false;
                return true;
            }
        }

        // Sends Awake/OnEnable or OnDisable through the subtree; deactivation stops its coroutines.
        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            EngineLoop.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // Awake at once when the object is active in the world (else at its first activation), then OnEnable.
        public Component AddComponent(Type componentType)
        {
            var c = EngineLoop.CreateComponent(this, componentType);
            if (c != null) EngineLoop.Reconcile(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            var c = FindComponent(type);
            if (c == null && lenient) c = Blank.AddComponent(this, type);
            return c;
        }

        internal Component FindComponent(Type type)
        {
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        // Self first, then the subtree depth-first; inactive objects are skipped unless includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list, true);
            if (list.Count > 0) return list[0];
            if (lenient) return (T)(object)Blank.AddComponent(this, typeof(T));
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list, false);
            return list.ToArray();
        }

        static bool Collect<T>(GameObject g, bool includeInactive, List<T> list, bool firstOnly)
        {
            if (g.destroyed || (!includeInactive && !g.ActiveInTree)) return false;
            foreach (var c in g.components)
                if (!c.destroyed && c is T t)
                {
                    list.Add(t);
                    if (firstOnly) return true;
                }
            foreach (var child in g.rt.children)
                if (Collect(child.go, includeInactive, list, firstOnly) && firstOnly) return true;
            return false;
        }

        // By name among live, active objects (no paths).
        public static GameObject Find(string name)
        {
            foreach (var g in EngineLoop.objects)
                if (!g.destroyed && g.name == name && g.activeInHierarchy) return g;
            return null;
        }
    }
}
