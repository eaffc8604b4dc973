// Stand-in only (not Unity API), written for this project: the frame loop that does the engine's part.
// Only host/ and tests call it.
//   EngineLoop.Frame()              one frame of a fixed step (1/60 s):
//                                   advance Time.time and Time.deltaTime; Start for components not yet
//                                   started (active and enabled); Update; FixedUpdate; resume coroutines
//                                   whose wait is over; OnTweenStep (LeanTween); end-of-frame waits;
//                                   then the deferred Destroy (== null is true from then on).
//   EngineLoop.Run(seconds)         round(seconds * 60) frames.
//   EngineLoop.OnTweenStep          event raised once a frame after the coroutines (LeanTween advances
//                                   its tweens by Time.deltaTime there).
//   EngineLoop.SendApplicationPause(paused)
//                                   OnApplicationPause(bool) on every script of a live, active object.
// Awake runs when a component is added to (or instantiated on) an object that is active in the world,
// otherwise at the object's first activation; OnEnable follows when it is enabled. Exceptions from
// messages and coroutines are logged through Debug.LogError and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float Step = 1f / 60f;

        public static event Action OnTweenStep;

        internal static int frame;     // frames begun
        internal static double now;    // Time.time: frame / 60
        internal static int phase;     // 0 between frames, 1 in a frame before the end-of-frame waits, 2 after

        internal static readonly List<GameObject> objects = new List<GameObject>();      // live
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(); // live
        static readonly List<Object> destroyQueue = new List<Object>();

        public static void Frame()
        {
            frame++;
            now = frame / 60.0;
            phase = 1;
            try
            {
                foreach (var b in behaviours.ToArray())
                    if (!b.started && b.awoken && Running(b))
                    {
                        b.started = true;
                        Send(b, Messages.Of(b).Start);
                    }
                foreach (var b in behaviours.ToArray())
                    if (b.started && Running(b)) Send(b, Messages.Of(b).Update);
                foreach (var b in behaviours.ToArray())
                    if (b.started && Running(b)) Send(b, Messages.Of(b).FixedUpdate);

                Scheduler.ResumeFrame();

                try { OnTweenStep?.Invoke(); }
                catch (Exception e) { LogException(e); }

                phase = 2;
                Scheduler.ResumeEndOfFrame();
                ProcessDestroys();
            }
            finally
            {
                phase = 0;
            }
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / Step);
            for (int i = 0; i < n; i++) Frame();
        }

        public static void SendApplicationPause(bool paused)
        {
            var args = new object[] { paused };
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && b.go.activeInHierarchy) Send(b, Messages.Of(b).OnApplicationPause, args);
        }

        static bool Running(MonoBehaviour b) => !b.destroyed && b.enabled && b.go.activeInHierarchy;

        // ---- components and activation ----

        internal static Component CreateComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return go.rt;
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.ContainsGenericParameters)
            {
                Debug.LogError("AddComponent: cannot add a " + type.Name + " to '" + go.name + "'");
                return null;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            Register(c);
            return c;
        }

        internal static void Register(Component c)
        {
            if (c.go.live && c is MonoBehaviour b) behaviours.Add(b);
        }

        // Brings every script of the subtree in line with its object's state.
        internal static void Refresh(GameObject root)
        {
            var list = new List<GameObject>();
            Subtree(root, list);
            foreach (var g in list)
                foreach (var c in g.components.ToArray())
                    Reconcile(c);
        }

        internal static void Subtree(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (var t in g.rt.children.ToArray()) Subtree(t.go, list);
        }

        // Awake (once, when first active in the world), then OnEnable/OnDisable as active-and-enabled
        // changes; an object that is not active in the hierarchy has no coroutines.
        internal static void Reconcile(Component c)
        {
            if (!(c is MonoBehaviour b) || b.destroyed || !b.go.live) return;
            var m = Messages.Of(b);
            if (!b.awoken && b.go.activeInHierarchy)
            {
                b.awoken = true;
                Send(b, m.Awake);
                if (b.destroyed) return;
            }
            bool want = b.awoken && b.enabled && b.go.activeInHierarchy;
            if (want && !b.enableSent)
            {
                b.enableSent = true;
                Send(b, m.OnEnable);
            }
            else if (!want && b.enableSent)
            {
                b.enableSent = false;
                Send(b, m.OnDisable);
            }
            if (!b.go.activeInHierarchy) Scheduler.StopAll(b);
        }

        // ---- deferred destroy ----

        internal static void QueueDestroy(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed || o.destroyQueued) return;
            if (o is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            o.destroyQueued = true;
            destroyQueue.Add(o);
        }

        static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                var list = new List<GameObject>();
                Subtree(g, list);
                foreach (var x in list)
                    foreach (var c in x.components.ToArray()) Ending(c);
                foreach (var x in list)
                    foreach (var c in x.components.ToArray()) Ended(c);
                foreach (var x in list)
                {
                    x.destroyed = true;
                    foreach (var c in x.components) c.destroyed = true;
                }
                if (g.rt.parentT != null) g.rt.parentT.children.Remove(g.rt);
            }
            else if (o is Component c)
            {
                Ending(c);
                Ended(c);
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Ending(Component c)
        {
            if (!(c is MonoBehaviour b) || b.destroyed) return;
            Scheduler.StopAll(b);
            if (b.enableSent)
            {
                b.enableSent = false;
                Send(b, Messages.Of(b).OnDisable);
            }
        }

        static void Ended(Component c)
        {
            if (c is MonoBehaviour b && !b.destroyed && b.awoken) Send(b, Messages.Of(b).OnDestroy);
        }

        // ---- messages ----

        static void Send(MonoBehaviour b, MethodInfo m, object[] args = null)
        {
            if (m == null) return;
            object result;
            try
            {
                result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                LogException(e);
                return;
            }
            // Start (or another message) written as a coroutine.
            if (result is IEnumerator routine && b.go.activeInHierarchy) Scheduler.Start(b, routine, null, null);
        }

        internal static void LogException(Exception e) =>
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

        sealed class Messages
        {
            static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();

            public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, OnDisable, OnDestroy, OnApplicationPause;

            public static Messages Of(MonoBehaviour b)
            {
                var type = b.GetType();
                if (cache.TryGetValue(type, out var m)) return m;
                m = new Messages
                {
                    Awake = Find(type, "Awake"),
                    OnEnable = Find(type, "OnEnable"),
                    Start = Find(type, "Start"),
                    Update = Find(type, "Update"),
                    FixedUpdate = Find(type, "FixedUpdate"),
                    OnDisable = Find(type, "OnDisable"),
                    OnDestroy = Find(type, "OnDestroy"),
                    OnApplicationPause = Find(type, "OnApplicationPause", typeof(bool)),
                };
                return cache[type] = m;
            }

            // The most derived declaration, private ones too.
            static MethodInfo Find(Type type, string name, params Type[] parameters)
            {
                for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    var m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                        null, parameters, null);
                    if (m != null && !m.ContainsGenericParameters) return m;
                }
                return null;
            }
        }
    }
}
