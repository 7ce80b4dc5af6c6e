using UnityEngine;

/// <summary>
/// The developers' trace console: lines go to the engine's log.
/// </summary>
internal static class EdsConsole
{
    public static void Print(string line)
    {
        Debug.Log(line);
    }
}
