// Stand-in for the Unity engine: coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        enum Wait { None, Frame, Seconds, Fixed, EndOfFrame, Custom, Child }

        static readonly List<Coroutine> running = new List<Coroutine>();

        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        Wait wait;
        double until;
        int yieldFrame;
        CustomYieldInstruction custom;
        readonly List<Coroutine> waiters = new List<Coroutine>();

        Coroutine()
        {
        }

        // Runs the routine at once up to its first yield, as Unity does.
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("Coroutine couldn't be started: the routine is null");
                return null;
            }
            if (owner.destroyed || !owner.m_GameObject.activeInHierarchy || owner.m_GameObject.isPrefabAsset)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            running.Add(c);
            c.Advance();
            return c;
        }

        internal static Coroutine StartByName(MonoBehaviour owner, string methodName, object value)
        {
            foreach (MethodInfo m in Engine.FindMethods(owner.GetType(), methodName))
            {
                if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
                int n = m.GetParameters().Length;
                if (n == 0 && value != null) continue;
                object[] args = n == 1 ? new object[] { value } : null;
                IEnumerator routine;
                try
                {
                    routine = (IEnumerator)m.Invoke(owner, args);
                }
                catch (Exception e)
                {
                    Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                    return null;
                }
                return Start(owner, routine, methodName);
            }
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        void Advance()
        {
            while (!done)
            {
                bool more;
                try
                {
                    more = routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Complete();
                    return;
                }
                if (done) return;
                if (!more)
                {
                    Complete();
                    return;
                }
                object y = routine.Current;
                yieldFrame = Time.frameCount;
                custom = null;
                if (y == null) { wait = Wait.Frame; return; }
                if (y is WaitForSeconds ws) { wait = Wait.Seconds; until = Engine.scaledTime + ws.m_Seconds; return; }
                if (y is WaitForFixedUpdate) { wait = Wait.Fixed; return; }
                if (y is WaitForEndOfFrame) { wait = Wait.EndOfFrame; return; }
                if (y is CustomYieldInstruction cy)
                {
                    if (!cy.keepWaiting) continue;
                    wait = Wait.Custom;
                    custom = cy;
                    return;
                }
                Coroutine child = y as Coroutine;
                if (child == null && y is IEnumerator e2) child = Start(owner, e2, null);
                if (child != null)
                {
                    if (child.done) continue;
                    wait = Wait.Child;
                    child.waiters.Add(this);
                    return;
                }
                wait = Wait.Frame;
                return;
            }
        }

        void Complete()
        {
            done = true;
            running.Remove(this);
            foreach (Coroutine w in waiters.ToArray())
                if (!w.done) w.Advance();
            waiters.Clear();
        }

        internal void Stop()
        {
            done = true;
            running.Remove(this);
        }

        internal static void StopWhere(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in running.ToArray())
                if (match(c)) c.Stop();
        }

        internal static void Clear()
        {
            running.Clear();
        }

        internal static void ResumeFixed()
        {
            foreach (Coroutine c in running.ToArray())
                if (!c.done && c.wait == Wait.Fixed) c.Advance();
        }

        internal static void ResumeEndOfFrame()
        {
            foreach (Coroutine c in running.ToArray())
                if (!c.done && c.wait == Wait.EndOfFrame) c.Advance();
        }

        internal static void ResumeFrame()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done || Time.frameCount <= c.yieldFrame) continue;
                switch (c.wait)
                {
                    case Wait.Frame:
                        c.Advance();
                        break;
                    case Wait.Seconds:
                        if (Engine.scaledTime >= c.until - 1e-6) c.Advance();
                        break;
                    case Wait.Custom:
                        if (!c.custom.keepWaiting) c.Advance();
                        break;
                }
            }
        }
    }
}
