/*
 * Packs the aim state of a list of cube anchors and a weapon raycast into serialized bytes, and
 * draws a debug sphere at the first node's centre of mass.
 */
using System.Collections.Generic;
using UnityEngine;

internal sealed class AimRecorder
{
    public List<CubeAnchor> nodes;
    public WeaponRaycast raycast;
    private bool _cancelled;

    public void DrawGizmos()
    {
        if (nodes != null && nodes.Count > 0)
        {
            // The body's centre of mass is in local space, so it is rotated and offset by the
            // body's pose to get a world position.
            Gizmos.DrawSphere(nodes[0].body.rotation * nodes[0].body.centerOfMass + nodes[0].body.position, 0.2f);
        }
    }

    public void Cancel()
    {
        _cancelled = true;
    }

    public byte[] BuildSnapshot()
    {
        // After Cancel, or with no nodes or no raycast, the caller gets null instead of bytes.
        if (_cancelled || nodes == null || nodes.Count == 0 || raycast == null)
        {
            return null;
        }

        AimSnapshot snapshot = new AimSnapshot(nodes, nodes[0].body.centerOfMass, raycast.aimPoint, Time.time);
        return snapshot.Serialize();
    }
}
