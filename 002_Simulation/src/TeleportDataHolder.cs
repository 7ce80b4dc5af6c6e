using UnityEngine;

/// <summary>
/// Scene data for the teleport effect: the explosion prefab MachineTeleportData hands over and
/// CubeRemovalService spawns.
/// </summary>
public sealed class TeleportDataHolder
{
    public GameObject explosionPrefab;
}
