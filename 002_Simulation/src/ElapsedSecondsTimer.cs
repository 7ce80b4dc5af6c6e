/*
 * Counts whole seconds since Start in a per-frame task and tells tick listeners each time the
 * count changes. Start replaces any running count with a fresh one. Stop, which also runs when the
 * framework is destroyed, ends the task and sends a final tick of 0. Adding and removing listeners
 * are synchronized.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

internal sealed class ElapsedSecondsTimer : IWaitForFrameworkDestruction
{
    private int _elapsedSeconds;
    private TaskRoutine _task;
    /// <summary>
    /// Starts as an empty delegate, so it can be invoked without a null check even when no listener
    /// is attached.
    /// </summary>
    private Action<int> _onTick = delegate { };

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddTickListener(Action<int> listener)
    {
        _onTick += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveTickListener(Action<int> listener)
    {
        _onTick -= listener;
    }

    [Inject]
    public IServiceRequestFactory RequestFactory { private get; set; }

    public void Start()
    {
        if (_task != null)
        {
            _task.Stop();
        }
        _task = TaskRunner.Instance.CreateTask(CountSeconds());
        _task.Start();
    }

    public int GetElapsedSeconds()
    {
        return _elapsedSeconds;
    }

    public void OnFrameworkDestroyed()
    {
        Stop();
    }

    public void Stop()
    {
        if (_task != null)
        {
            _task.Stop();
            _task = null;
            _onTick(0);
        }
    }

    private IEnumerator CountSeconds()
    {
        DateTime startTime = DateTime.UtcNow;
        bool firstTick = true;

        while (true)
        {
            float elapsed = (float)(DateTime.UtcNow - startTime).TotalSeconds;
            int seconds = Mathf.FloorToInt(elapsed);
            // firstTick forces an immediate tick even when the new count equals the value left
            // from a previous run, since Start does not reset _elapsedSeconds.
            if (seconds != _elapsedSeconds || firstTick)
            {
                firstTick = false;
                _onTick(seconds);
                _elapsedSeconds = seconds;
            }
            yield return null;
        }
    }
}
