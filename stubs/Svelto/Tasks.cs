// Stand-in for Svelto.Tasks: tasks, serial and parallel task collections and the runners that step
// them, on the engine stand-in's coroutine loop (or on a thread for MultiThreadRunner).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace Svelto.Tasks
{
    public interface IAbstractTask
    {
        bool isDone { get; }
        float progress { get; }
        IAbstractTask OnComplete(Action<bool> action);
    }

    public interface ITask : IAbstractTask
    {
        void Execute();
    }

    /// <summary>Steps an enumerator and the enumerators it yields, waiting on yielded engine waits.</summary>
    sealed class Stepper
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        YieldInstruction waiting;

        public Stepper(IEnumerator routine) => stack.Push(routine);

        /// <summary>One frame's worth of work; false once everything has run out.</summary>
        public bool Step()
        {
            if (waiting != null && waiting.KeepWaiting)
                return true;
            waiting = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waiting = top.Current as YieldInstruction;
                return true;
            }
            return false;
        }
    }

    public abstract class TaskCollection : IEnumerator
    {
        protected readonly List<IEnumerator> tasks = new List<IEnumerator>();
        readonly List<object> sources = new List<object>();
        bool completed;

        public event Action onComplete;

        public void Add(ITask task)
        {
            if (task == null)
                throw new ArgumentNullException(nameof(task));
            sources.Add(task);
            tasks.Add(RunTask(task));
        }

        public void Add(IEnumerator enumerator)
        {
            sources.Add(enumerator);
            tasks.Add(enumerator);
        }

        static IEnumerator RunTask(ITask task)
        {
            task.Execute();
            while (!task.isDone)
                yield return null;
        }

        /// <summary>How far the collection is, from 0 to 1; each task counts alike.</summary>
        public float progress
        {
            get
            {
                if (completed || sources.Count == 0)
                    return completed ? 1f : 0f;
                float sum = 0f;
                for (int i = 0; i < sources.Count; i++)
                    sum += Finished(i) ? 1f : Progress(sources[i]);
                return sum / sources.Count;
            }
        }

        static float Progress(object source) =>
            source is IAbstractTask task ? task.progress : source is TaskCollection collection ? collection.progress : 0f;

        protected abstract bool Finished(int index);

        protected abstract bool StepTasks();

        public object Current => null;

        public bool MoveNext()
        {
            if (completed)
                return false;
            if (StepTasks())
                return true;
            completed = true;
            onComplete?.Invoke();
            return false;
        }

        public void Reset() { }
    }

    /// <summary>Runs its tasks one after the other.</summary>
    public class SerialTaskCollection : TaskCollection
    {
        int index;
        Stepper current;

        protected override bool Finished(int i) => i < index;

        protected override bool StepTasks()
        {
            while (index < tasks.Count)
            {
                current ??= new Stepper(tasks[index]);
                if (current.Step())
                    return true;
                current = null;
                index++;
            }
            return false;
        }
    }

    /// <summary>Steps all its tasks each frame until every one has run out.</summary>
    public class ParallelTaskCollection : TaskCollection
    {
        // A task's stepper is dropped once the task has run out.
        readonly List<Stepper> steppers = new List<Stepper>();

        protected override bool Finished(int i) => i < steppers.Count && steppers[i] == null;

        protected override bool StepTasks()
        {
            while (steppers.Count < tasks.Count)
                steppers.Add(new Stepper(tasks[steppers.Count]));
            bool running = false;
            for (int i = 0; i < steppers.Count; i++)
            {
                if (steppers[i] == null)
                    continue;
                if (steppers[i].Step())
                    running = true;
                else
                    steppers[i] = null;
            }
            return running;
        }
    }

    public interface IRunner
    {
        void StartCoroutine(IEnumerator enumerator, bool isUniqueEnumerator);
        void StopAllCoroutines();
        void StopManagedCoroutines();
        bool paused { get; set; }
        bool stopped { get; }
    }

    /// <summary>The hidden behaviour whose coroutines run the tasks.</summary>
    public class MonoTaskBehaviour : MonoBehaviour
    {
        public static bool isQuitting;

        void OnApplicationQuit() => isQuitting = true;
    }

    /// <summary>Runs its enumerator unless the runner is stopped, and holds while it is paused.</summary>
    public class PausableTask : IEnumerator
    {
        readonly Stepper stepper;
        readonly IRunner runner;

        public PausableTask(IEnumerator enumerator, IRunner runner)
        {
            stepper = new Stepper(enumerator);
            this.runner = runner;
        }

        public object Current => null;

        public bool MoveNext() => !runner.stopped && (runner.paused || stepper.Step());

        public void Reset() { }
    }

    public class SingleTask : IEnumerator
    {
        readonly Stepper stepper;

        public SingleTask(IEnumerator enumerator) => stepper = new Stepper(enumerator);

        public object Current => null;

        public bool MoveNext() => stepper.Step();

        public void Reset() { }
    }

    /// <summary>A task that can be started and stopped; it runs on the engine loop.</summary>
    public class TaskRoutine
    {
        readonly IEnumerator task;
        Coroutine running;

        internal TaskRoutine(IEnumerator task) => this.task = task;

        public void Start()
        {
            if (running == null)
                running = TaskRunner.Instance.Host().StartCoroutine(new SingleTask(task));
        }

        public void Stop()
        {
            if (running != null)
                TaskRunner.Instance.Host().StopCoroutine(running);
            running = null;
        }
    }


    /// <summary>Steps its enumerators on a thread of its own, about once a millisecond.</summary>
    public class MultiThreadRunner : IRunner
    {
        volatile bool stopAll;

        public bool paused { get; set; }

        public bool stopped => stopAll;

        public void StartCoroutine(IEnumerator enumerator, bool isUniqueEnumerator)
        {
            stopAll = false;
            var task = new PausableTask(enumerator, this);
            new Thread(() =>
            {
                while (task.MoveNext())
                    Thread.Sleep(1);
            }) { IsBackground = true }.Start();
        }

        public void StopAllCoroutines() => stopAll = true;

        public void StopManagedCoroutines() => stopAll = true;
    }
}
