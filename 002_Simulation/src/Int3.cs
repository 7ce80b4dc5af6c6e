using UnityEngine;

/// <summary>
/// An integer grid coordinate or direction. Converts to and from Byte3 explicitly, since a Byte3
/// holds only 0 to 255 on each axis.
/// </summary>
public struct Int3
{
    public int x;
    public int y;
    public int z;

    public static readonly Int3 zero = new Int3(0, 0, 0);
    public static readonly Int3 up = new Int3(0, 1, 0);
    public static readonly Int3 down = new Int3(0, -1, 0);
    public static readonly Int3 forward = new Int3(0, 0, 1);
    public static readonly Int3 back = new Int3(0, 0, -1);
    public static readonly Int3 right = new Int3(1, 0, 0);
    public static readonly Int3 left = new Int3(-1, 0, 0);

    public Int3(int x, int y, int z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    /// <summary>Each axis rounded to the nearest integer.</summary>
    public Int3(Vector3 v) : this(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y), Mathf.RoundToInt(v.z)) { }

    public Int3(Byte3 b) : this(b.x, b.y, b.z) { }

    public Vector3 ToVector3() => new Vector3(x, y, z);

    public static Int3 operator +(Int3 a, Int3 b) => new Int3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Int3 operator -(Int3 a, Int3 b) => new Int3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Int3 operator -(Int3 a) => new Int3(-a.x, -a.y, -a.z);
    public static bool operator ==(Int3 a, Int3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
    public static bool operator !=(Int3 a, Int3 b) => !(a == b);

    public static explicit operator Int3(Byte3 b) => new Int3(b);

    public override bool Equals(object obj) => obj is Int3 other && this == other;

    public override int GetHashCode() => (x * 73856093) ^ (y * 19349663) ^ (z * 83492791);

    public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
}
