/*
 * Keeps block bounds per id, built from anchor points, and answers spatial queries using position,
 * rotation and pivot offset from the injected GameStateService. ToLocalPosition maps world points
 * into an id's frame, and IsWithinRange compares them with the pivot-relative box from
 * GetLocalBounds.
 */
using System;
using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

internal sealed class AnchorRegistry
{
    private Dictionary<int, AnchorEntry> _anchors = new Dictionary<int, AnchorEntry>();

    [Inject]
    public GameStateService Placement { private get; set; }

    /// <summary>
    /// Dictionary.Add throws ArgumentException when the id is already registered.
    /// </summary>
    public void RegisterAnchor(int id, IEnumerable<AnchorPoint> points)
    {
        AnchorEntry entry = new AnchorEntry();
        entry.positions = GridConversion.GetBoundsOfBlocks(points);
        _anchors.Add(id, entry);
    }

    /// <summary>
    /// The frame origin is the position plus the rotated pivot offset; undoing the rotation on the
    /// offset from that origin gives local coordinates.
    /// </summary>
    public Vector3 ToLocalPosition(int id, Vector3 worldPosition)
    {
        Vector3 origin = Placement.GetPosition(id) + Placement.GetRotation(id) * Placement.GetPivotOffset(id);
        return Quaternion.Inverse(Placement.GetRotation(id)) * (worldPosition - origin);
    }

    /// <summary>
    /// Copies the first two stored points, leaving the registered entry unchanged, then shifts them
    /// by the pivot offset; IsWithinRange treats them as minimum and maximum corners.
    /// </summary>
    public Vector3[] GetLocalBounds(int id)
    {
        Vector3[] bounds = new Vector3[2];
        Array.Copy(_anchors[id].positions, bounds, 2);
        Vector3 offset = Placement.GetPivotOffset(id);
        for (int i = 0; i < bounds.Length; i++)
        {
            bounds[i] -= offset;
        }
        return bounds;
    }

    /// <summary>
    /// Adds the squared gap on each axis where the point lies outside the box, so an inside point
    /// scores 0. Example: box (0,0,0)-(1,1,1) and point (3,0.5,-1) give 4 from x plus 1 from z, so
    /// 5.
    /// </summary>
    public bool IsWithinRange(int id, Vector3 point, float maxSqrDistance, Vector3[] bounds)
    {
        float sqrDistance = 0f;
        if (point.x < bounds[0].x)
        {
            sqrDistance += Square(point.x - bounds[0].x);
        }
        else if (point.x > bounds[1].x)
        {
            sqrDistance += Square(point.x - bounds[1].x);
        }
        if (point.y < bounds[0].y)
        {
            sqrDistance += Square(point.y - bounds[0].y);
        }
        else if (point.y > bounds[1].y)
        {
            sqrDistance += Square(point.y - bounds[1].y);
        }
        if (point.z < bounds[0].z)
        {
            sqrDistance += Square(point.z - bounds[0].z);
        }
        else if (point.z > bounds[1].z)
        {
            sqrDistance += Square(point.z - bounds[1].z);
        }
        return sqrDistance <= maxSqrDistance;
    }

    private float Square(float value)
    {
        return value * value;
    }

    /// <summary>
    /// Throws KeyNotFoundException for an unregistered id.
    /// </summary>
    public void Deactivate(int id)
    {
        SetInactive(id);
    }

    private void SetInactive(int id)
    {
        _anchors[id].enabled = false;
    }
}
