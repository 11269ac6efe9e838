// Stand-in for Unity's MonoBehaviour, its messages (found by reflection, as Unity does), coroutines and
// Invoke. Plain C#, not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awakened, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Starts the routine even when the object is inactive in this stub, unlike Unity, which
        /// logs an error and does not start it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Advance();
            return c;
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }
        public void Invoke(string methodName, float time) => invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
        public static void print(object message) => Debug.Log(message);

        internal void DoAwake()
        {
            if (awakened) return;
            awakened = true;
            Send("Awake");
        }

        // Calls the message on this behaviour if its class (or a base class) declares it, public or not.
        internal void Send(string method, object arg = null)
        {
            MethodInfo m = Find(GetType(), method);
            if (m == null) return;
            try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static MethodInfo Find(Type type, string name)
        {
            lock (messages)
            {
                if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
                MethodInfo m = null;
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo cand in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (cand.Name == name && cand.GetParameters().Length <= 1 && !cand.IsGenericMethod) { m = cand; break; }
                return messages[(type, name)] = m;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        readonly MonoBehaviour owner;
        object waitFor;
        float resumeAt;
        int yieldFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool AtEndOfFrame => waitFor is WaitForEndOfFrame;

        internal bool Ready()
        {
            switch (waitFor)
            {
                case WaitForSeconds _: return Time.time >= resumeAt;
                case AsyncOperation op: return op.isDone;
                case Coroutine c: return c.done;
                case WaitForEndOfFrame _: return true;
                default: return Time.frameCount > yieldFrame;
            }
        }

        // Runs the routine to its next yield.
        internal void Advance()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; stack.Clear(); }
                if (!more)
                {
                    if (stack.Count > 0) stack.Pop();
                    if (stack.Count == 0) { done = true; owner.coroutines.Remove(this); }
                    continue;
                }
                if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
                waitFor = top.Current;
                yieldFrame = Time.frameCount;
                if (waitFor is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }
}
