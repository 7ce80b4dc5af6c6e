using UnityEngine;

/// <summary>
/// Packs the positions and rotations the battle sends over the network into fewer bytes. A
/// position keeps each axis as a short in 1/50 m steps (up to about ±655 m); a rotation keeps the
/// x, y and z parts of its quaternion as shorts, w being rebuilt as the positive root; a single
/// angle in degrees fits one byte in 256 steps around the circle.
/// </summary>
internal static class DataCompressor
{
    public enum CompressionType
    {
        MachinePosition,
        MachineRotation
    }

    public struct V3Compressed
    {
        public short x;
        public short y;
        public short z;
    }

    public struct Q3Compressed
    {
        public short x;
        public short y;
        public short z;
    }

    const float PositionStepsPerMetre = 50f;

    static float Steps(CompressionType type)
    {
        return type == CompressionType.MachinePosition ? PositionStepsPerMetre : short.MaxValue;
    }

    static short ToShort(float value, float steps)
    {
        return (short)Mathf.Clamp(Mathf.Round(value * steps), -short.MaxValue, short.MaxValue);
    }

    public static V3Compressed CompressVector3(Vector3 value, CompressionType type)
    {
        float steps = Steps(type);
        return new V3Compressed { x = ToShort(value.x, steps), y = ToShort(value.y, steps), z = ToShort(value.z, steps) };
    }

    public static Vector3 DecompressVector3(V3Compressed value, CompressionType type)
    {
        float steps = Steps(type);
        return new Vector3(value.x / steps, value.y / steps, value.z / steps);
    }

    public static Q3Compressed CompressQuaternion(Quaternion value, CompressionType type)
    {
        // q and -q are the same rotation, so the one with a non-negative w is sent.
        float sign = value.w < 0f ? -1f : 1f;
        float steps = Steps(type);
        return new Q3Compressed { x = ToShort(value.x * sign, steps), y = ToShort(value.y * sign, steps), z = ToShort(value.z * sign, steps) };
    }

    public static Quaternion DecompressQuaternion(Q3Compressed value, CompressionType type)
    {
        float steps = Steps(type);
        float x = value.x / steps, y = value.y / steps, z = value.z / steps;
        float w = Mathf.Sqrt(Mathf.Max(0f, 1f - x * x - y * y - z * z));
        return new Quaternion(x, y, z, w);
    }

    public static byte CompressFloatAsByte(float degrees, CompressionType type)
    {
        return (byte)((int)Mathf.Round(degrees / 360f * 256f) & 0xFF);
    }

    /// <summary>The angle comes back in (-180, 180].</summary>
    public static float DecompressFloatAsByte(byte value, CompressionType type)
    {
        float degrees = value * 360f / 256f;
        return degrees > 180f ? degrees - 360f : degrees;
    }
}
