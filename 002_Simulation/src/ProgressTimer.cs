using System;
using System.Runtime.CompilerServices;
using UnityEngine;

internal sealed class ProgressTimer
{
    float _elapsed;
    bool _isComplete;
    Action _onCompleted;
    /// <summary>
    /// A duration of 4 seconds unless changed; nothing in this class sets it.
    /// </summary>
    float _duration = 4f;

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCompletedListener(Action listener)
    {
        _onCompleted += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCompletedListener(Action listener)
    {
        _onCompleted -= listener;
    }

    public float GetElapsed()
    {
        return _elapsed;
    }

    public float GetDuration()
    {
        return _duration;
    }

    public bool IsComplete()
    {
        return _isComplete;
    }

    public void Advance(float deltaTime)
    {
        // Once elapsed reaches the duration, further Advance calls do nothing, so listeners fire
        // only once per run.
        if (_elapsed < _duration)
        {
            _elapsed += deltaTime;

            if (_elapsed >= _duration)
            {
                _isComplete = true;

                if (_onCompleted != null)
                {
                    _onCompleted();
                }
            }
        }
    }

    /// <summary>
    /// Only the fractional part is rewound and it stops at the last whole second. For example, 3.4
    /// rewound by 0.6 becomes 3.0, not 2.8.
    /// </summary>
    public void Rewind(float deltaTime)
    {
        // The cast truncates toward zero, which matches floor only when elapsed is not negative.
        int whole = (int)_elapsed;
        float fraction = _elapsed - whole;

        fraction -= deltaTime;
        if (fraction < 0f)
        {
            fraction = 0f;
        }

        _elapsed = fraction + whole;
    }

    public void FloorElapsed()
    {
        _elapsed = Mathf.Floor(_elapsed);
    }
}
