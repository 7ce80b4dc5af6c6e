/*
 * Repeating timer that invokes a callback whenever accumulated time reaches a duration.
 */
using System;

internal sealed class CooldownTimer
{
    private Action onElapsed;
    private float elapsed;
    private float duration;
    public CooldownTimer(Action callback, float seconds)
    {
        this.onElapsed = callback;
        this.duration = seconds;
        this.elapsed = 0f;
    }
    /// <summary>
    /// Overshoot is discarded: a duration of 1 with steps of 0.4 fires on the third call at 1.2 and
    /// restarts at 0. A duration of zero or less never fires.
    /// </summary>
    public void Advance(float deltaTime)
    {
        if (this.elapsed < this.duration)
        {
            this.elapsed = this.elapsed + deltaTime;
            if (this.elapsed >= this.duration)
            {
                this.onElapsed.Invoke();
                this.elapsed = 0f;
            }
        }
    }
}
