/*
 * Keeps listener sets per integer key, and when the injected notifier reports a change, calls each
 * listener for that key with an increase or a decrease according to the sign of the delta. It also
 * keeps a one-second progress value, driven by a task created once dependencies are injected.
 * GetProgress starts that task when it is not running and reports 1 for that call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Svelto.IoC;
using Svelto.Tasks;
using UnityEngine;

internal sealed class ProgressWatcher : InjectableBehaviour
{
    private bool _running;
    private float _progress;
    private TaskRoutine _task;
    private DelayCalculator _notifier;
    private Dictionary<int, HashSet<IProgressListener>> _listeners = new Dictionary<int, HashSet<IProgressListener>>();

    [Inject]
    internal DelayCalculator Notifier
    {
        private get { return _notifier; }
        set { _notifier = value; }
    }

    public void OnDependenciesInjected()
    {
        _task = TaskRunner.Instance.CreateTask(RunProgress());
        Notifier.Subscribe(new Action<int, int, int>(OnValueChanged));
    }

    private void OnValueChanged(int source, int key, int delta)
    {
        HashSet<IProgressListener> listeners;
        if (_listeners.TryGetValue(key, out listeners))
        {
            foreach (IProgressListener listener in listeners)
            {
                // A delta of zero notifies no listener.
                if (delta < 0)
                {
                    listener.OnProgressDecreased();
                }
                else if (delta > 0)
                {
                    listener.OnProgressIncreased();
                }
            }
        }
    }

    public void AddListener(int key, IProgressListener listener)
    {
        // The first listener for a key creates that key's set; adding the same listener again has
        // no effect, because the set ignores duplicates.
        if (!_listeners.ContainsKey(key))
        {
            HashSet<IProgressListener> listeners = new HashSet<IProgressListener>();
            listeners.Add(listener);
            _listeners[key] = listeners;
        }
        else
        {
            _listeners[key].Add(listener);
        }
    }

    public void RemoveListener(int key, IProgressListener listener)
    {
        if (_listeners.ContainsKey(key))
        {
            _listeners[key].Remove(listener);
        }
    }

    public float GetProgress()
    {
        if (!_running)
        {
            _task.Start();
            return 1f;
        }
        // Progress grows by frame time, so it reaches 1 after about a second; the clamp keeps
        // reported values between 0.1 and 1, so 0.03 after one frame shows as 0.1.
        return Mathf.Clamp(_progress, 0.1f, 1f);
    }

    private IEnumerator RunProgress()
    {
        _running = true;
        _progress = 0f;

        while (_progress < 1f)
        {
            yield return null;
            _progress += Time.deltaTime;
        }

        _running = false;
    }
}
