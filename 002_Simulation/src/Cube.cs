/*
 * Holds a placed block's physics values, cell, build ordinal and display data, plus a private
 * definition and an optional connection node that only the constructors set. Constructors that
 * take a CubeInstance copy its mass, drag, angular drag, centre-of-mass offset and name, and
 * ApplyInstance can overwrite these later. The constructor without an instance keeps the field
 * defaults. The == and != operators compare cells only, while Equals and Matches also require the
 * very same instance.
 */
using System.Collections.Generic;
using UnityEngine;

internal sealed class Cube
{
    public float Mass = 5f;
    public float Drag;
    public float AngularDrag = 0.04f;
    public int TimeToLive = 1;
    public int Sequence;
    public int Layer;
    public int Rank;
    public int Stage;
    public int Tier;
    public Byte3 Cell;
    public Vector3 CenterOfMassOffset;
    public List<Byte3> Waypoints = new List<Byte3>();
    public int Ordinal;
    public string DisplayName;
    public Color Tint = Color.white;
    public bool IsLoaded;
    public bool IsVisible;
    public int cost;
    public int originalCost;

    private PersistentCubeData cubeData;
    private ConnectionNode anchor;

    /// <summary>
    /// Chains to the instance constructor first, so the physics values and definition are set
    /// before the anchor is stored.
    /// </summary>
    public Cube(CubeInstance cubeInstance, ConnectionNode anchor, PersistentCubeData inCubeData, Byte3 position, int localBuildID) : this(cubeInstance, inCubeData, position, localBuildID)
    {
        setAnchor(anchor);
        IsLoaded = false;
    }

    public Cube(CubeInstance cubeInstance, PersistentCubeData inCubeData, Byte3 position, int localBuildID)
    {
        setCubeData(inCubeData);

        this.Mass = cubeInstance.mass;
        this.Drag = cubeInstance.drag; 
        this.AngularDrag = cubeInstance.angularDrag;
        this.CenterOfMassOffset = cubeInstance.comOffset;
        this.Cell = position;
        this.Ordinal = localBuildID;
        this.DisplayName = cubeInstance.name;
        this.IsLoaded = false;
    }

    /// <summary>
    /// No CubeInstance is read, so Mass stays 5, Drag stays 0 and AngularDrag stays 0.04.
    /// </summary>
    public Cube(ConnectionNode anchor, PersistentCubeData inCubeData, Byte3 position, int localBuildID)
    {
        setAnchor(anchor);
        setCubeData(inCubeData);
        this.Cell = position;
        this.Ordinal = localBuildID;
        IsLoaded = false;
    }

    /// <summary>
    /// With the default TimeToLive of 1, a new block is not expired; once the value reaches 0 or
    /// goes below it, the block is.
    /// </summary>
    public bool IsExpired()
    {
        return TimeToLive <= 0;
    }

    public PersistentCubeData GetData()
    {
        return cubeData;
    }

    private void setCubeData(PersistentCubeData cubeData)
    {
        this.cubeData = cubeData;
    }

    public ConnectionNode GetAnchor()
    {
        return anchor;
    }

    private void setAnchor(ConnectionNode anchor)
    {
        this.anchor = anchor;
    }

    /// <summary>
    /// Refreshes only the physics values and name; Cell, Ordinal, the definition and the anchor
    /// stay as they are.
    /// </summary>
    public void ApplyInstance(CubeInstance cubeInstance)
    {
        Mass = cubeInstance.mass;
        Drag = cubeInstance.drag;
        AngularDrag = cubeInstance.angularDrag;
        DisplayName = cubeInstance.name;
        CenterOfMassOffset = cubeInstance.comOffset;
    }

    public override bool Equals(object obj)
    {
        Cube cube = obj as Cube;
        if ((object)cube == null)
        {
            return false;
        }
        // base.Equals here is object reference equality, so this returns true only when obj is
        // this same block.
        return base.Equals(obj) && Cell == cube.Cell;
    }

    public bool Matches(Cube cube)
    {
        return base.Equals(cube) && Cell == cube.Cell;
    }

    /// <summary>
    /// Hashing by Cell alone gives blocks in the same cell the same hash.
    /// </summary>
    public override int GetHashCode()
    {
        return Cell.GetHashCode();
    }

    /// <summary>
    /// The check goes to the definition stored by the constructor.
    /// </summary>
    public bool CheckFace(CubeFace face)
    {
        return CubeFaceExtensions.IsSelectableFace(GetData(), face);
    }

    public bool CheckTransform(Quaternion rotation, Vector3 a, Vector3 b)
    {
        return CubeFaceExtensions.HasConnectionPoint(GetData(), rotation, a, b);
    }


    public static bool operator ==(Cube a, Cube b)
    {
        // If both are null, or both are same instance, return true.
        if (System.Object.ReferenceEquals(a, b))
        {
            return true;
        }

        // If one is null, but not both, return false.
        if (((object)a == null) || ((object)b == null))
        {
            return false;
        }

        // Return true if the fields match:
        return a.Cell == b.Cell;
    }

    /// <summary>
    /// Negates ==, so != also compares by cell only.
    /// </summary>
    public static bool operator !=(Cube a, Cube b)
    {
        return !(a == b);
    }
}
