// Stand-in for the Unity engine: the frame loop a host program drives. It calls the lifecycle
// methods (Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy) of live
// behaviours, runs coroutines and Invoke calls, and advances Time by a fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<(Object target, float when)> pendingDestroy = new List<(Object, float)>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float when;
            public float repeat;
        }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, LateUpdate, destruction.</summary>
        public static void RunFrame()
        {
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += Time.fixedDeltaTime;
            Time.realtimeSinceStartup += Time.fixedDeltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Time.frameCount++;

            foreach (Behaviour b in Live())
                if (!b.started && b.running)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (Behaviour b in Live())
                Call(b, "FixedUpdate");
            foreach (Behaviour b in Live())
                Call(b, "Update");
            foreach (Invocation inv in invocations.ToArray())
            {
                if (inv.when > Time.time)
                    continue;
                if (inv.repeat > 0f)
                    inv.when += inv.repeat;
                else
                    invocations.Remove(inv);
                if (!inv.target.destroyed)
                    inv.target.Invoke(inv.method, null);
            }
            foreach (Behaviour b in Live())
                if (b is MonoBehaviour mb)
                    foreach (Coroutine co in mb.coroutines.ToArray())
                        co.Step();
            foreach (Behaviour b in Live())
                Call(b, "LateUpdate");
            foreach (var d in pendingDestroy.ToArray())
                if (d.when <= Time.time)
                {
                    pendingDestroy.Remove(d);
                    Object.DestroyNow(d.target);
                }
        }

        /// <summary>Runs the given number of frames.</summary>
        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
                RunFrame();
        }

        static Behaviour[] Live() => behaviours.Where(b => b.running && !b.destroyed).ToArray();

        internal static void Register(Behaviour b)
        {
            if (!behaviours.Contains(b))
                behaviours.Add(b);
        }

        internal static void Unregister(Behaviour b) => behaviours.Remove(b);

        internal static void ScheduleDestroy(Object target, float when) => pendingDestroy.Add((target, when));

        internal static void Schedule(MonoBehaviour target, string method, float when, float repeat) =>
            invocations.Add(new Invocation { target = target, method = method, when = when, repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour target, string method) =>
            invocations.RemoveAll(i => i.target == target && (method == null || i.method == method));

        internal static bool IsInvoking(MonoBehaviour target, string method) =>
            invocations.Any(i => i.target == target && i.method == method);

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            methods[(type, name)] = found;
            return found;
        }

        internal static void Call(Behaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null || m.GetParameters().Length != 0)
                return;
            try
            {
                object result = m.Invoke(b, null);
                if (result is IEnumerator routine && b is MonoBehaviour mb)
                    mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public class YieldInstruction
    {
        internal virtual bool KeepWaiting => false;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        readonly float seconds;
        float until = -1f;

        public WaitForSeconds(float seconds) => this.seconds = seconds;

        internal override bool KeepWaiting
        {
            get
            {
                if (until < 0f)
                    until = Time.time + seconds;
                return Time.time < until;
            }
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        bool waitStarted;
        internal string methodName;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal override bool KeepWaiting => !done;

        internal bool Holds(IEnumerator routine) => stack.Contains(routine);

        internal void Stop()
        {
            done = true;
            stack.Clear();
            owner.coroutines.Remove(this);
        }

        internal void Step()
        {
            if (done)
                return;
            if (waitingOn != null && waitStarted && Waiting(waitingOn))
                return;
            waitingOn = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (done)
                    return;
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitingOn = current;
                waitStarted = true;
                if (current != null && !Waiting(current))
                {
                    waitingOn = null;
                    continue;
                }
                // Yield of null, a frame wait or a pending wait: go on next frame.
                if (current == null || current is WaitForEndOfFrame || current is WaitForFixedUpdate)
                    waitingOn = null;
                return;
            }
            Stop();
        }

        static bool Waiting(object current)
        {
            switch (current)
            {
                case YieldInstruction y:
                    return y.KeepWaiting;
                case CustomYieldInstruction c:
                    return c.keepWaiting;
                default:
                    return false;
            }
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public void Reset() { }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static float unscaledTime { get; internal set; }

        public static float unscaledDeltaTime => fixedDeltaTime;

        public static float smoothDeltaTime => deltaTime;

        public static float realtimeSinceStartup { get; internal set; }

        public static float timeSinceLevelLoad { get; internal set; }

        public static float fixedTime => time;

        public static float fixedDeltaTime { get; set; } = 1f / 60f;

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; internal set; }
    }
}
