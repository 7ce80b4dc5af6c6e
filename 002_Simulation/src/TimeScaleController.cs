using UnityEngine;

internal sealed class TimeScaleController : PauseStateListener
{
  public void ApplyPauseState(bool paused)
  {
    // When the time scale is locked, pausing leaves Time.timeScale untouched.
    if (!ConfigFlags.IsTimeScaleLocked())
    {
      if (paused)
        Time.timeScale = 0f;
      else
        Time.timeScale = 1f;
    }
  }
}
