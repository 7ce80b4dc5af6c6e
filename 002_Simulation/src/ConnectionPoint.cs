using System;
using UnityEngine;

/// <summary>
/// A point where a cube joins a neighbour: its offset from the cube's cell and the direction it
/// faces, both in the cube's own space.
/// </summary>
[Serializable]
public class ConnectionPoint
{
    public Vector3 offset;
    public Vector3 direction;
}
