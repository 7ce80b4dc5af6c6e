using System;
using System.Collections.Generic;

/// <summary>
/// The data a cube type keeps with its prefab: which faces can be selected, hide their neighbour
/// or take a placement, its connection points, and whether it may be rotated; with the type id
/// and category the catalogue files it under.
/// </summary>
[Serializable]
public class PersistentCubeData
{
    public CubeTypeID cubeType;
    public CubeCategory category;
    public string name;
    public bool canRotate;
    public CubeFaces selectableFaces = new CubeFaces();
    public CubeFaces occludingFaces = new CubeFaces();
    public CubeFaces placementFaces = new CubeFaces();
    public List<ConnectionPoint> connectionPoints = new List<ConnectionPoint>();
}
