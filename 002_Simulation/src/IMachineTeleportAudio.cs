using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the teleport sound of a machine, or of some of its cubes, as a coroutine.
/// </summary>
public interface IMachineTeleportAudio
{
    IEnumerator PlayAudio(float initialWait, bool entireMachine, int numCubes, GameObject target);
}
