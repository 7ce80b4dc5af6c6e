using UnityEngine;

/// <summary>
/// One cube of a saved machine: its type, its grid cell, its rotation as an index into the 24
/// right-angle orientations, and its damage. The index is the face the cube's up points to
/// (up, down, forward, back, right, left) times four plus its quarter turns about that axis.
/// </summary>
public sealed class AnchorPoint
{
    public uint cubeTypeId;
    public Byte3 gridPosition;
    public byte rotation;
    public byte damage;
    public bool showAsDamged;
    public bool visited;

    static readonly Quaternion[] rotations = BuildRotations();

    public AnchorPoint()
    {
    }

    public AnchorPoint(AnchorPoint source)
    {
        cubeTypeId = source.cubeTypeId;
        gridPosition = source.gridPosition;
        rotation = source.rotation;
        damage = source.damage;
        showAsDamged = source.showAsDamged;
        visited = source.visited;
    }

    public static Quaternion IndexToRotation(int index)
    {
        return rotations[index];
    }

    /// <summary>The orientation nearest to the given rotation.</summary>
    public static int RotationToIndex(Quaternion rotation)
    {
        int best = 0;
        float bestDot = -1f;
        for (int i = 0; i < rotations.Length; i++)
        {
            float dot = Mathf.Abs(Quaternion.Dot(rotations[i], rotation));
            if (dot > bestDot)
            {
                bestDot = dot;
                best = i;
            }
        }
        return best;
    }

    static Quaternion[] BuildRotations()
    {
        Vector3[] faces = { Vector3.up, Vector3.down, Vector3.forward, Vector3.back, Vector3.right, Vector3.left };
        var result = new Quaternion[faces.Length * 4];
        for (int face = 0; face < faces.Length; face++)
        {
            Quaternion tilt = face == 1 ? Quaternion.AngleAxis(180f, Vector3.forward) : Quaternion.FromToRotation(Vector3.up, faces[face]);
            for (int turn = 0; turn < 4; turn++)
                result[face * 4 + turn] = tilt * Quaternion.AngleAxis(90f * turn, Vector3.up);
        }
        return result;
    }
}
