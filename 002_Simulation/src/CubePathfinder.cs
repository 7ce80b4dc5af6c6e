/*
 * Answers whether two placed machines are linked through a chain of face-adjacent cubes, using a
 * best-first search. HasPath keeps open nodes in a dictionary keyed by each cube's hash code and
 * closed cubes in a set. PopLowestCost picks the open node with the smallest fCost, and
 * GetNeighbours finds occupied grid cells next to a cube's selectable faces through the injected
 * Cubes hub. The search stops as soon as the goal appears as a neighbour, so it reports
 * reachability only and builds no path from the parent links.
 */
using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

sealed class CubePathfinder
{
    /// <summary>
    /// Supplies the lookup from grid position to cube that GetNeighbours relies on; it must be
    /// injected before HasPath runs.
    /// </summary>
    [Inject] internal CubeEventHub Cubes { private get; set; }

    /// <summary>
    /// Straight-line distance between the two machines' view transforms in world units, not a count
    /// of grid steps.
    /// </summary>
    public static float GetCubeDistance(PlacedMachine from, PlacedMachine to)
    {
        return Vector3.Distance(from.GetView().transform.position, to.GetView().transform.position);
    }

    public bool HasPath(PlacedMachine start, PlacedMachine goal)
    {
        // A machine always reaches itself, so no search is made.
        if (ReferenceEquals(start, goal))
            return true;

        var openNodes = new Dictionary<int, PathNode2>();
        var closedCubes = new HashSet<PlacedMachine>();

        // The start node keeps gCost 0 and each step adds 1, so gCost counts grid steps from the
        // start.
        var current = new PathNode2(start);
        current.fCost = GetCubeDistance(start, goal);
        openNodes.Add(start.GetHashCode(), current);

        while (openNodes.Count > 0)
        {
            // Popped nodes are closed and never reopened, even if a cheaper route to them turns up
            // later.
            current = PopLowestCost(openNodes);
            closedCubes.Add(current.GetCube());

            foreach (PlacedMachine neighbour in GetNeighbours(current.GetCube()))
            {
                if (closedCubes.Contains(neighbour))
                    continue;

                PathNode2 existing;
                // The lookup matches because PathNode2.GetHashCode returns its cube's hash, which
                // is the same key used here.
                if (openNodes.TryGetValue(neighbour.GetHashCode(), out existing))
                {
                    if (existing.gCost > current.gCost + 1f)
                    {
                        // The estimate part is recovered as fCost minus gCost so it survives the
                        // new step count. For example, gCost 5, fCost 8 and a current gCost of 2
                        // give estimate 3, new gCost 3 and new fCost 6.
                        float heuristic = existing.fCost - existing.gCost;
                        existing.parent = current;
                        existing.gCost = current.gCost + 1f;
                        existing.fCost = existing.gCost + heuristic;
                    }
                }
                else if (!ReferenceEquals(neighbour, goal))
                {
                    var node = new PathNode2(neighbour);
                    node.parent = current;
                    node.gCost = current.gCost + 1f;
                    // The added estimate is the world distance from the neighbour to the node it
                    // was reached from, not to the goal.
                    node.fCost = node.gCost + GetCubeDistance(neighbour, current.GetCube());
                    openNodes.Add(neighbour.GetHashCode(), node);
                }
                else
                    return true;
            }
        }

        // Every reachable cube was expanded without meeting the goal.
        return false;
    }

    /// <summary>
    /// Linear scan over all open nodes; on a tie the first node found in dictionary order wins.
    /// Removal uses the node's hash, which equals its cube's key.
    /// </summary>
    PathNode2 PopLowestCost(Dictionary<int, PathNode2> openNodes)
    {
        PathNode2 lowestNode = null;
        float lowestCost = float.PositiveInfinity;

        foreach (PathNode2 node in openNodes.Values)
        {
            if (node.fCost < lowestCost)
            {
                lowestNode = node;
                lowestCost = node.fCost;
            }
        }

        openNodes.Remove(lowestNode.GetHashCode());
        return lowestNode;
    }

    LinkedList<PlacedMachine> GetNeighbours(PlacedMachine cube)
    {
        var neighbours = new LinkedList<PlacedMachine>();

        // Face indices run from 0 up to the face count and are cast to CubeFace; faces that the
        // tile's persistent data marks as not selectable are skipped.
        for (int face = 0; face < ChunkSizeUtil.GetFaceCount(); face++)
        {
            if (CubeFaceExtensions.IsSelectableFace(cube.GetTile().GetPersistentData(), (CubeFace)face))
            {
                Vector3 direction = GridConversion.FaceToDirection((CubeFace)face).ToVector3();
                // The face direction is in the cube's local frame, so it is rotated by the view's
                // rotation before being added to the cube's grid cell.
                Vector3 rotatedDirection = cube.GetView().transform.rotation * direction;
                Byte3 neighbourPosition = (Byte3)GridConversion.ToGridPosition(cube.GetView().transform.position) + new Byte3(rotatedDirection);

                PlacedMachine neighbour = Cubes.GetCubeAt(neighbourPosition);
                // Empty cells give null and are left out.
                if (neighbour != null)
                    neighbours.AddLast(neighbour);
            }
        }

        return neighbours;
    }

    /// <summary>
    /// Search node holding a parent link, a step cost gCost and a total fCost; it hashes as its
    /// cube, so it matches the open-set keys.
    /// </summary>
    sealed class PathNode2
    {
        public PathNode2 parent;
        public float gCost;
        public float fCost;

        PlacedMachine _cube;

        public PathNode2(PlacedMachine cube)
        {
            SetCube(cube);
        }

        void SetCube(PlacedMachine cube)
        {
            _cube = cube;
        }

        public PlacedMachine GetCube()
        {
            return _cube;
        }

        public override int GetHashCode()
        {
            return GetCube().GetHashCode();
        }
    }
}
