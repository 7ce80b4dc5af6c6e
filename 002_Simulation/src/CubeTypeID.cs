using System;

/// <summary>
/// The id of a cube type, as the cube list, the catalog and the inventory give it (a uint on the
/// wire). It converts to its uint where counts are kept by id.
/// </summary>
public struct CubeTypeID : IEquatable<CubeTypeID>
{
	/// <summary>The plain building cube, selected until the player picks another.</summary>
	public static readonly CubeTypeID StandardCubeID = new CubeTypeID(0u);
	/// <summary>The pilot seat, of which a machine needs exactly one.</summary>
	public static readonly CubeTypeID DrivingSeatCubeID = new CubeTypeID(1u);

	public readonly uint ID;

	public CubeTypeID(uint id)
	{
		ID = id;
	}

	public static explicit operator CubeTypeID(uint id) { return new CubeTypeID(id); }
	public static implicit operator uint(CubeTypeID cubeType) { return cubeType.ID; }

	public static bool operator ==(CubeTypeID a, CubeTypeID b) { return a.ID == b.ID; }
	public static bool operator !=(CubeTypeID a, CubeTypeID b) { return a.ID != b.ID; }

	public bool Equals(CubeTypeID other) { return ID == other.ID; }
	public override bool Equals(object obj) { return obj is CubeTypeID && Equals((CubeTypeID)obj); }
	public override int GetHashCode() { return ID.GetHashCode(); }
	public override string ToString() { return ID.ToString(); }
}
