/*
 * Derives size and clearance figures for a set of grid cubes. ComputeBounds folds every cube's dmj
 * grid coordinate into a per-axis minimum and maximum. It converts both corners with
 * GridConversion.ByteToWorldPosition and stores their midpoint, the larger horizontal span and the
 * vertical span. MeasureClearance folds dmj and each cube's dml points in a similar way, then
 * measures from a pivot cube to the highest y, the lowest y and the smallest z. Callers read the
 * results from the public fields after either call.
 */
using UnityEngine;

using Svelto.DataStructures;

internal sealed class BoundsCalculator
{
    public Transform Root;
    public GameObject Body;
    public float Extent;
    public float Height;
    public float ForwardClearance;
    public float BackClearance;
    public float SideClearance;
    public Vector3 Center;
    public BoundsCalculator()
    {
    }
    /// <summary>
    /// Min and max are folded axis by axis, so they can come from different cubes: dmj values
    /// (2,0,5) and (4,3,1) give min (2,0,1) and max (4,3,5). With an empty list the corners stay at
    /// Byte3.MaxValue and Byte3.MinValue.
    /// </summary>
    public void ComputeBounds(FasterList<Cube> cubes)
    {
        Byte3 min = Byte3.MaxValue;
        Byte3 max = Byte3.MinValue;
        int index;
        for (index = 0; index < cubes.Count; index = index + 1)
        {
            min.x = (byte)Mathf.Min((int)cubes[index].dmj.x, (int)min.x);
            max.x = (byte)Mathf.Max((int)cubes[index].dmj.x, (int)max.x);
            min.y = (byte)Mathf.Min((int)cubes[index].dmj.y, (int)min.y);
            max.y = (byte)Mathf.Max((int)cubes[index].dmj.y, (int)max.y);
            min.z = (byte)Mathf.Min((int)cubes[index].dmj.z, (int)min.z);
            max.z = (byte)Mathf.Max((int)cubes[index].dmj.z, (int)max.z);
        }
        // Both corners are converted to world space before subtracting, so size and Center are in
        // world units rather than grid steps.
        Vector3 size = GridConversion.ByteToWorldPosition(max) - GridConversion.ByteToWorldPosition(min);
        Center = (GridConversion.ByteToWorldPosition(min) + GridConversion.ByteToWorldPosition(max)) * 0.5f;
        // Extent keeps the wider of the two horizontal spans; a size of (1.0, 0.6, 2.0) yields
        // Extent 2.0 and Height 0.6.
        Extent = Mathf.Max(size.x, size.z);
        Height = size.y;
    }
    /// <summary>
    /// Scans both the cube origins and every dml point, so a point lying past its cube's dmj still
    /// widens the range. The running values start at 0 for maxY and at 255 for minY and minZ, the
    /// two ends of the byte range, so the first value seen replaces them.
    /// </summary>
    public void MeasureClearance(Cube pivot, FasterList<Cube> cubes)
    {
        int cubeIndex, pointIndex;
        int maxY = 0;
        int minY = 255;
        int minZ = 255;
        for (cubeIndex = 0; cubeIndex < cubes.Count; cubeIndex = cubeIndex + 1)
        {
            if (cubes[cubeIndex].dmj.y > maxY)
            {
                maxY = cubes[cubeIndex].dmj.y;
            }
            if (cubes[cubeIndex].dmj.y < minY)
            {
                minY = cubes[cubeIndex].dmj.y;
            }
            if (cubes[cubeIndex].dmj.z < minZ)
            {
                minZ = cubes[cubeIndex].dmj.z;
            }
            for (pointIndex = 0; pointIndex < cubes[cubeIndex].dml.Count; pointIndex = pointIndex + 1)
            {
                Byte3 point = cubes[cubeIndex].dml[pointIndex];
                Byte3 upperPoint;
                if (point.y > maxY)
                {
                    upperPoint = cubes[cubeIndex].dml[pointIndex];
                    maxY = upperPoint.y;
                }
                Byte3 lowCandidate = cubes[cubeIndex].dml[pointIndex];
                Byte3 lowerPoint;
                if (lowCandidate.y < minY)
                {
                    lowerPoint = cubes[cubeIndex].dml[pointIndex];
                    minY = lowerPoint.y;
                }
                Byte3 sideCandidate = cubes[cubeIndex].dml[pointIndex];
                if (sideCandidate.z < minZ)
                {
                    minZ = cubes[cubeIndex].dml[pointIndex].z;
                }
            }
        }
        // Each difference is in grid steps until ScaleDownFloat converts it. Pivot y 10 with maxY
        // 14 and minY 8 passes 4 and 2, and pivot z 6 with minZ 3 passes 3. An empty list leaves
        // the start values in place, which makes the differences zero or negative.
        ForwardClearance = GridConversion.ScaleDownFloat(maxY - pivot.dmj.y);
        BackClearance = GridConversion.ScaleDownFloat(pivot.dmj.y - minY);
        SideClearance = GridConversion.ScaleDownFloat(pivot.dmj.z - minZ);
    }
}
