// Stand-in for Unity's Transform, written for this project. World values come from the parent chain:
// position = parent.position + parent.rotation * (parent.lossyScale ⊙ localPosition),
// rotation = parent.rotation * localRotation, lossyScale = parent.lossyScale ⊙ localScale (no skew).
// A zero quaternion (src writes new Quaternion(0,0,0,0)) is taken as identity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp;
        Quaternion lr = Quaternion.identity;
        Vector3 ls = new Vector3(1f, 1f, 1f);

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = Norm(value); }
        public Vector3 localScale { get => ls; set => ls = value; }

        public Vector3 position
        {
            get => parentT == null ? lp : parentT.PointToWorld(lp);
            set => lp = parentT == null ? value : parentT.PointToLocal(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? lr : parentT.rotation * lr;
            set => lr = Norm(parentT == null ? value : Quaternion.Inverse(parentT.rotation) * Norm(value));
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        internal Vector3 lossyScale => parentT == null ? ls : Mul(parentT.lossyScale, ls);

        public Transform parent
        {
            get => parentT;
            set => SetParent(value, true);
        }

        public void SetParent(Transform p) => SetParent(p, true);

        // Moving under an inactive (or active) parent sends OnDisable (or Awake/OnEnable) as needed.
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Attach(p, worldPositionStays);
            EngineLoop.Refresh(go);
        }

        internal void Attach(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, null) || p.destroyed) p = null;
            for (var t = p; t != null; t = t.parentT)
                if (ReferenceEquals(t, this)) return;   // would make a cycle
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                localScale = p == null ? ws : Div(ws, p.lossyScale);
            }
        }

        public int childCount => children.Count;

        // In a blank prefab, a missing index adds blank children up to it.
        public Transform GetChild(int index)
        {
            if (go.lenient)
                while (children.Count <= index) Blank.AddChild(go, "Child" + children.Count);
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        // Direct child by name, or a path "a/b/c"; inactive children count. In a blank prefab a missing
        // child is added.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children)
                    if (!c.destroyed && c.name == part) { next = c; break; }
                if (next == null && t.go.lenient) next = Blank.AddChild(t.go, part).transform;
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public int GetSiblingIndex() => parentT == null ? 0 : parentT.children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            if (parentT == null) return;
            var list = parentT.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        // Space.Self, as Unity's default.
        public void Translate(Vector3 translation) => position = position + rotation * translation;

        // By index over the live child list, as Unity (a destroyed child stays until the frame ends).
        public IEnumerator GetEnumerator() => new ChildEnumerator(this);

        sealed class ChildEnumerator : IEnumerator
        {
            readonly Transform t;
            int i = -1;
            public ChildEnumerator(Transform t) { this.t = t; }
            public object Current => t.children[i];
            public bool MoveNext() => ++i < t.children.Count;
            public void Reset() => i = -1;
        }

        internal virtual void CopyLocal(Transform src)
        {
            lp = src.lp;
            lr = src.lr;
            ls = src.ls;
        }

        Vector3 PointToWorld(Vector3 local) => position + rotation * Mul(lossyScale, local);
        Vector3 PointToLocal(Vector3 world) => Div(Quaternion.Inverse(rotation) * (world - position), lossyScale);

        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z));
        static float D(float a, float b) => b == 0f ? 0f : a / b;

        static Quaternion Norm(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n < 1e-12f) return Quaternion.identity;
            if (Math.Abs(n - 1f) < 1e-6f) return q;
            float k = 1f / (float)Math.Sqrt(n);
            return new Quaternion(q.x * k, q.y * k, q.z * k, q.w * k);
        }
    }

    // Unity's exception type for engine misuse (a child index out of range).
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
