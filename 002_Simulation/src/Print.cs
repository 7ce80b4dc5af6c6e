using UnityEngine;

/// <summary>
/// The game's log: messages and warnings go to the engine's console.
/// </summary>
internal static class Print
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }

    public static void LogWarning(object message)
    {
        Debug.LogWarning(message);
    }
}
