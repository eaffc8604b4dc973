// Stand-in for Unity's MonoBehaviour (coroutines), written for this project. Its messages (Awake,
// OnEnable, Start, Update, FixedUpdate, OnDisable, OnDestroy, OnApplicationPause) are found by
// reflection and sent by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

        // The first step runs now, as in Unity. On an inactive object it logs an error and returns null.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!CanStart()) return null;
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            return Scheduler.Start(this, routine, null, null);
        }

        public Coroutine StartCoroutine(string methodName) => StartByName(methodName, false, null);
        public Coroutine StartCoroutine(string methodName, object value) => StartByName(methodName, true, value);

        // Stops the coroutines of this behaviour that were started by this name.
        public void StopCoroutine(string methodName)
        {
            foreach (var c in Scheduler.running.ToArray())
                if (!c.done && ReferenceEquals(c.owner, this) && c.name == methodName) Scheduler.Stop(c);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Scheduler.running.ToArray())
                if (!c.done && ReferenceEquals(c.owner, this) && ReferenceEquals(c.routine, routine)) Scheduler.Stop(c);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && !routine.done) Scheduler.Stop(routine);
        }

        public void StopAllCoroutines() => Scheduler.StopAll(this);

        bool CanStart()
        {
            if (destroyed || go == null) return false;
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return false;
            }
            return true;
        }

        // Looks the method up by name on the runtime type and its bases, private ones too, and calls it
        // with the one argument (converted when it is a number of another type).
        Coroutine StartByName(string methodName, bool hasArg, object value)
        {
            if (!CanStart()) return null;
            MethodInfo m = FindMethod(GetType(), methodName, hasArg);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = null;
            var ps = m.GetParameters();
            if (ps.Length == 1) args = new[] { Convert(value, ps[0].ParameterType) };
            IEnumerator routine;
            try
            {
                routine = m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator;
            }
            catch (Exception e)
            {
                EngineLoop.LogException(e);
                return null;
            }
            if (routine == null) return null;
            return Scheduler.Start(this, routine, methodName, null);
        }

        static MethodInfo FindMethod(Type type, string methodName, bool hasArg)
        {
            string key = type.AssemblyQualifiedName + ":" + methodName;
            if (!methodCache.TryGetValue(key, out var found))
            {
                var list = new List<MethodInfo>();
                for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (m.Name == methodName && m.GetParameters().Length <= 1 && typeof(IEnumerator).IsAssignableFrom(m.ReturnType)
                            && !m.ContainsGenericParameters)
                            list.Add(m);
                methodCache[key] = found = list.ToArray();
            }
            // Prefer the overload whose parameter count matches the call; the most derived comes first.
            foreach (var m in found)
                if (m.GetParameters().Length == (hasArg ? 1 : 0)) return m;
            return found.Length > 0 ? found[0] : null;
        }

        static object Convert(object value, Type to)
        {
            if (value == null) return to.IsValueType ? Activator.CreateInstance(to) : null;
            if (to.IsInstanceOfType(value)) return value;
            try
            {
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(to) && !to.IsEnum)
                    return System.Convert.ChangeType(value, to, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception) { }
            return value;
        }
    }
}
