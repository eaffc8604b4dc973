// Stand-in for Unity's coroutine types (YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame,
// WaitForFixedUpdate, CustomYieldInstruction, WaitUntil) and their scheduler, written for this project.
//
// Convention: anything yielded that derives from CustomYieldInstruction (WaitUntil, WWW, AsyncOperation)
// waits while its keepWaiting is true, checked once a frame at the coroutine step.
// What a yield waits for (all on the virtual clock of EngineLoop):
//   null, WaitForFixedUpdate, an unknown object  -> the next frame's coroutine step
//   WaitForSeconds(t)                             -> the first later frame with Time.time >= start + t
//   WaitForEndOfFrame                             -> the end of this frame (of the next one when yielded
//                                                    between frames or at the end of a frame)
//   a Coroutine                                   -> resumes right when it finishes (next frame if it
//                                                    already had finished, or when it is stopped)
//   an IEnumerator                                -> run as a nested coroutine of the same behaviour, then
//                                                    as a Coroutine; stopping the outer one stops it
// A coroutine ends when its object is deactivated or destroyed; an exception in it is logged and ends it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;            // set when started by name
        internal Coroutine nestParent;   // set when run from a yielded IEnumerator
        internal bool done;

        internal Wait wait;
        internal int waitFrame;          // EngineLoop.frame when it yielded
        internal double until;           // WaitForSeconds
        internal int eofFrame;           // WaitForEndOfFrame
        internal CustomYieldInstruction custom;
        internal Coroutine child;

        internal Coroutine() { }
    }

    internal enum Wait { NextFrame, Seconds, EndOfFrame, Custom, Child }

    internal static class Scheduler
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name, Coroutine nestParent)
        {
            var c = new Coroutine { owner = owner, routine = routine, name = name, nestParent = nestParent };
            running.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (c.done) return;
            object y;
            try
            {
                if (!c.routine.MoveNext())
                {
                    Finish(c);
                    return;
                }
                y = c.routine.Current;
            }
            catch (Exception e)
            {
                EngineLoop.LogException(e);
                Finish(c);
                return;
            }
            if (c.done) return;   // stopped from inside its own step
            SetWait(c, y);
        }

        static void SetWait(Coroutine c, object y)
        {
            c.waitFrame = EngineLoop.frame;
            c.custom = null;
            c.child = null;
            switch (y)
            {
                case WaitForSeconds w:
                    c.wait = Wait.Seconds;
                    c.until = EngineLoop.now + w.seconds;
                    break;
                case WaitForEndOfFrame _:
                    c.wait = Wait.EndOfFrame;
                    c.eofFrame = EngineLoop.phase == 1 ? EngineLoop.frame : EngineLoop.frame + 1;
                    break;
                case Coroutine other:
                    WaitFor(c, other);
                    break;
                case CustomYieldInstruction cy:
                    c.wait = Wait.Custom;
                    c.custom = cy;
                    break;
                case IEnumerator e:
                    WaitFor(c, Start(c.owner, e, null, c));
                    break;
                default:
                    c.wait = Wait.NextFrame;
                    break;
            }
        }

        static void WaitFor(Coroutine c, Coroutine other)
        {
            if (other.done)
            {
                c.wait = Wait.NextFrame;
                return;
            }
            c.wait = Wait.Child;
            c.child = other;
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            foreach (var w in running.ToArray())
                if (!w.done && w.wait == Wait.Child && ReferenceEquals(w.child, c)) Step(w);
        }

        internal static void Stop(Coroutine c)
        {
            if (c.done) return;
            c.done = true;
            foreach (var n in running.ToArray())
                if (!n.done && ReferenceEquals(n.nestParent, c)) Stop(n);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in running.ToArray())
                if (!c.done && ReferenceEquals(c.owner, owner)) Stop(c);
        }

        // The frame's coroutine step.
        internal static void ResumeFrame()
        {
            foreach (var c in running.ToArray())
                if (!c.done && Due(c)) Step(c);
            running.RemoveAll(c => c.done);
        }

        internal static void ResumeEndOfFrame()
        {
            foreach (var c in running.ToArray())
                if (!c.done && c.wait == Wait.EndOfFrame && EngineLoop.frame >= c.eofFrame) Step(c);
            running.RemoveAll(c => c.done);
        }

        static bool Due(Coroutine c)
        {
            switch (c.wait)
            {
                case Wait.NextFrame: return EngineLoop.frame > c.waitFrame;
                case Wait.Seconds: return EngineLoop.frame > c.waitFrame && EngineLoop.now + 1e-5 >= c.until;
                case Wait.Child: return c.child.done;
                case Wait.Custom:
                    if (EngineLoop.frame <= c.waitFrame) return false;
                    try
                    {
                        return !c.custom.keepWaiting;
                    }
                    catch (Exception e)
                    {
                        EngineLoop.LogException(e);
                        Stop(c);
                        return false;
                    }
                default: return false;
            }
        }
    }
}
