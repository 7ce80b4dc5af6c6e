using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using UnityEngine;

/// <summary>
/// Converts between world space and a grid of 0.2-unit cubes, with 5 cubes per world unit.
/// </summary>
internal static class GridConversion
{
  private static float CubeSize
  {
    get
    {
      return 0.2f;
    }
  }

  private static float HalfCubeSize
  {
    get
    {
      return 0.1f;
    }
  }

  private static float CubesPerUnit
  {
    get
    {
      return 5f;
    }
  }

  /// <summary>
  /// Uses floor, so negative coordinates go to the lower cell. For example, (0.3, -0.1, 1.0) scales
  /// to (1.5, -0.5, 5) and gives cell (1, -1, 5).
  /// </summary>
  public static Int3 ToGridPosition(Vector3 position)
  {
    Vector3 scaled = position * CubesPerUnit;
    int x = Mathf.FloorToInt(scaled.x);
    int y = Mathf.FloorToInt(scaled.y);
    int z = Mathf.FloorToInt(scaled.z);
    return new Int3(x, y, z);
  }

  /// <summary>
  /// Returns the cell centre. For example, cell (1, 2, 3) gives (0.3, 0.5, 0.7).
  /// </summary>
  public static Vector3 ByteToWorldPosition(Byte3 position)
  {
    return new Vector3(position.x * CubeSize + HalfCubeSize, position.y * CubeSize + HalfCubeSize, position.z * CubeSize + HalfCubeSize);
  }

  public static Vector3 IntToWorldPosition(Int3 position)
  {
    return new Vector3(position.x * CubeSize + HalfCubeSize, position.y * CubeSize + HalfCubeSize, position.z * CubeSize + HalfCubeSize);
  }

  public static Vector3 ScaleDownVector(Vector3 vector)
  {
    return vector * CubeSize;
  }

  /// <summary>
  /// Returns the cell's minimum corner with no half-cube offset. For example, cell (1, 2, 3) gives
  /// (0.2, 0.4, 0.6).
  /// </summary>
  public static Vector3 ByteToScaledVector(Byte3 position)
  {
    return new Vector3(position.x * CubeSize, position.y * CubeSize, position.z * CubeSize);
  }

  public static Vector3 IntToScaledVector(Int3 position)
  {
    return new Vector3(position.x * CubeSize, position.y * CubeSize, position.z * CubeSize);
  }

  public static float ScaleDownFloat(float value)
  {
    return value * CubeSize;
  }

  public static Vector3 ScaleUpVector(Vector3 vector)
  {
    return vector * CubesPerUnit;
  }

  public static float ScaleUpFloat(float value)
  {
    return value * CubesPerUnit;
  }

  public static Int3 FaceToDirection(CubeFace face)
  {
    switch (face)
    {
      case CubeFace.Up:
        return Int3.up;
      case CubeFace.Down:
        return Int3.down;
      case CubeFace.Front:
        return Int3.forward;
      case CubeFace.Back:
        return Int3.back;
      case CubeFace.Right:
        return Int3.right;
      case CubeFace.Left:
        return Int3.left;
      default:
        // Thrown for any value outside the six faces.
        throw new Exception(ResourceStrings.DecodeString(-1506143454));
    }
  }

  /// <summary>
  /// An axis matches only within about 18 degrees (dot above 0.95). Axes are tested in the order
  /// up, forward, right. Diagonal or zero vectors throw.
  /// </summary>
  public static CubeFace VectorToFace(Vector3 direction)
  {
    Vector3 normalized = direction.normalized;
    float dot = Vector3.Dot(normalized, Vector3.up);
    if (dot > 0.95f)
      return CubeFace.Up;
    if (dot < -0.95f)
      return CubeFace.Down;
    dot = Vector3.Dot(normalized, Vector3.forward);
    if (dot > 0.95f)
      return CubeFace.Front;
    if (dot < -0.95f)
      return CubeFace.Back;
    dot = Vector3.Dot(normalized, Vector3.right);
    if (dot > 0.95f)
      return CubeFace.Right;
    if (dot < -0.95f)
      return CubeFace.Left;
    throw new Exception(ResourceStrings.DecodeString(-1506143475));
  }

  public static CubeFace DirectionToFace(Int3 direction)
  {
    if (direction == Int3.back)
      return CubeFace.Back;
    if (direction == Int3.forward)
      return CubeFace.Front;
    if (direction == Int3.left)
      return CubeFace.Left;
    if (direction == Int3.right)
      return CubeFace.Right;
    if (direction == Int3.up)
      return CubeFace.Up;
    if (direction == Int3.down)
      return CubeFace.Down;
    throw new Exception(ResourceStrings.DecodeString(-1506143475));
  }

  /// <summary>
  /// corners[0] is the minimum cell and corners[1] the inclusive maximum. For example, (0,0,0) and
  /// (1,1,1) give min 0.1, max 0.5 and a midpoint of 0.3 on each axis.
  /// </summary>
  public static Vector3 GetMidpoint(Byte3[] corners)
  {
    Vector3 min = ByteToWorldPosition(corners[0]);
    Vector3 max = ByteToWorldPosition(corners[1] + new Byte3((byte) 1, (byte) 1, (byte) 1));
    return (max + min) * 0.5f;
  }

  public static Vector3 GetCenterOfTransforms(out Vector3 min, FasterList<Transform> transforms)
  {
    Vector3[] bounds = GetTransformBounds(transforms);
    min = bounds[0];
    // Adds one unit to the sum of min and max before halving.
    return (min + bounds[1] + Vector3.one) * 0.5f;
  }

  public static Vector3[] GetTransformBounds(Transform[] transforms)
  {
    Vector3 min = Vector3.zero;
    Vector3 max = Vector3.zero;
    // Bounds start at the first position. An empty array returns (zero, zero).
    if (transforms.Length > 0)
      min = max = transforms[0].position;
    foreach (Transform transform in transforms)
    {
      for (int axis = 0; axis < 3; ++axis)
      {
        Vector3 position = transform.position;
        if (position[axis] < min[axis])
          min[axis] = position[axis];
        if (position[axis] > max[axis])
          max[axis] = position[axis];
      }
    }
    return new Vector3[] { min, max };
  }

  public static Vector3[] GetTransformBounds(FasterList<Transform> transforms)
  {
    Vector3 min = Vector3.zero;
    Vector3 max = Vector3.zero;
    if (transforms.Count > 0)
      min = max = transforms[0].position;
    foreach (Transform transform in transforms)
    {
      for (int axis = 0; axis < 3; ++axis)
      {
        Vector3 position = transform.position;
        if (position[axis] < min[axis])
          min[axis] = position[axis];
        if (position[axis] > max[axis])
          max[axis] = position[axis];
      }
    }
    return new Vector3[] { min, max };
  }

  public static Vector3[] GetBoundsOfCells(IEnumerable<Cube> cubes)
  {
    // Starts from an inverted box. An empty input returns min (51,51,51) and max (0,0,0), the
    // scaled values of 255 and 0.
    Byte3 min = new Byte3((byte) 255, (byte) 255, (byte) 255);
    Byte3 max = new Byte3((byte) 0, (byte) 0, (byte) 0);
    foreach (Cube cube in cubes)
    {
      for (int axis = 0; axis < 3; ++axis)
      {
        if (cube.GridPosition[axis] < min[axis])
          min[axis] = cube.GridPosition[axis];
        if (cube.GridPosition[axis] > max[axis])
          max[axis] = cube.GridPosition[axis];
      }
    }
    // Both corners are minimum corners of cells, so the box stops one cube short of the far faces.
    return new Vector3[] { ByteToScaledVector(min), ByteToScaledVector(max) };
  }

  public static Vector3[] GetBoundsOfBlocks(IEnumerable<AnchorPoint> anchors)
  {
    Byte3 min = new Byte3((byte) 255, (byte) 255, (byte) 255);
    Byte3 max = new Byte3((byte) 0, (byte) 0, (byte) 0);
    foreach (AnchorPoint anchor in anchors)
    {
      for (int axis = 0; axis < 3; ++axis)
      {
        if (anchor.Position[axis] < min[axis])
          min[axis] = anchor.Position[axis];
        if (anchor.Position[axis] > max[axis])
          max[axis] = anchor.Position[axis];
      }
    }
    return new Vector3[] { ByteToScaledVector(min), ByteToScaledVector(max) };
  }

  /// <summary>
  /// Orders by x, then y, then z, using exact float comparison. Equal positions return 0.
  /// </summary>
  public static int CompareTransformPositions(Transform first, Transform second)
  {
    Vector3 firstPosition = first.position;
    Vector3 secondPosition = second.position;
    for (int axis = 0; axis < 3; ++axis)
    {
      if (firstPosition[axis] < secondPosition[axis])
        return -1;
      if (firstPosition[axis] > secondPosition[axis])
        return 1;
    }
    return 0;
  }

  public static int CompareComponentPositions<T>(T first, T second) where T : Component
  {
    Vector3 firstPosition = first.transform.position;
    Vector3 secondPosition = second.transform.position;
    for (int axis = 0; axis < 3; ++axis)
    {
      if (firstPosition[axis] < secondPosition[axis])
        return -1;
      if (firstPosition[axis] > secondPosition[axis])
        return 1;
    }
    return 0;
  }

  public static int CompareRaycastDistance(RaycastHit first, RaycastHit second)
  {
    if (first.distance < second.distance)
      return -1;
    if (first.distance > second.distance)
      return 1;
    return 0;
  }

  internal static Cube GetVoxelAt(Byte3 position, int machineId, GameStateService gameState)
  {
    CubeEventHub hub = gameState.GetCubeEventHub(machineId);
    return hub.GetCellAt(position).GetCube();
  }

  internal static Vector3 GetWorldPositionOf(Byte3 position, int machineId, GameStateService gameState)
  {
    List<CubeAnchor> anchors = gameState.GetCubeAnchors(machineId);
    // The first anchor's transform is taken as the machine root, so the list must not be empty.
    Transform root = anchors[0].View.transform;
    return TransformLocalPoint(root, position);
  }

  internal static Vector3 TransformLocalPoint(Transform root, Byte3 position)
  {
    // Offsets to the cell centre by half a cube (0.1), applies the root rotation, then adds the
    // root position.
    return root.rotation * (ByteToScaledVector(position) + ScaleDownVector(Vector3.one * 0.5f)) + root.position;
  }

  public static Byte3 OffsetByFace(CubeFace face, int rotation, Byte3 position)
  {
    Vector3 direction = FaceToDirection(face).ToVector3();
    // Rotates the face direction by the block rotation before stepping one cell.
    Vector3 offset = AnchorPoint.IndexToRotation(rotation) * direction;
    return position + new Byte3(offset);
  }
}
