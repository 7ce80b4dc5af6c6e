/*
 * Posts teleport sound events on a target object after an optional delay. The event is chosen by
 * whether the whole machine moved and by how many cubes did.
 */
using UnityEngine;
using System.Collections;

using Fabric;

/// <summary>
/// Plays the teleport audio,
/// taking into account the number of cubes that were teleported.
/// </summary>
public sealed class MachineTeleportAudioFabric : IMachineTeleportAudio
{
    /// <summary>
    /// Must be run as a coroutine for the wait to happen. entireMachine takes precedence over
    /// numCubes, and any count other than 1 up to 10, including 0, gets the multiple sound.
    /// </summary>
    public IEnumerator PlayAudio(float initialWait, bool entireMachine, int numCubes, GameObject target)
    {
        yield return new WaitForSeconds(initialWait);

        if (entireMachine)
        {
            EventManager.Instance.PostEvent("WE_ActionBot_Teleport_Full", EventAction.PlaySound, null, target);
        }
        else if (numCubes != 1)
        {
            // A single cube plays no sound.
            if (numCubes <= 10)
            {
                // <= 10 cubes.
                EventManager.Instance.PostEvent("WE_ActionBot_Teleport_Multiple", EventAction.PlaySound, null, target);

            }
            else
            {

                // > 10 cubes.
                EventManager.Instance.PostEvent("WE_ActionBot_Teleport_Massive", EventAction.PlaySound, null, target);
            }
        }
    }

    public void PlayDamagedCubeAudio(GameObject target)
    {
        EventManager.Instance.PostEvent("WE_ActionBot_Teleport_DamageWarning", EventAction.PlaySound, null, target);
    }

    public void PlayExplodeRobotSound(GameObject target)
    {
        EventManager.Instance.PostEvent("WE_ActionBot_Teleport_Fallthrough", EventAction.PlaySound, null, target);
    }
}
