using System;
using System.Threading;

/// <summary>Test helper: runs the engine stand-in's frames until a condition holds or 20 seconds pass.</summary>
static class EngineFrames
{
    public static void RunUntil(Func<bool> done)
    {
        for (var until = DateTime.Now.AddSeconds(20); !done() && DateTime.Now < until; Thread.Sleep(2))
            UnityEngine.EngineLoop.RunFrame();
    }
}
