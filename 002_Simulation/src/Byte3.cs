using UnityEngine;

/// <summary>
/// A grid cell of a machine, 0 to 255 on each axis. GridKey packs a cell into one uint (x in the
/// low byte, then y, then z) and KeyGrid unpacks it. Arithmetic wraps within a byte, so adding the
/// Byte3 of a negative offset moves back.
/// </summary>
public struct Byte3
{
    public byte x;
    public byte y;
    public byte z;

    public static readonly Byte3 zero = new Byte3(0, 0, 0);
    public static readonly Byte3 MinValue = new Byte3(byte.MinValue, byte.MinValue, byte.MinValue);
    public static readonly Byte3 MaxValue = new Byte3(byte.MaxValue, byte.MaxValue, byte.MaxValue);

    public Byte3(byte x, byte y, byte z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    /// <summary>Each axis rounded to the nearest integer, then wrapped into a byte.</summary>
    public Byte3(Vector3 v)
        : this((byte)Mathf.RoundToInt(v.x), (byte)Mathf.RoundToInt(v.y), (byte)Mathf.RoundToInt(v.z)) { }

    public static uint GridKey(byte x, byte y, byte z) => (uint)(x | (y << 8) | (z << 16));

    public static Byte3 KeyGrid(uint key) => new Byte3((byte)key, (byte)(key >> 8), (byte)(key >> 16));

    public uint GridKey() => GridKey(x, y, z);

    public Vector3 ToVector3() => new Vector3(x, y, z);

    public static Byte3 operator +(Byte3 a, Byte3 b) => new Byte3((byte)(a.x + b.x), (byte)(a.y + b.y), (byte)(a.z + b.z));
    public static Byte3 operator +(Byte3 a, Int3 b) => new Byte3((byte)(a.x + b.x), (byte)(a.y + b.y), (byte)(a.z + b.z));
    public static Byte3 operator -(Byte3 a, Byte3 b) => new Byte3((byte)(a.x - b.x), (byte)(a.y - b.y), (byte)(a.z - b.z));
    public static bool operator ==(Byte3 a, Byte3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
    public static bool operator !=(Byte3 a, Byte3 b) => !(a == b);

    public static explicit operator Byte3(Int3 i) => new Byte3((byte)i.x, (byte)i.y, (byte)i.z);

    public override bool Equals(object obj) => obj is Byte3 other && this == other;

    public override int GetHashCode() => (int)GridKey();

    public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
}
