/*
 * Extension methods that answer face queries on PersistentCubeData. Some read its selectable and
 * occluding face flags directly; others take a vector and pick the face whose axis lines up with
 * it. Alignment uses dot products against 0.95, roughly within 18 degrees of an axis, and
 * connection points use the tighter 0.99.
 */
using UnityEngine;

internal static class CubeFaceExtensions
{
	private static float alignmentThreshold = 0.95f;

	/// <summary>
	/// Any face other than the five listed, including Right, falls through to the right flag.
	/// </summary>
	public static bool IsSelectableFace(this PersistentCubeData cubeData, CubeFace face)
	{
		switch (face)
		{
		case CubeFace.Back:
			return cubeData.selectableFaces.back;
		case CubeFace.Front:
			return cubeData.selectableFaces.front;
		case CubeFace.Up:
			return cubeData.selectableFaces.up;
		case CubeFace.Down:
			return cubeData.selectableFaces.down;
		case CubeFace.Left:
			return cubeData.selectableFaces.left;
		}
		return cubeData.selectableFaces.right;
	}

	public static bool IsOccludingFace(this PersistentCubeData cubeData, CubeFace face)
	{
		switch (face)
		{
		case CubeFace.Back:
			return cubeData.occludingFaces.back;
		case CubeFace.Front:
			return cubeData.occludingFaces.front;
		case CubeFace.Up:
			return cubeData.occludingFaces.up;
		case CubeFace.Down:
			return cubeData.occludingFaces.down;
		case CubeFace.Left:
			return cubeData.occludingFaces.left;
		case CubeFace.Right:
			return cubeData.occludingFaces.right;
		}
		// Unlike IsSelectableFace, a value outside the six faces yields false.
		return false;
	}

	/// <summary>
	/// Tests the rotated up axis first, then forward, then right, and the first axis within the
	/// threshold decides. With no rotation and direction (0, 1, 0), the up dot is 1, so the Up
	/// occluding flag is returned. A diagonal such as (0.7, 0.7, 0) gives dots of 0.7, 0 and 0.7,
	/// so no axis matches and the result is false.
	/// </summary>
	public static bool IsFacingDirection(this PersistentCubeData cubeData, Quaternion rotation, Vector3 direction)
	{
		float num = Vector3.Dot(rotation * Vector3.up, direction);
		if (num > CubeFaceExtensions.alignmentThreshold)
		{
			return cubeData.IsOccludingFace(CubeFace.Up);
		}
		if (num < -CubeFaceExtensions.alignmentThreshold)
		{
			return cubeData.IsOccludingFace(CubeFace.Down);
		}
		num = Vector3.Dot(rotation * Vector3.forward, direction);
		if (num > CubeFaceExtensions.alignmentThreshold)
		{
			return cubeData.IsOccludingFace(CubeFace.Front);
		}
		if (num < -CubeFaceExtensions.alignmentThreshold)
		{
			return cubeData.IsOccludingFace(CubeFace.Back);
		}
		num = Vector3.Dot(rotation * Vector3.right, direction);
		if (num > CubeFaceExtensions.alignmentThreshold)
		{
			return cubeData.IsOccludingFace(CubeFace.Right);
		}
		return num < -CubeFaceExtensions.alignmentThreshold && cubeData.IsOccludingFace(CubeFace.Left);
	}

	public static bool HasConnectionPoint(this PersistentCubeData cubeData, Quaternion rotation, Vector3 direction, Vector3 offset)
	{
		ConnectionPoint connectionPoint;
		return cubeData.TryGetConnectionPoint(rotation, direction, offset, out connectionPoint);
	}

	public static bool TryGetConnectionPoint(this PersistentCubeData cubeData, Quaternion rotation, Vector3 direction, Vector3 offset, out ConnectionPoint connectionPoint)
	{
		for (int i = 0; i < cubeData.connectionPoints.Count; i++)
		{
			connectionPoint = cubeData.connectionPoints[i];
			// Offsets use Unity's Vector3 ==, which tolerates tiny differences. The first point
			// whose rotated direction has a dot above 0.99 (about 8 degrees) with direction is
			// returned.
			if (connectionPoint.offset == offset)
			{
				float num = Vector3.Dot(rotation * connectionPoint.direction, direction);
				if (num > 0.99f)
				{
					return true;
				}
			}
		}
		connectionPoint = null;
		return false;
	}

	/// <summary>
	/// The normal is read as given, not rotated, and x, y and z are tested in that order. For (0,
	/// -1, 0) both x checks fail, so the down flag is returned.
	/// </summary>
	public static bool IsPlacementFace(this PersistentCubeData cubeData, Vector3 normal)
	{
		if (normal.x >= CubeFaceExtensions.alignmentThreshold)
		{
			return cubeData.placementFaces.right;
		}
		if (normal.x <= -CubeFaceExtensions.alignmentThreshold)
		{
			return cubeData.placementFaces.left;
		}
		if (normal.y >= CubeFaceExtensions.alignmentThreshold)
		{
			return cubeData.placementFaces.up;
		}
		if (normal.y <= -CubeFaceExtensions.alignmentThreshold)
		{
			return cubeData.placementFaces.down;
		}
		if (normal.z >= CubeFaceExtensions.alignmentThreshold)
		{
			return cubeData.placementFaces.front;
		}
		return normal.z <= -CubeFaceExtensions.alignmentThreshold && cubeData.placementFaces.back;
	}
}
