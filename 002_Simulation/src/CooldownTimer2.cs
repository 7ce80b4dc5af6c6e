/*
 * Countdown driven by Tick: after Start, each tick with time left subtracts deltaTime. When the
 * time reaches zero or below, it is clamped to 0 and the timer stops itself.
 */
using Framework.Tick;
using UnityEngine;

internal sealed class CooldownTimer2: ITickable
{
    private float _seconds;
    private bool _tick;
    private oj _Hud;

    [Svelto.IoC.Inject]
    internal oj Hud
    {
        private get { return _Hud; }
        set { _Hud = value; }
    }

    public void Start()
    {
        _tick = true;
    }

    public void Stop()
    {
        _tick = false;
    }

    public void SetRemaining(float tickLength)
    {
        _seconds = tickLength;
    }

    public float GetRemaining()
    {
        return _seconds;
    }

    public void Tick(float deltaTime)
    {
        if (_tick && _seconds > 0.0)
        {
            _seconds -= deltaTime;

            if (_seconds <= 0.0)
            {
            	_seconds = 0.0f;
            	Stop();
            }
        }

        // Runs on every tick, even when stopped or at zero, so Hud.gfo always gets the current
        // remaining seconds.
        Hud.gfo(_seconds);
    }
}
