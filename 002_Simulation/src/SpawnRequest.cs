/*
 * Carries one spawn request's state as plain fields; playerId starts at -1 and upDirection at
 * world up.
 */
using UnityEngine;

internal sealed class SpawnRequest
{
    internal Vector3     position;
    internal Byte3       gridPosition;
    internal bool        isReady;
    internal bool        isLocked;
    internal bool        isRemote;
    internal CubeEventHub machine;

    internal Vector3 upDirection = Vector3.up;
    internal int     playerId    = -1;
}
