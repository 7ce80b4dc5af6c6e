/*
 * Quits the Unity application once the collection returned by Session.erq() has stayed empty for
 * 60 accumulated seconds and a marker file exists on disk. Tick is called with each frame's
 * elapsed seconds.
 */
using Framework.Tick;

using Svelto.IoC;

sealed class AutoQuitWatcher : ITickable
{
    public AutoQuitWatcher()
    {
    }

    [Inject]
    internal GameStateService Session { private get; set; }

    public void Tick(float deltaSec)
    {
        // While the collection is non-empty the timer pauses rather than resets, so empty
        // stretches add up across interruptions.
        if (!all_engines_are_empty())
            return;

        elapsedTime += deltaSec;

        if (elapsedTime >= timeout)
        {
            if (file_requesting_exit())
                force_unity_exit();

            // The timer resets after each 60-second check, so the file is polled at most once per
            // window.
            elapsedTime = 0;
        }
    }

    private bool all_engines_are_empty()
    {
        return Session.erq().Count == 0;
    }

    private bool file_requesting_exit()
    {
        return System.IO.File.Exists(ResourceStrings.DecodeString(-1506137047));
    }

    private void force_unity_exit()
    {
        Print.Log(ResourceStrings.DecodeString(-1506136844));
        UnityEngine.Application.Quit();
    }

    private readonly float timeout = 60;
    private float elapsedTime;
}
